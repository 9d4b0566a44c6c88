/*
 * Holds the client-side state of the treasure hunt and passes events to views through public
 * delegate fields. Each notify method invokes its delegate only when something is subscribed.
 * Server results come in through the Set methods: the players holding debris, the battle win
 * rewards, the box-open reward queue and the protection end time. GetAllTreasureDic rebuilds the
 * shared dictionary of treasures to show, which IsShowTreasureByData and GetLastTreasureData then
 * read, so it must run before them. GetOpenBoxReward takes queued rewards one at a time and also
 * trims the battle win show list, so SetBattleWinRewardInfo must have run first.
 */
using System;
using System.Collections.Generic;
using GameBase;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Item.Model.ItemInfo;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Vip.Model;
using UnityEngine;

namespace Zenlavio.Treasure.Model
{
    /// <summary>
    /// 寻宝系统代理, 负责管理相关数据
    /// </summary>
    public class TreasureProxy : MonoBehaviour
    {
        public delegate void AddPlayerRobToListHandler(Dictionary<ulong, TreasurePlayerInfo> playerList);
        public delegate void UpdataDebrisHandler(TreasureData treasureData);
        public delegate void AddTreasureToList(TreasureData treasureData);
        public delegate void RemoveTreasureFromList(TreasureData treasureData);
        public delegate void StartAvoidTimeHandler();
        public delegate void EndAvoidTimeHandler();
        public delegate void ShowCombineEffctHandler();
        public delegate void HideCombineEffctHandler();
        public delegate void OpenBoxHandler(uint clickIndex);
        public delegate void CloseBattleResultHandler();
        public delegate void ClosePlayerListViewHandler();
        public delegate void ShowCarttonMaskHanlder();

    
        /// <summary>
        /// Set in Awake to the one live proxy; other classes reach the proxy through this field.
        /// </summary>
        public static TreasureProxy instance;

        public AddPlayerRobToListHandler addPlayerRobToListHandler;
        public RemoveTreasureFromList removeTreasureFromList;
        public AddTreasureToList addTreasureToList;
        public UpdataDebrisHandler updataDebrisHandler;
        public OpenBoxHandler openBoxHandler;
        public StartAvoidTimeHandler startAvoidTimeHandler;
        public EndAvoidTimeHandler endAvoidTimeHandler;
        public ShowCombineEffctHandler showCombineEffctHandler;
        public HideCombineEffctHandler hideCombineEffctHandler;
        public CloseBattleResultHandler closeBattleResultHandler;
        public ClosePlayerListViewHandler closePlayerListHandler;
        public ShowCarttonMaskHanlder showCarttonMaskHanlder;

        // variables
        private TreasureRewardInfo _battleWinRewardInfo;
        // 打开宝箱的奖励
        private List<GameResData> _openBoxRewardList;
        // 有碎片的玩家列表
        private Dictionary<ulong, TreasurePlayerInfo> _hasDebrisPlayerList;

        /// <summary>
        /// Protection end time in the same seconds as GameProxy.ServerTimeTicksSEC; long.MinValue
        /// means no protection is running.
        /// </summary>
        private long _avoidTime = long.MinValue;

        /// <summary>
        /// Set through the LastTreasureData setter; while non-null, GetLastTreasureData returns it
        /// instead of looking in allTreasureDic.
        /// </summary>
        private TreasureData _lastTreasureData;

        /// <summary>
        /// Shared result of GetAllTreasureDic, cleared and refilled on each call, so a caller
        /// holding the returned reference sees the new contents.
        /// </summary>
        private Dictionary<uint, TreasureData> allTreasureDic;

        public TreasureRewardInfo BattleWinRewardInfo
        {
            get { return _battleWinRewardInfo; }
        }

        public TreasureData LastTreasureData
        {
            set { this._lastTreasureData = value; }
        }

