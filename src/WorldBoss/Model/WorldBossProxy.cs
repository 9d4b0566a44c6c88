/*
 * Keeps one scene-wide instance holding the world bosses the player can see and the reminder shown
 * on the main screen. Setting the boss list turns the reminder on when the list is not empty and
 * calls the registered refresh handler. The main-screen reminder also turns on while
 * ExploitRewardProxy reports a reward to receive. The daily refresh calls write the player's own
 * values into WorldBossLeaderboardProxy and reset its rankings to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game.Model;

namespace Zenlavio.WorldBoss.Model
{
    /// <summary>
    /// Holds the live world bosses, the boss being attacked and the reminder flags.
    /// </summary>
    public class WorldBossProxy : MonoBehaviour
    {
        public static WorldBossProxy instance;

        public delegate void RefreshDelegate();
        public RefreshDelegate updateMainUIReminderHandler;
        public Action DailyRefreshHandler;

        // A boss found by clearing a stage, announced once by the result screens.
        public WorldBossInfo newWorldBossInfo;
        public WorldBossInfo currentAttackWorldBossInfo;
        public ulong harm;

        /// <summary>
        /// SetWorldBossInfoList replaces this with the caller's own list object rather than a copy.
        /// SetMyBossShared therefore changes the isShared flags in that same list.
        /// </summary>
        private List<WorldBossInfo> _worldBossInfoList = new List<WorldBossInfo>();
        private bool _worldBossReminder;

        /// <summary>
        /// A second instance throws here. Other code reads `instance`, which is null before the
        /// first Awake and after OnDestroy.
        /// </summary>
        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("WorldBossProxy must be singleton");
            }
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
        }

        // The player's own boss that is not shared yet.
        public bool ShouldShareMyBoss
        {
            get
            {
                ulong charId = GameProxy.instance.PlayerInfo.charId;
                // True while at least one boss owned by the current character still has isShared
                // false. After SetMyBossShared, this is false.
                return _worldBossInfoList.Exists(b => b.ownerUserId == charId && !b.isShared);
            }
        }

        public bool WorldBossExploitReminder
        {
            get { return ExploitRewardProxy.instance.HasExploitRewardToReceive(); }
        }

        public bool MainUIReminder
        {
            get { return _worldBossReminder || WorldBossExploitReminder; }
        }

        public void SetWorldBossInfoList(List<WorldBossInfo> list)
        {
            _worldBossInfoList = list;
            // An empty list clears the reminder and any boss turns it on. Either way, the UI
            // handler is called.
            SetWorldBossReminder(list.Count > 0);
        }

        public void SetMyBossShared()
        {
            ulong charId = GameProxy.instance.PlayerInfo.charId;
            _worldBossInfoList.ForEach(b => { if (b.ownerUserId == charId) b.isShared = true; });
        }

        public void SetWorldBossReminder(bool value)
        {
            _worldBossReminder = value;
            UpdateMainUIReminder();
        }

        public void UpdateMainUIReminder()
        {
            // With no handler registered, the new flag is stored but nothing is told of the
            // change.
            if (updateMainUIReminderHandler != null)
            {
                updateMainUIReminderHandler();
            }
        }

        public void DailyRefreshExploits(uint value)
        {
            // Stores the given exploit value and resets the exploit ranking to 0.
            WorldBossLeaderboardProxy.instance.myExploitValue = value;
            WorldBossLeaderboardProxy.instance.myExploitRanking = 0;
        }

        public void DailyRefreshHarm(uint value)
        {
            WorldBossLeaderboardProxy.instance.myHarmRanking = 0;
        }
    }
}
