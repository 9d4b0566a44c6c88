/*
 * Keeps the client's arena state (info, last reward, pending rank rise) and passes changes to
 * whichever views have assigned the public delegate fields. ArenaController writes into it from
 * server replies. Views subscribe by assigning a handler and read the state back through the
 * getters. A reward stored by SetChallengeArenaReward is turned into the win screen by
 * OpenWinView, which shows it at most once and updates the stored rank.
 */
using Zenlavio.Protocol;
using System;
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.UI;
using Zenlavio.Arena.View;

namespace Zenlavio.Arena.Model
{
    public class ArenaProxy : MonoBehaviour
    {
        /// <summary>
        /// Each delegate field holds a handler assigned by a view. A null field means nobody
        /// listens and the call is skipped.
        /// </summary>
        public delegate void GetArenaInfoHandler(ArenaInfo info);
        public delegate void GetChallengeArenaRewardItemsHandler(List<ItemInfo> itemLst);
        public delegate void GetChallengeArenaRewardHandler(ArenaReward reward);
        public delegate void ResetArenaTimeAndTimesHandler(uint type);
        public delegate void RefreshArenaDefenceHandler(List<uint> listHeroID);
        public delegate void GetMaxRankHandler(CMaxRank rank);
        public delegate void ResetOppHandler();
        public delegate void RefreshRankingHandler();
        public GetArenaInfoHandler getArenaInfoHandler;
        public GetChallengeArenaRewardItemsHandler getChallengeArenaRewardItemsHandler;
        public GetChallengeArenaRewardHandler getChallengeArenaRewardHandler;
        public ResetArenaTimeAndTimesHandler resetArenaTimeAndTimesHandler;
        public RefreshArenaDefenceHandler refreshArenaDefenceHandler;
        public GetMaxRankHandler getMaxRankHandler;
        public ResetOppHandler resetOppHandler;
        public RefreshRankingHandler refreshArenaRankingHandler;

        private ArenaInfo _arenaInfo;
        public static ArenaProxy instance = null;
        private System.Timers.Timer _timerClock;

        private AreanEnemyView _arenaEnemy;

        /// <summary>
        /// The chosen enemy view. ArenaController reads its uiMapId when a challenge reply arrives.
        /// </summary>
        public AreanEnemyView ArenaEnemy
        {
            get { return _arenaEnemy; }
            set { _arenaEnemy = null;  _arenaEnemy = value; }
        }

        public uint _uiTimes;
        public uint _uiTime;
        /// <summary>
        /// The pending rank rise stays until ClearMaxRank. It is sent again on every GetArenaInfo
        /// while a max-rank listener is assigned.
        /// </summary>
        private CMaxRank m_cMaxRank;
        private ArenaReward m_reward;

        private void Awake()
        {
            if (null != instance)
            {
                throw new Exception("ArenaProxy must be singleton");
            }
            instance = this;

            _timerClock = new System.Timers.Timer();
            _timerClock.Elapsed += new System.Timers.ElapsedEventHandler(OnRestoreTime);
            _timerClock.Interval = 1000;
            _timerClock.Enabled = true;
        }


        /// <summary>
        /// Stores the info, then notifies the info listener, or opens the arena view when none is
        /// assigned. A pending rank rise is also passed to its listener.
        /// </summary>
        public bool GetArenaInfo(ArenaInfo info)
        {
            _arenaInfo = info;

            if (null != getArenaInfoHandler)
            {
                getArenaInfoHandler(info);
            }
            else
            {
                UIMgr.instance.Open<ArenaView>("ui/arena/arena_view");
            }

            if(null != m_cMaxRank && null != getMaxRankHandler)
            {
                getMaxRankHandler(m_cMaxRank);
            }
            
            return true;
        }

        public bool GetChallengeArenaRewardItems(List<ItemInfo> itemLst)
        {
            if (null != getChallengeArenaRewardItemsHandler)
            {
                getChallengeArenaRewardItemsHandler(itemLst);
            }
            return true;
        }

        public bool SetChallengeArenaReward(ArenaReward reward)
        {
            m_reward = reward;   
            if (null != getChallengeArenaRewardHandler)
            {
                getChallengeArenaRewardHandler(reward);
            }

            // A rank rise is recorded only when newRank is numerically smaller than the stored
            // rank. For example, 80 under 100 records old 100 and new 80.
            if(reward.newRank < _arenaInfo.rank)
            {
                m_cMaxRank = new CMaxRank();
                m_cMaxRank.newMaxRank = reward.newRank;
                m_cMaxRank.oldMaxRank = _arenaInfo.rank;
                // risingRank takes the reward's bestRank, which is the previous best sent by the
                // server.
                m_cMaxRank.risingRank = reward.bestRank;
                m_cMaxRank.coinDiamond = reward.coinDiamond;
            }

            return true;
        }

        public ArenaReward GetChallengeArenaReward()
        {
            return m_reward;
        }

        public void ResetOpp()
        {
            if (null != resetOppHandler)
            {
                resetOppHandler();
            }
        }

        public void ResetArenaTimeAndTimes(uint type)
        {
        }

        public bool RefreshArenaDefence(List<uint> listHeroID)
        {
            if (null != refreshArenaDefenceHandler)
            {
                refreshArenaDefenceHandler(listHeroID);
            }
            return true;
        }

        public ArenaInfo GetArenaInfo()
        {
            return _arenaInfo;
        }

        public void OnRestoreTime(object source, System.Timers.ElapsedEventArgs e)
        {
        }

        public CMaxRank GetMaxRank()
        {
            return m_cMaxRank;
        }

        public void ClearMaxRank()
        {
            m_cMaxRank = null;
        }

        /// <summary>
        /// Shows the win view for the stored reward at most once. It needs a nonzero new rank,
        /// either a rank below the reward's best or a best of 0, and isShow still set. For example,
        /// new rank 80 with best 100 opens the view; new rank 120 with best 100 does not.
        /// </summary>
        public bool OpenWinView()
        {
            bool openWin = false;
            if (0 != m_reward.newRank)
            {
                bool isOpenWin = false;
                if (0 < m_reward.newRank && m_reward.newRank < m_reward.bestRank)
                {
                    isOpenWin = true;
                }
                else if (0 == m_reward.bestRank)
                {
                    isOpenWin = true;
                }

                if (isOpenWin && m_reward.isShow)
                {
                    UIMgr.instance.Open<ArenaWinView>(ArenaWinView.m_strPrefabPath);
                    _arenaInfo.rank = m_reward.newRank;
                    // A stored best of 0 is replaced by uint.MaxValue so the minimum below takes
                    // the reward's value. For example, 0 becomes MaxValue, and the minimum with
                    // 100 gives 100.
                    if(0 >= _arenaInfo.bestRank)
                    {
                        _arenaInfo.bestRank = uint.MaxValue;
                    }
                    _arenaInfo.bestRank = (uint)Mathf.Min((float)_arenaInfo.bestRank, (float)m_reward.bestRank);

                    //刷新排名界面
                    if (refreshArenaRankingHandler != null)
                    {
                        refreshArenaRankingHandler();
                    }
                    openWin = true;
                }
            }
            // Cleared on every call, so a later call for the same reward returns false.
            m_reward.isShow = false;
            return openWin;
        }
    }

    /// <summary>
    /// Created only when a reward improves the rank; a null reference means no rise is pending.
    /// </summary>
    public class CMaxRank
    {
        public uint oldMaxRank;
        public uint newMaxRank;
        public uint risingRank;
        public uint coinDiamond;
    }
}