        private void Awake()
        {
            // A second proxy throws here before touching instance, so the first one stays
            // registered.
            if (instance != null)
            {
                throw new System.Exception("TreasureProxy must be singleton");
            }
            instance = this;

            _openBoxRewardList = new List<GameResData>();
            _hasDebrisPlayerList = new Dictionary<ulong, TreasurePlayerInfo>();
            allTreasureDic = new Dictionary<uint, TreasureData>();
        }

        public Dictionary<uint, TreasureData> GetAllTreasureDic()
        {
            // Rebuilt from scratch on each call. All configured treasures are sorted with
            // TreasureSortForColor, and a treasure is kept when it is open or when the player owns
            // at least one of its debris items. For a repeated id, the first one in sorted order
            // is kept.
            allTreasureDic.Clear();
            List<TreasureData> dicList = TreasureData.GetTreasureData();
            dicList.Sort(TreasureSortForColor);
            for (int i = 0, length = dicList.Count; i < length; i++)
            {
                TreasureData treasureData = dicList[i];
                if (treasureData.isOpen || (!treasureData.isOpen && HasTreasureDebris(treasureData)))
                {
                    if (!allTreasureDic.ContainsKey(treasureData.id))
                    {
                        allTreasureDic.Add(treasureData.id, treasureData);
                    }
                }
            }
            return allTreasureDic;
        }

