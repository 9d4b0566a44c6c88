/*
 * Keeps the client's list of activities from the server and decides which ones are visible and
 * have a reward waiting. Server updates arrive through SetClientActivity, AddClientActivity and
 * RemoveClientActivityById. CheckActivityValueChange then rebuilds the filtered, sorted list that
 * views read through ValidClientActivityList. Along the way it refreshes the monthly-card state
 * held in three dictionaries, all keyed by card index. The reward checks combine the visibility
 * filters with per-type rules in IsReachAndGot. Turntable, rank and award-tally updates pass
 * through here to delegate fields, which views assign and which are called only when non-null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameBase;
using GameBase.Language;
using Zenlavio.ChargeShop.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Protocol;
using Zenlavio.Hero.Model;
using Zenlavio.StrongActivity.Model;
namespace Zenlavio.Activity.Model
{
    /// <summary>
    /// Unity component used as a singleton through the static instance field; other code reaches it
    /// with ActivityProxy.instance.
    /// </summary>
    public class ActivityProxy : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; CheckActivityValueChange also calls card updates through this field rather
        /// than through this.
        /// </summary>
        public static ActivityProxy instance;

        /// <summary>
        /// Every activity the client knows of, including closed and hidden ones; the lookup, reward
        /// and removal methods all search this list.
        /// </summary>
        private List<ClientActivity> m_clientActivityList = new List<ClientActivity>();
        /// <summary>
        /// Derived from m_clientActivityList. It is rebuilt only by CheckActivityValueChange, so
        /// direct edits to the full list do not show up here until that runs.
        /// </summary>
        private List<ClientActivity> _validClientActivityList = new List<ClientActivity>();
        public List<ClientActivity> ValidClientActivityList
        {
            get { return _validClientActivityList; }
        }
        /// <summary>
        /// 购买的月卡
        /// </summary>
        private Dictionary<uint/*活动中的索引号,与月卡数量一致*/, RechargeShopGoodsInfo> _cardShopInfos = new Dictionary<uint, RechargeShopGoodsInfo>();
        /// <summary>
        /// 月卡信息
        /// </summary>
        private Dictionary<uint/*月卡索引*/, ClientMonthCard> _cardInfo = new Dictionary<uint, ClientMonthCard>();
        /// <summary>
        /// 月卡状态
        /// </summary>
        private Dictionary<uint/*月卡索引*/, CardStatusInfo> _cardStatus = new Dictionary<uint, CardStatusInfo>();


        /// <summary>
        /// The handler fields are public delegates for views to assign; every call site checks for
        /// null first, so an unassigned handler skips that refresh.
        /// </summary>
        public delegate void RefreshCurrentView();
        public RefreshCurrentView refreshCurrentViewHandle;
        public delegate void ShowActivityReminderDeletate();
        public ShowActivityReminderDeletate showActivityReminderHandle;
        public delegate void RefreshCardStatusDelegate();
        public RefreshCardStatusDelegate refreshCardStatusDelegate;
        public delegate void RefreshFirstPayHide();
        public RefreshFirstPayHide refreshFirstPayHideHandler;
        public delegate void RefreshTurnTableInfo(uint actId, uint actNum,List<ClientSource> awardList,uint todayNum,uint totalNum);
        public RefreshTurnTableInfo RefreshTurnTableInfoHandler;
        /// <summary>
        /// 客户端界面刷新协议
        /// </summary>
        public delegate void RefreshTurnTableRankList(uint actId,List<PlayerTurntableData> data);
        public RefreshTurnTableRankList RefreshTurnTableRankListHandler;

        public int turnTablePlayIndex = 0;//转盘播放的courntine索引

        /// <summary>
        /// Collects every turntable award passed to SetTrunTableActivity; nothing in this class
        /// ever clears it, so it keeps growing across spins.
        /// </summary>
        public List<ClientSource> getAwardList = new List<ClientSource>();

        /// <summary>
        /// Counts how many times each award was tallied by UpdateAwardList; awardDescDic uses the
        /// same key objects to hold the display text.
        /// </summary>
        private Dictionary<GameResData, uint> awardResCountDic = new Dictionary<GameResData, uint>();
        public Dictionary<GameResData, string> awardDescDic = new Dictionary<GameResData, string>();

        /// <summary>
        /// A second ActivityProxy in the scene throws, so the first instance stays the only one
        /// reachable through instance.
        /// </summary>
        private void Awake()
        {
            if (null != instance)
            {
                throw new Exception("ActivityProxy must be singleton");
            }
            instance = this;
        }

        /// <summary>
        /// Rebuilds the visible list before the view is told to redraw, so the view reads current
        /// data.
        /// </summary>
        public void RefreshActivity()
        {
            CheckActivityValueChange();
            if (refreshCurrentViewHandle != null)
            {
                refreshCurrentViewHandle();
            }
        }
        public void ShowActivityReminder()
        {
            if (showActivityReminderHandle != null)
            {
                showActivityReminderHandle();
            }
        }
        /// <summary>
        /// The equality check is a reference comparison. It stops a caller passing back the list
        /// from GetClientActivity, which Clear would otherwise empty before AddRange copies it. The
        /// method rebuilds the visible list but does not call refreshCurrentViewHandle.
        /// </summary>
        public void SetClientActivity(List<ClientActivity> list)
        {
            if (!object.Equals(list, m_clientActivityList))
            {
                m_clientActivityList.Clear();
                m_clientActivityList.AddRange(list);
                StrongActivityProxy.instance.SetStrongInfo();
                ShowActivityReminder();
                CheckActivityValueChange();
            }
        }

        public List<ClientActivity> GetClientActivity()
        {
            return m_clientActivityList;
        }
        public int GetClientActivityCount()
        {
            return m_clientActivityList.Count;
        }

        /// <summary>
        /// An id that is already stored is logged as an error and the new entry is dropped; use
        /// SetClientActivity(ClientActivity) to replace an entry.
        /// </summary>
        public void AddClientActivity(ClientActivity other)
        {
            int index = -1;
            int current = -1;
            foreach (ClientActivity item in m_clientActivityList)
            {
                current++;
                if (item.id == other.id)
                {
                    index = current;
                    break;
                }
            }
            if (index != -1)
            {
                MDebug.LogError("act already exist,id=" + other.id);
            }
            else
            {
                m_clientActivityList.Add(other);
            }
        }

        /// <summary>
        /// 检查活动数据变化   目前只用于激励活动
        /// </summary>
        private void CheckActivityValueChange()
        {
            PlayerInfo playerinfo = GameProxy.instance.PlayerInfo;
            uint playerLevel = playerinfo.GetBaseRes(EBaseResType.Level);
            long now = GameProxy.instance.ServerTimeTicksSEC;
            _validClientActivityList.Clear();
            for (int i = 0; i < m_clientActivityList.Count; i++)
            {
                ClientActivity activity = m_clientActivityList[i];
                // Monthly-card status is refreshed before the filters run, so card data stays
                // current even while that activity is closed or out of its display window.
                if (activity.actype == (uint) EActivityType.MonthlyCard)
                {
                    instance.UpdateCardStatus(activity);
                }
                // An activity is skipped when it is closed, when the player's level is below its
                // required level, or when the server time falls outside showBeginTime..showEndTime
                // (both ends inclusive).
                if (activity.closed == 1)
                    continue;
                if (playerLevel < activity.playerLev)
                    continue;
                if (now < activity.showBeginTime || now > activity.showEndTime)
                    continue;
                _validClientActivityList.Add(m_clientActivityList[i]);
            }
            //先按ID 再按sequence 排序
            if (_validClientActivityList.Count > 0)
            {
                _validClientActivityList.Sort((ca1, ca2) =>
                {
                    return (int)(ca1.id - ca2.id);
                });
                // This sort by sequence fixes the final order of the list.
                _validClientActivityList.Sort((s1, s2) =>
                {
                    return s1.sequence.CompareTo(s2.sequence);
                });
            }
        }

        public ClientActivity GetClientActivityById(uint id)
        {
            foreach (ClientActivity ca in m_clientActivityList)
            {
                if (ca.id == id)
                {
                    return ca;
                }
            }
            return null;
        }
        /// <summary>
        /// Replaces the stored entry with the same id in place and returns. Only an id not seen
        /// before is appended. Neither path rebuilds the visible list.
        /// </summary>
        public void SetClientActivity(ClientActivity ca)
        {
            for (int i = 0, count = m_clientActivityList.Count; i < count; i++)
            {
                ClientActivity activity = m_clientActivityList[i];
                if (activity.id == ca.id)
                {
                    m_clientActivityList[i] = ca;
                    return;
                }
            }
    
            // The first-pay hide handler fires only when a new first-pay activity is appended with
            // a nonzero value and exactly one rewardGot entry. Replacing an existing entry never
            // fires it.
            if (ca.actype == (uint)EActivityType.FirstPay && ca.value > 0 && ca.rewardGot.Count == 1 && refreshFirstPayHideHandler != null)
            {
                refreshFirstPayHideHandler();
            }
            m_clientActivityList.Add(ca);
        }
        /// <summary>
        /// Returns the first stored activity whose actype equals type, or null if none matches.
        /// </summary>
        public ClientActivity GetClientActivityByType(int type)
        {
            foreach (ClientActivity ca in m_clientActivityList)
            {
                if ((int)ca.actype == type)
                {
                    return ca;
                }
            }
            return null;
        }
        /// <summary>
        /// Only the first entry with the id is removed. The break is needed because changing a List
        /// during foreach makes the next iteration throw.
        /// </summary>
        public void RemoveClientActivityById(uint id)
        {
            foreach (ClientActivity ca in m_clientActivityList)
            {
                if (ca.id == id)
                {
                    m_clientActivityList.Remove(ca);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one activity is both visible and claimable; an empty list gives
        /// false.
        /// </summary>
        public bool CanActivityGetReward()
        {
            bool canGetReward = false;
         
            for (int index = 0, count = m_clientActivityList.Count; index < count; index++)
            {
                canGetReward = CanGetReward(m_clientActivityList[index].id) && IsActivityShow(m_clientActivityList[index].id);
                if (canGetReward)
                {
                    break;
                }
            }
            return canGetReward;
        }

        /// <summary>
        /// Uses the same three filters as CheckActivityValueChange, applied to one activity looked
        /// up by id; the looked-up activity is used without a null check.
        /// </summary>
        public bool IsActivityShow(uint id)
        {
            ClientActivity ca = GetClientActivityById(id);
            PlayerInfo playerinfo = GameProxy.instance.PlayerInfo;
            uint playerLevel = playerinfo.GetBaseRes(EBaseResType.Level);
            long now = GameProxy.instance.ServerTimeTicksSEC;
            if (ca.closed == 1)
                return false;
            if (playerLevel < ca.playerLev)
                return false;
            if (now < ca.showBeginTime || now > ca.showEndTime)
                return false;
            return true;
        }
        /// <summary>
        /// 判断是否能领取 冰心手环领体力
        /// </summary>
        /// <param name="clientActivity"></param>
        /// <returns></returns>
        public bool CanEat(ClientActivity clientActivity)
        {
            // First requires the server time to lie within the activity's beginTime..endTime
            // (inclusive). Then any daily window whose reward has not been taken makes the result
            // true.
            bool isTimeEnough = false;
            long now = GameProxy.instance.ServerTimeTicksSEC;
            if (now >= clientActivity.beginTime && now <= clientActivity.endTime)
            {
                isTimeEnough = true;
            }
            if (isTimeEnough)
            {
                for (int index = 0, count = clientActivity.todayTimes.Count; index < count; index++)
                {
                    TodayTime todayTime = clientActivity.todayTimes[index];
                    uint beginTime = todayTime.beginTime;
                    uint endTime = todayTime.endTime;
                    System.DateTime dateTime = GameProxy.instance.ServerTime;
                    // The clock is encoded as hour*100+minute, so 12:30 becomes 1230. That value
                    // is compared against each window's beginTime and endTime, so a window of
                    // 1200–1400 covers 12:30.
                    int currentTime = dateTime.Hour * 100 + dateTime.Minute;

                    uint rewardGot = 0u;
                    // A window with no matching rewardGot entry counts as not yet claimed.
                    if (index < clientActivity.rewardGot.Count)
                    {
                        rewardGot = clientActivity.rewardGot[index];
                    }
                    if (currentTime >= beginTime && currentTime <= endTime && rewardGot == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Id 0 and hidden activities give false. Monthly cards are judged from the card status
        /// dictionary. Every other type is checked tier by tier over ca.values, with missing
        /// entries in the parallel lists read as 0.
        /// </summary>
        public bool CanGetReward(uint id)
        {
            if (id == 0)
            {
                return false;
            }
            bool canGetReward = false;
            ClientActivity ca = GetClientActivityById(id);
            if (!IsActivityShow(id))
            {
                return false;
            }
            if (ca.actype == (uint)EActivityType.MonthlyCard)
            {
                CardStatusInfo csInfo;
                // Looks up keys 1 through _cardStatus.Count, so cards are expected to be indexed
                // from 1. True if any bought card has not been claimed today.
                for (int index = 0, count = _cardStatus.Count; index < count; index++)
                {
                    _cardStatus.TryGetValue((uint)(index + 1), out csInfo);
                    if (null != csInfo && csInfo.HasBoughtCard && !csInfo.AlreadyReceivedToday)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // An activity with an empty values list never enters this loop and returns false,
                // even for the EatChiken type.
                for (int index = 0, count = ca.values.Count; index < count; index++)
                {
                    uint rewardGot = 0u;
                    if (index < ca.rewardGot.Count)
                    {
                        rewardGot = ca.rewardGot[index];
                    }
                    uint maxValue = ca.values[index];
                    uint shareValue = 0;
                    if (index < ca.shareValues.Count)
                    {
                        shareValue = ca.shareValues[index];
                    }
                    uint singleConsumeCurrent = 0;
                    if (index < ca.everyDoneValues.Count)
                    {
                        singleConsumeCurrent = ca.everyDoneValues[index];
                    }
                    uint singleConsumeMax = 0;
                    if (index < ca.everyValues.Count)
                    {
                        singleConsumeMax = ca.everyValues[index];
                    }
                    uint getTimes = 0;
                    if (index < ca.getTimes.Count)
                    {
                        getTimes = ca.getTimes[index];
                    }
                    // For EatChiken the result does not depend on the tier, so CanEat gives the
                    // same answer on every pass.
                    if (ca.actype == (uint)EActivityType.EatChiken)
                    {
                        canGetReward = CanEat(ca);
                    }
                    else
                    {
                        canGetReward = IsReachAndGot(ca.actype, ca.value, maxValue, rewardGot, 
                            shareValue, singleConsumeCurrent, singleConsumeMax,getTimes);
                    }
                    if (canGetReward)
                    {
                        break;
                    }
                }
            }
            return canGetReward;
        }
        /// <summary>
        /// 判断活动是否达标并且未领取
        /// </summary>
        /// <param name="type"></param>
        /// <param name="currentValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="rewardGot"></param>
        /// <returns></returns>
        private bool IsReachAndGot(uint type, uint currentValue, uint maxValue, uint rewardGot,
            uint shareValue, uint curTimes, uint maxTimes, uint getTimes)
        {
            // Applies the per-type claim rule to one tier. Types listed as returning false are
            // never counted as claimable here, and an unlisted type logs an error and returns
            // false.
            PlayerInfo playerinfo = GameProxy.instance.PlayerInfo;
            uint playerLevel = playerinfo.GetBaseRes(EBaseResType.Level);
            switch ((EActivityType)type)
            {
                case EActivityType.Pay:     //充值
                case EActivityType.SignNormal:      //普通签到
                case EActivityType.SignSuper:       //幸运签到
                case EActivityType.SignShare:       //签到分享
                    return currentValue >= maxValue && rewardGot == 0;
                case EActivityType.EatChiken:
                    return false;
                case EActivityType.Share:
                    return shareValue == 1 && rewardGot == 0;
                case EActivityType.GiftCode:
                    return false;
                case EActivityType.Challange:
                    return false;
                case EActivityType.Fund:
                    // Fund counts as claimable whenever value is 0. Otherwise it needs value of at
                    // least 1, a player level at or above the tier value, and an unclaimed tier.
                    return (currentValue == 0) || (currentValue >= 1 && playerLevel >= maxValue && rewardGot == 0);
                case EActivityType.FirstPay:
                    return currentValue >= 1 && rewardGot == 0;
                case EActivityType.Sale:
                    return false;
                case EActivityType.SaleChoose:
                    return false;
                case EActivityType.Exchange:
                    return false;
                case EActivityType.Recommand:
                    return currentValue >= maxValue && rewardGot == 0;
                case EActivityType.RecommandGift:
                    return false;
                case EActivityType.PasswordInput:
                    return false;
                case EActivityType.PayGift:
                    return currentValue >= maxValue && rewardGot == 0;
                case EActivityType.ConsumeGift:
                    return currentValue >= maxValue && rewardGot == 0;
                case EActivityType.ArenaBonus:
                    return false;
                case EActivityType.Single_Exchange:
                    return false;
                case EActivityType.VipEverDayLevel:
                    // Both VIP daily types need the player's level to equal the tier value
                    // exactly, not to reach it.
                    return playerLevel == maxValue && rewardGot == 0;
                case EActivityType.VipEverDayBuy:
                    return playerLevel == maxValue && rewardGot == 0;
                case EActivityType.SingleRecharge:
                    // SingleRecharge depends only on a nonzero done count for the tier; rewardGot
                    // is not checked. TargetTimes needs the done count to reach the tier's target,
                    // e.g. 3 of 3.
                    return curTimes != 0;
                case EActivityType.TargetTimes:
                    return curTimes >= maxTimes && rewardGot == 0;
                case EActivityType.TrunTableRankList:
                    return false;
                case EActivityType.TrunTable:
                    return false;
                default:
                    MDebug.LogError("out of range");
                    return false;
            }
        }

        /// <summary>
        /// Returns the first reward group's items, or null when the first-pay activity is missing
        /// or has no rewards.
        /// </summary>
        public List<ClientSource> GetFirstPayReward()
        {
            ClientActivity ca = GetClientActivityById((uint)EActivityId.EAI_FIRST_PAY);
            if (ca != null && ca.rewards.Count > 0)
            {
                return ca.rewards[0].source;
            }
            return null;
        }
        public bool GetIsFirstPay()
        {
            // The first-pay activity is used without a null check, so it must already be stored.
            ClientActivity ca = GetClientActivityById((uint)EActivityId.EAI_FIRST_PAY);
            return ca.value != 0;
        }

        /// <summary>
        /// This getter and the two below return null for an index with no entry.
        /// </summary>
        public RechargeShopGoodsInfo GetCardGoodsInfo(uint index)
        {
            RechargeShopGoodsInfo goodInfo = null;
            _cardShopInfos.TryGetValue(index, out goodInfo);
            return goodInfo;
        }
        public ClientMonthCard GetCardInfo(uint index)
        {
            ClientMonthCard info = null;
            _cardInfo.TryGetValue(index, out info);
            return info;
        }
        public CardStatusInfo GetCardStatus(uint index)
        {
            CardStatusInfo info = null;
            _cardStatus.TryGetValue(index, out info);
            return info;
        }
        internal void InitCardDatas()
        {
            // Rebuilds whenever two or fewer entries are held, so it rebuilds again on every call
            // after the first fill. Keys 1 and 2 map to the first two configured card entries,
            // matching the 1-based card indexes.
            if (_cardShopInfos.Count <= 2)//验证服务器下发和月卡数量是否一致
            {
                _cardShopInfos.Clear();
                GameData gameData = GameData.GetGameData();
                _cardShopInfos[1] = RechargeShopProxy.instance.GetCardByGameResData((gameData.cardDatas[0]));
                _cardShopInfos[2] = RechargeShopProxy.instance.GetCardByGameResData((gameData.cardDatas[1]));
            }
        }
        /// <summary>
        /// Each card overwrites the earlier entry with the same index, and its status is recomputed
        /// at once. A null activity or null card list is ignored.
        /// </summary>
        internal void UpdateCardStatus(ClientActivity ca)
        {
            if (null != ca && null != ca.card)
            {
                ClientMonthCard card;
                for (int index = 0, count = ca.card.Count; index < count; index++)
                {
                    card = ca.card[index];
                    _cardInfo[card.index] = card;
                    RefreshCardStatus(card.index);
                }
                card = null;
            }
        }
        /// <summary>
        /// The first time an index is seen, a new status object is created for it. After that the
        /// existing object is updated in place, so an object handed out earlier by GetCardStatus
        /// shows the new values.
        /// </summary>
        void RefreshCardStatus(uint index)
        {
            ClientMonthCard cardInfo = null;
            if (_cardInfo.TryGetValue(index, out cardInfo))
            {
                if (null != cardInfo)
                {
                    CardStatusInfo statusInfo;
                    _cardStatus.TryGetValue(index, out statusInfo);
                    if (null == statusInfo)
                    {
                        _cardStatus[index] = new CardStatusInfo(index, cardInfo);
                    }
                    else
                    {
                        statusInfo.RefreshStatus(cardInfo);
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes each stored card against the current server time, which clears
        /// AlreadyReceivedToday once the day has changed. It then notifies the card-status handler.
        /// </summary>
        internal void DailyRefresh()
        {
            foreach (uint item in _cardInfo.Keys)
            {
                RefreshCardStatus(item);
            }
            if (null != refreshCardStatusDelegate)
            {
                refreshCardStatusDelegate();
            }
        }

        /// <summary>
        /// An unknown activity id is ignored. Otherwise this batch of awards is added to
        /// getAwardList, and only this batch goes to the handler.
        /// </summary>
        public void SetTrunTableActivity(uint actid, uint trunNum, List<ClientSource> awardList,uint todayNum,uint totalNum)
        {
            ClientActivity ca = GetClientActivityById(actid);
            if (ca == null)
            {
                return;
            }

            getAwardList.AddRange(awardList);

            if (RefreshTurnTableInfoHandler != null)
                RefreshTurnTableInfoHandler(actid, trunNum, awardList, todayNum,totalNum);
        }

        public void UpdateAwardList(GameResData source)
        {
            GameResData resource = null;
            // An award is matched by subId and count rather than by dictionary key lookup, because
            // the caller's object is not one of the stored keys. eGameResType is not compared.
            foreach (var item in awardResCountDic)
            {
                if (item.Key.subId == source.subId && item.Key.count == source.count)
                {
                    resource = item.Key;
                }
            }
            // A first sighting stores a copy of the award with count 1. A repeat increments the
            // count and rebuilds the text.
            if (resource == null)
            {
                resource = new GameResData();
                resource.subId = source.subId;
                resource.count = source.count;
                resource.eGameResType = source.eGameResType;
                awardResCountDic.Add(resource,1);
                // The text uses language entry 137000206 with the tally, the resource name, and an
                // "X"+count suffix when the stack isn't 1. For example, a stack of 10 tallied
                // twice yields tally 2 with suffix "X10".
                awardDescDic.Add(resource, Language.GetLanguageById(137000206,1, GameResUtil.GetGameResName(resource),resource.count != 1? "X"+resource.count :string.Empty));
            }
            else
            {
                awardResCountDic[resource]++;
                awardDescDic[resource] = Language.GetLanguageById(137000206, awardResCountDic[resource], GameResUtil.GetGameResName(resource), resource.count != 1 ? "X" + resource.count : string.Empty);
            }
        }

        /// <summary>
        /// 刷新排行榜奖励
        /// </summary>
        /// <param name="rewardData"></param>
        public void RefreshRankReward(uint actID,List<PlayerTurntableData> rewardData)
        {
            // An unknown activity id is ignored; otherwise the rank data is forwarded unchanged to
            // the rank-list handler.
            ClientActivity ca = GetClientActivityById(actID);
            if (ca == null)
            {
                return;
            }
            
            if (RefreshTurnTableRankListHandler != null)
                RefreshTurnTableRankListHandler(actID, rewardData);
        }
    }
}