        /// <summary>
        /// Sorts by quality of the first treasure item, higher first, then by its subId ascending.
        /// Equal subIds return 0, so the relative order of such entries is unspecified.
        /// </summary>
        private int TreasureSortForColor(TreasureData a, TreasureData b)
        {

            // Each TreasureData needs at least one treasure entry whose subId resolves to
            // EquipNewData, or the comparison throws. Example: qualities 5 and 4 return -1, so the
            // quality 5 treasure comes first; equal qualities with subIds 10 and 12 also return
            // -1, putting 10 first.
            EquipNewData aEquipNewData = EquipNewData.GetEquipNewData(a.treasure[0].subId);
            EquipNewData bEquipNewData = EquipNewData.GetEquipNewData(b.treasure[0].subId);
            if (aEquipNewData.quality > bEquipNewData.quality)
            {
                return -1;
            }
            else if (aEquipNewData.quality < bEquipNewData.quality)
            {
                return 1;
            }
            else
            {
                if (a.treasure[0].subId > b.treasure[0].subId)
                {
                    return 1;
                }
                else if (a.treasure[0].subId < b.treasure[0].subId)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool HasTreasureDebris(TreasureData treasureData)
        {
            // Returns true at the first debris item with a count above zero; an empty debris array
            // returns false.
            for (int i = 0, length = treasureData.debris.Length; i < length; i++)
            {
                ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(treasureData.debris[i].subId);
                if (itemInfo != null && itemInfo.m_uiCount > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public TreasureData GetTreasureDataByDebrisId(uint debrisId)
        {
            // Scans treasures in the order GetTreasureData returns them and gives the first one
            // whose debris list contains the id, or null when none does.
            List<TreasureData> dicList = TreasureData.GetTreasureData();
            for (int i = 0, length = dicList.Count; i < length; i++)
            {
                TreasureData treasureData = dicList[i];
                for (int j = 0, debrisLen = treasureData.debris.Length; j < debrisLen; j++)
                {
                    if (treasureData.debris[j].subId == debrisId)
                    {
                        return treasureData;
                    }
                }
            }
            return null;
        }

        public bool IsShowTreasureByData(TreasureData treasureData)
        {
            // Checks the values from the last GetAllTreasureDic call with a linear scan; before
            // that call the dictionary is empty and this returns false.
            if (allTreasureDic.ContainsValue(treasureData))
            {
                return true;
            }
            return false;
        }

        // 玩家有碎片列表，显示到黑色星球上
        public void SetHasDebrisPlayerList(List<ClientBattlePlayer> list)
        {
            // Replaces the previous list; a charId seen twice keeps its first entry. Subscribers
            // receive this same dictionary instance, which the next call clears and refills.
            _hasDebrisPlayerList.Clear();
            for (int i = 0, length = list.Count; i < length; i++)
            {
                TreasurePlayerInfo playerInfo = new TreasurePlayerInfo(list[i]);
                if (!_hasDebrisPlayerList.ContainsKey(playerInfo.charId))
                {
                    _hasDebrisPlayerList.Add(playerInfo.charId, playerInfo);
                }
            }

            if (addPlayerRobToListHandler != null)
            {
                addPlayerRobToListHandler.Invoke(_hasDebrisPlayerList);
            }
           
        }

        // 战斗胜利后的奖励展示
        public void SetBattleWinRewardInfo(RobPrize robPrize)
        {
            // Replaces any earlier reward info; GetOpenBoxReward and the open box view later read
            // and shrink its showRewardList.
            _battleWinRewardInfo = new TreasureRewardInfo(robPrize);
        }

        // 打开宝箱奖励展示
        public void SetOpenBoxReward(List<ClientSource> clientSourceList)
        {
            // Converts each server entry into a GameResData and queues it in server order;
            // GetOpenBoxReward hands the entries out from the front.
            _openBoxRewardList.Clear();
            for (int i = 0, length = clientSourceList.Count; i < length; i++)
            {
                ClientSource clientSource = clientSourceList[i];
                GameResData resData = new GameResData();
                resData.subId = clientSource.sourceId;
                resData.eGameResType = (EGameResType)clientSource.sourceType;
                resData.count = (uint)clientSource.sourceNum;

                _openBoxRewardList.Add(resData);
            }
        }

        public void ShowCombineEffct()
        {
            if (showCombineEffctHandler != null)
            {
                showCombineEffctHandler.Invoke();
            }
        }

        public void HideCombineEffct()
        {
            if (hideCombineEffctHandler != null)
            {
                hideCombineEffctHandler.Invoke();
            }
        }

        public void PlayOpenBox(uint clickIndex)
        {
            if (openBoxHandler != null)
            {
                openBoxHandler.Invoke(clickIndex);
            }
        }

        public void SetAvoidTime(long value)
        {
            // The value is stored before subscribers run, so they can read it back through
            // GetAvoidTime or IsOpenAvoidTime.
            _avoidTime = value;
            if (startAvoidTimeHandler != null)
            {
                startAvoidTimeHandler.Invoke();
            }
        }

        public void CloseBattleResult()
        {
            if (closeBattleResultHandler != null)
            {
                closeBattleResultHandler.Invoke();
            }
        }

        public void ClosePlayerList()
        {
            if (closePlayerListHandler != null)
            {
                closePlayerListHandler.Invoke();
            }
        }

        public string GetAvoidTime()
        {
            long currentTime = GameProxy.instance.ServerTimeTicksSEC;
            long second = _avoidTime - currentTime;
            // The sentinel check is needed because long.MinValue minus the current time wraps to a
            // large positive number in unchecked arithmetic, which would otherwise pass the second
            // > 0 test.
            if (second > 0 && _avoidTime != long.MinValue)
            {
                return TimeUtil.FormatTimeToDHMS(second);
            }
            // Once the time has run out, or none was set, every call resets the time and fires
            // endAvoidTimeHandler again, so subscribers get it on each poll.
            EndAvoidHandler();
            return string.Empty;
        }

        public void EndAvoidHandler()
        {
            _avoidTime = long.MinValue;
            if ( endAvoidTimeHandler != null )
            {
                endAvoidTimeHandler.Invoke();
            }
           
        }

        public bool IsOpenAvoidTime()
        {
            long currentTime = GameProxy.instance.ServerTimeTicksSEC;
            // The long.MinValue sentinel is never greater than the server time, so this is false
            // when no protection is set.
            return _avoidTime > currentTime;
        }

        /// <summary>
        /// 判断寻宝材料是否足够
        /// </summary>
        public bool CanCombineByTreasureData(TreasureData treasureData)
        {
            // Requires at least one of every debris item; a missing record or a zero count returns
            // false, and an empty debris array returns true.
            for (int i = 0, length = treasureData.debris.Length; i < length; i++)
            {
                ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(treasureData.debris[i].subId);
                if (itemInfo == null || itemInfo.m_uiCount == 0)
                {
                    return false;
                }
            }
            return true;
        }

        public TreasurePlayerInfo GetTreasurePlayerInfoByCharId( ulong charId )
        {
            TreasurePlayerInfo player = null;
            // Only players stored by the last SetHasDebrisPlayerList are found; an unknown id is
            // logged and gives null.
            if (!_hasDebrisPlayerList.TryGetValue(charId, out player))
            {
                MDebug.Log("noPlayer" + charId);
                return null;
            }
            return player ;
        }


        // 获取打开一次宝箱的奖励
        public GameResData GetOpenBoxReward()
        {
            // Returns null when the queue is empty. Otherwise it copies the front entry into a new
            // GameResData and then removes that entry from the queue.
            if (_openBoxRewardList.Count > 0)
            {
                GameResData resData = new GameResData();
                resData.subId = _openBoxRewardList[0].subId;
                resData.count = _openBoxRewardList[0].count;
                resData.eGameResType = _openBoxRewardList[0].eGameResType;

                // 从List中移除相同的值
                int removeIndex = 0;
                // removeIndex keeps the last index whose subId matches the opened reward, and that
                // show entry is dropped, so the show list keeps only unopened rewards. Example:
                // show subIds [7, 9, 7] and an opened 7 remove index 2, leaving [7, 9].
                for (int i = 0, length = _battleWinRewardInfo.showRewardList.Count; i < length; i++)
                {
                    if (_battleWinRewardInfo.showRewardList[i].subId == resData.subId)
                    {
                        removeIndex = i;
                    }
                }

                _battleWinRewardInfo.showRewardList.RemoveAt(removeIndex);
                _openBoxRewardList.RemoveAt(0);

                // The mask handler fires only on the call that takes the last queued reward.
                if (_openBoxRewardList.Count == 0 && showCarttonMaskHanlder != null)
                {
                    showCarttonMaskHanlder.Invoke();
                }

                return resData;
            }
            return null;
        }

        public bool HasOpenBoxReward()
        {
            return _openBoxRewardList.Count > 0;
        }

        public int GetOpenBoxRewardCount()
        {
            int count = 0;
            // With no queued rewards, the count falls back to the treasureTimes of the player's
            // current VIP level; otherwise it is the number of rewards still queued. Example:
            // three queued rewards give 3 whatever the VIP level.
            if (_openBoxRewardList.Count == 0)
            {
                count = (int)VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel)).treasureTimes;
            }
            else
            {
                count = _openBoxRewardList.Count;
            }
            return count;
        }

        public TreasureData GetLastTreasureData()
        {
            if (_lastTreasureData != null)
            {
                return _lastTreasureData;
            }

            // With no explicit treasure set, the first key in allTreasureDic's enumeration is
            // used. Null comes back when that dictionary is empty, as it is before
            // GetAllTreasureDic fills it.
            List<uint> treasureIdList = new List<uint>(allTreasureDic.Keys);
            if (treasureIdList.Count == 0)
            {
                return null;
            }
            TreasureData lastTreasureData = null;
            bool isSuccess = allTreasureDic.TryGetValue(treasureIdList[0], out lastTreasureData);
            if (isSuccess)
            {
                return lastTreasureData;
            }
            return null;
        }

        /// <summary>
        /// This method and the two below only forward the treasure to their delegate and change no
        /// proxy state.
        /// </summary>
        public void RemoveTreasure(TreasureData treasureData)
        {
            if (removeTreasureFromList != null)
            {
                removeTreasureFromList.Invoke(treasureData);
            }
        }

        public void AddTreasureHandler(TreasureData treasureData)
        {
            if (addTreasureToList != null)
            {
                addTreasureToList.Invoke(treasureData);
            }
        }

        public void UpdataDebrisNumberHandler(TreasureData treasureData)
        {
            if (updataDebrisHandler != null)
            {
                updataDebrisHandler.Invoke(treasureData);
            }
        }
    }
}
