/*
 * Holds the logged-in player's session state on the client and passes each server-pushed change to
 * UI listeners through public delegate fields. Server time is a tick value plus a realtime mark,
 * so it keeps advancing locally between syncs. Prizes, online-time rewards, base resources with
 * recovery timers, refresh and purchase counters, and formations are stored here, and each setter
 * updates state before it calls its handler. It also decides whether a game function is unlocked
 * by level and VIP, and routes a function id to the window that serves it, using switches parsed
 * from an online argument string. Other code reaches the single instance through the static
 * instance field.
 */
namespace Zenlavio.Game.Model
{
    using GameBase;
    using MDebug = GameBase.MDebug;
    using GameBase.Language;
    using Zenlavio;
    using Zenlavio.Arena.Controller;
    using Zenlavio.Chat.View;
    using Zenlavio.Crusade.View;
    using Zenlavio.Equip.View;
    using Zenlavio.GodWeapon.View;
    using Zenlavio.Guild.Model;
    using Zenlavio.Guild.View;
    using Zenlavio.Hero.View;
    using Zenlavio.HeroAwake.View;
    using Zenlavio.Item.View;
    using Zenlavio.Levelup.View;
    using Zenlavio.Lottery.View;
    using Zenlavio.Mail.View;
    using Zenlavio.Map;
    using Zenlavio.Map.Controller;
    using Zenlavio.Map.Model;
    using Zenlavio.Map.View;
    using Zenlavio.OfficialRank.View;
    using Zenlavio.OnLinePrize.Model;
    using Zenlavio.Platform;
    using Zenlavio.Platform.Sdk;
    using Zenlavio.Protocol;
    using Zenlavio.Recycle.View;
    using Zenlavio.RechargeShop.View;
    using Zenlavio.SevendaysAward.View;
    using Zenlavio.Setting.Model;
    using Zenlavio.Setting.View;
    using Zenlavio.Shop.Controller;
    using Zenlavio.SignIn.View;
    using Zenlavio.Startup;
    using Zenlavio.Stronger.View;
    using Zenlavio.Task.View;
    using Zenlavio.TeamBattle.Model;
    using Zenlavio.TeamBattle.View;
    using Zenlavio.Treasure.Model;
    using Zenlavio.Treasure.View;
    using Zenlavio.UI;
    using Zenlavio.Uncharted.View;
    using Zenlavio.Util;
    using Zenlavio.WorldBoss.Controller;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Unity component that must exist exactly once. Awake enforces this and publishes the object
    /// through the static instance field. Listeners subscribe by assigning the public delegate
    /// fields, and each setter checks its delegate for null before calling it.
    /// </summary>
    public class GameProxy : MonoBehaviour
    {
        public RefreshPurchaseTimesHandler refreshPurchaseTimesDelegate;
        public SetBaseResHandler setBaseResHandler;
        public SetFormationListHandler setFormationListHandler;
        public SetSupportFormationListHandler setSupportFormationListHandler;
        public SetPlayerNameHendler setPlayerNameHendler;
        public UpdateGameVersionHandler updateGameVersionHandler;
        /// <summary>
        /// Set in Awake and never cleared in this class. Code that reads it before this component's
        /// Awake has run sees null.
        /// </summary>
        public static GameProxy instance;
        [SerializeField]
        public BaseConfigVO baseConfigVO = new BaseConfigVO();
        /// <summary>
        /// Root object handed to DontDestroyOnLoad in Awake, so it and its children survive scene
        /// loads. It must be assigned in the inspector before Awake runs.
        /// </summary>
        public GameObject mainRoot;
        public GetBoxType boxType;
        /// <summary>
        /// Prize records grouped by prize category. Within one category's list, entries are matched
        /// by their value field, so SetPrizeInfo keeps at most one entry per value that it adds.
        /// </summary>
        private Dictionary<ePrizeGet, List<PrizeInfo>> _prizeInfoDict = new Dictionary<ePrizeGet, List<PrizeInfo>>();
        /// <summary>
        /// Realtime (seconds since startup) at which the server tick value was last set. It starts
        /// as NaN, so a server time read before either time setter has run is not a usable number.
        /// </summary>
        private float _systemTimeMark = float.NaN;
        /// <summary>
        /// Server time in 100-nanosecond ticks, as it stood at the moment recorded in
        /// _systemTimeMark.
        /// </summary>
        private long _systemTimeTicks;
        public Action acrossDayHandler;
        private int _timeZone;
        private PlayerInfo _playerInfo;
        /// <summary>
        /// Refresh counters keyed by refresh type. Unknown types read as 0 through GetRefreshCount.
        /// </summary>
        private Dictionary<ERefershType, uint> _refreshDic = new Dictionary<ERefershType, uint>();
        /// <summary>
        /// Purchase counters keyed by the same refresh-type enum as _refreshDic. This map is kept
        /// apart from _refreshDic and read through GetBuyTimes.
        /// </summary>
        private Dictionary<ERefershType, uint> _buyTimesDic = new Dictionary<ERefershType, uint>();
        public SetTaskScoreRewardHandler setTaskScoreRewardHandler;
        public DelegatesDefine.VOID_VOID_delegate refreshFunctionRewardHandler;
        public SetTaskScoreHandler setTaskScoreHandler;
        public SetOnlineRewardHandler setOnlineRewardHandler;
        public Action DailyRefreshHandler;
        public Action CrusadeResetTimesAction;
        public Action MyCardRechargeTimes;
        public Action<ERefershType, uint> setRefreshCountHandler;
        public Action<ERefershType, uint> setBuyTimeCountHandler;
        public DelegatesDefine.VOID_VOID_delegate refreshServerTeamWinTimesHandler;
        public Action UpdatePlayerEffectAction;
        /// <summary>
        /// Built from the online reward table on first use. It is null until InitOnlineRewardInfos
        /// runs, which SetTotalOnlineTime and the online-gift path of UpdateOnLineRewardInfoList do
        /// when it is missing.
        /// </summary>
        private List<OnlineRewardInfo> _onlineRewardInfoList;
        /// <summary>
        /// Function-open rewards still waiting to be claimed. UpdateOnLineRewardInfoList removes an
        /// entry once the server reports it as got.
        /// </summary>
        private List<FunctionData> _functionOpenRewardInfoList;
        /// <summary>
        /// Position read by NextFunctionOpenReward. Claimed entries are removed from the list, so
        /// the element at this index moves on to the next unclaimed reward.
        /// </summary>
        private int _receivingFuncOpenRewardIndex;
        /// <summary>
        /// Switches for pay, VIP and sharing features. These defaults apply until
        /// ParseOnlineArguments runs, and then every one of them is overwritten from the argument
        /// string.
        /// </summary>
        private bool _showAppStorePay = true;
        private bool _showVip = true;
        private bool _showPay = true;
        private bool _showShareWeiXin = true;
        private bool _showShareWeiXinCircle = true;
        private bool _showShareSinaWeiBo = true;
        /// <summary>
        /// Server time in seconds, captured by SetTotalOnlineTime when the server reports the
        /// accumulated online time.
        /// </summary>
        private long timestamp;
        /// <summary>
        /// Online seconds the server reported as already accumulated at the moment stored in
        /// timestamp.
        /// </summary>
        private uint baseTime;
        /// <summary>
        /// Level pair captured by CacheLevel on a level change. TriggerLevel shows the level-up
        /// window while _oldLevel is below _currentLevel.
        /// </summary>
        private uint _oldLevel;
        private uint _currentLevel;
        /// <summary>
        /// Unlike the other share switches, this one starts false. It becomes true only when
        /// ParseOnlineArguments finds one of the show tokens for Facebook.
        /// </summary>
        private bool _showShareFaceBook;
        private string _chatAddUrl;

        /// <summary>
        /// Throws on a second instance rather than destroying it, so placing the component twice
        /// fails loudly. The first instance wins and its mainRoot persists across scenes.
        /// </summary>
        private void Awake()
        {
            if (instance != null)
            {
                throw new Exception("GameProxy must be singleton");
            }
            instance = this;
            UnityEngine.Object.DontDestroyOnLoad(this.mainRoot);
        }

        /// <summary>
        /// Runs after every Awake, so the singleton is already published when the SDK message setup
        /// on the config object starts.
        /// </summary>
        private void Start()
        {
            this.baseConfigVO.InitSdkMsgTry();
        }

        /// <summary>
        /// Forwards a version update to the single subscriber slot. It does nothing when nothing is
        /// subscribed.
        /// </summary>
        public void UpdateGameVersion()
        {
            if (this.updateGameVersionHandler != null)
            {
                this.updateGameVersionHandler();
            }
        }

        /// <summary>
        /// Resyncs the clock from the new day's server seconds before notifying listeners. Handlers
        /// that read ServerTimeTicksSEC or ServerTime therefore see the post-rollover time.
        /// </summary>
        public void AcrossDay(long timeSec)
        {
            this.ServerTimeTicksSEC = timeSec;
            if (this.acrossDayHandler != null)
            {
                this.acrossDayHandler();
            }
        }

        /// <summary>
        /// Extrapolates server time by adding the realtime elapsed since the last sync, converted
        /// to 100 ns ticks (seconds × 1e7). Example: ticks set to 10,000,000 when realtime was 5.0
        /// and read at 7.5 gives 10,000,000 + 2.5 × 10,000,000 = 35,000,000.
        /// </summary>
        public long ServerTimeTicks100NS
        {
            get
            {
                return this._systemTimeTicks + ((long) ((Time.realtimeSinceStartup - this._systemTimeMark) * 1e+007f));
            }
            set
            {
                // Recording the mark together with the value restarts extrapolation from this
                // moment. The new value therefore takes effect immediately, without elapsed time
                // being added twice.
                this._systemTimeMark = Time.realtimeSinceStartup;
                this._systemTimeTicks = value;
            }
        }

        /// <summary>
        /// Same clock expressed in whole seconds. 0x989680 is 10,000,000 ticks per second, and
        /// integer division truncates, so 35,000,000 ticks reads as 3 seconds.
        /// </summary>
        public long ServerTimeTicksSEC
        {
            get
            {
                return (this.ServerTimeTicks100NS / 0x989680L);
            }
            set
            {
                this._systemTimeMark = Time.realtimeSinceStartup;
                // Stores seconds as ticks, so both time properties share one underlying clock.
                // Example: 86,400 seconds becomes 864,000,000,000 ticks, with the mark set to the
                // current realtime.
                this._systemTimeTicks = value * 0x989680L;
            }
        }

        /// <summary>
        /// Builds the date from the extrapolated server seconds, narrowed to int before the
        /// conversion.
        /// </summary>
        public DateTime ServerTime
        {
            get
            {
                return TimeUtil.FormatTime((int) this.ServerTimeTicksSEC);
            }
        }

        public int TimeZone
        {
            get
            {
                return this._timeZone;
            }
            set
            {
                this._timeZone = value;
            }
        }

        public PlayerInfo PlayerInfo
        {
            get
            {
                return this._playerInfo;
            }
            set
            {
                this._playerInfo = value;
            }
        }

        /// <summary>
        /// Inserts or updates a prize record, then lets the online-gift and function-reward
        /// bookkeeping react and notifies the matching listener. An incoming info whose value
        /// already exists in the category only copies its got flag onto the stored entry. The first
        /// object added for a value stays in the list. The same info is still passed to the other
        /// steps either way.
        /// </summary>
        public void SetPrizeInfo(ePrizeGet type, PrizeInfo info)
        {
            List<PrizeInfo> list = null;
            if (this._prizeInfoDict.ContainsKey(type))
            {
                list = this._prizeInfoDict[type];
                bool found = false;
                int i = 0;
                int count = list.Count;
                // Linear search by value. The first match ends the loop, and a miss appends the
                // incoming object itself.
                while (i < count)
                {
                    if (list[i].value == info.value)
                    {
                        found = true;
                        list[i].got = info.got;
                        list[i].value = info.value;
                        break;
                    }
                    i++;
                }
                if (!found)
                {
                    list.Add(info);
                }
            }
            else
            {
                // First prize of a category creates that category's list. Later prizes of the same
                // category join this list.
                list = new List<PrizeInfo>();
                list.Add(info);
                this._prizeInfoDict[type] = list;
            }
            // Runs for every category. The callee only acts on online gifts and function rewards,
            // and it runs before the handlers so they see the updated lists.
            this.UpdateOnLineRewardInfoList(type, info);
            if ((this.setTaskScoreRewardHandler != null) && (type == ePrizeGet.ePrizeGet_TaskScore))
            {
                this.setTaskScoreRewardHandler(type, info);
            }
            if ((this.refreshFunctionRewardHandler != null) && (type == ePrizeGet.ePrizeGet_FunctionReward))
            {
                this.refreshFunctionRewardHandler();
            }
        }

        /// <summary>
        /// Clears the got flag on every stored task-score prize without notifying any handler. UI
        /// that shows these prizes must refresh itself after a daily reset. Other categories are
        /// untouched, and nothing happens if no task-score prize was ever stored.
        /// </summary>
        public void DailyResetDailyTaskPrize()
        {
            if (this._prizeInfoDict.ContainsKey(ePrizeGet.ePrizeGet_TaskScore))
            {
                List<PrizeInfo> list = this._prizeInfoDict[ePrizeGet.ePrizeGet_TaskScore];
                int i = 0;
                int count = list.Count;
                while (i < count)
                {
                    list[i].got = 0;
                    i++;
                }
            }
        }

        /// <summary>
        /// Zero or negative values are ignored, leaving the previous effect and firing no update.
        /// PlayerInfo must already be set, because the property is dereferenced without a null
        /// check.
        /// </summary>
        public void SetPlayerEffect(long effect)
        {
            if (effect > 0L)
            {
                this.PlayerInfo.PlayerEffect = effect;
                if (this.UpdatePlayerEffectAction != null)
                {
                    this.UpdatePlayerEffectAction();
                }
            }
        }

        /// <summary>
        /// Total online seconds, made of the server-reported base plus the time since it was
        /// received. Example: baseTime 600, timestamp 1,000 and server seconds now 1,090 give 90 +
        /// 600 = 690. The result is cast to uint.
        /// </summary>
        public uint OnlineTime
        {
            get
            {
                return (uint) ((this.ServerTimeTicksSEC - this.timestamp) + this.baseTime);
            }
        }

        public List<OnlineRewardInfo> OnlineRewardInfoList
        {
            get
            {
                return this._onlineRewardInfoList;
            }
        }

        /// <summary>
        /// Returns null when the list was never built or no entry remains at the index. Callers
        /// must handle null as 'nothing left to claim'.
        /// </summary>
        public FunctionData NextFunctionOpenReward
        {
            get
            {
                if ((this._functionOpenRewardInfoList != null) && (this._receivingFuncOpenRewardIndex < this._functionOpenRewardInfoList.Count))
                {
                    return this._functionOpenRewardInfoList[this._receivingFuncOpenRewardIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// Keeps the reward lists in step with a prize update. For online gifts it updates every
        /// entry whose table id equals info.value and notifies for each one. For function rewards
        /// it builds the list if needed and drops the entry once the prize is reported as got.
        /// </summary>
        private void UpdateOnLineRewardInfoList(ePrizeGet type, PrizeInfo info)
        {
            if (type == ePrizeGet.ePrizeGet_OnlineGift)
            {
                if (this._onlineRewardInfoList == null)
                {
                    // Builds the list lazily, so an online-gift prize that arrives before
                    // SetTotalOnlineTime still finds entries to update.
                    this.InitOnlineRewardInfos();
                }
                int i = 0;
                int count = this._onlineRewardInfoList.Count;
                // No break in this loop, so every entry sharing the id is updated and reported,
                // not just the first.
                while (i < count)
                {
                    if (((long) this._onlineRewardInfoList[i].Data.id) == info.value)
                    {
                        this._onlineRewardInfoList[i].UpdateRewardInfo(info);
                        if (this.setOnlineRewardHandler != null)
                        {
                            this.setOnlineRewardHandler(this._onlineRewardInfoList[i]);
                        }
                    }
                    i++;
                }
            }
            else if (type == ePrizeGet.ePrizeGet_FunctionReward)
            {
                // Builds the list only on the first call; later calls keep the list with its
                // removals.
                this.InitFunctionOpenRewardInfos();
                if (info != null)
                {
                    int j = 0;
                    int functionCount = this._functionOpenRewardInfoList.Count;
                    while (j < functionCount)
                    {
                        // Removal needs both a matching function id and got == 1. A prize that is
                        // reported but not yet got stays in the list, and the break stops at the
                        // first match so removing an item cannot shift the loop index.
                        if ((((long) this._functionOpenRewardInfoList[j].functionId) == info.value) && (info.got == 1))
                        {
                            this._functionOpenRewardInfoList.RemoveAt(j);
                            break;
                        }
                        j++;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the list once, in the table's index order, from FunctionData. The null check makes
        /// repeated calls harmless and keeps already-removed entries removed.
        /// </summary>
        public void InitFunctionOpenRewardInfos()
        {
            if (this._functionOpenRewardInfoList == null)
            {
                this._functionOpenRewardInfoList = new List<FunctionData>();
                int i = 0;
                int functionIdListCount = FunctionData.GetFunctionIdListCount();
                while (i < functionIdListCount)
                {
                    this._functionOpenRewardInfoList.Add(FunctionData.GetFunctionDataForMainUIRewardByIndex(i));
                    i++;
                }
            }
        }

        /// <summary>
        /// Rebuilds from the full reward table each time it is called, replacing any existing list
        /// and its per-entry reward state. The callers in this class only invoke it when the list
        /// is null.
        /// </summary>
        public void InitOnlineRewardInfos()
        {
            this._onlineRewardInfoList = new List<OnlineRewardInfo>();
            foreach (KeyValuePair<uint, OnlineRewardData> pair in OnlineRewardData.GetOnlineRewardDataDic())
            {
                OnlineRewardInfo item = new OnlineRewardInfo(pair.Value);
                this._onlineRewardInfoList.Add(item);
            }
        }

        /// <summary>
        /// Records the server's accumulated online seconds and the current server time as the new
        /// base for OnlineTime and GetOnlineTime.
        /// </summary>
        internal void SetTotalOnlineTime(uint p)
        {
            // Ensures the list exists, because CheckOnlinePrizeNewDay below iterates it without a
            // null check.
            if (this._onlineRewardInfoList == null)
            {
                this.InitOnlineRewardInfos();
            }
            this.baseTime = p;
            // A base of zero is handled as the start of a new online day. Every reward entry is
            // reset and the daily refresh handler fires.
            if (this.baseTime == 0)
            {
                this.CheckOnlinePrizeNewDay();
            }
            // Stored after the reset, so the elapsed count restarts from this call. Example:
            // server seconds 5,000 here and 5,030 later gives GetOnlineTime 30.
            this.timestamp = this.ServerTimeTicksSEC;
        }

        /// <summary>
        /// Passing null to UpdateRewardInfo is how each entry is reset here. The list must already
        /// exist, which SetTotalOnlineTime guarantees. The daily refresh handler fires after all
        /// entries are reset.
        /// </summary>
        public void CheckOnlinePrizeNewDay()
        {
            int i = 0;
            int count = this._onlineRewardInfoList.Count;
            while (i < count)
            {
                this._onlineRewardInfoList[i].UpdateRewardInfo(null);
                i++;
            }
            if (this.DailyRefreshHandler != null)
            {
                this.DailyRefreshHandler();
            }
        }

        /// <summary>
        /// Seconds since the last SetTotalOnlineTime, without the server-reported base that
        /// OnlineTime adds.
        /// </summary>
        public long GetOnlineTime()
        {
            return (this.ServerTimeTicksSEC - this.timestamp);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so callers see later updates. Returns null
        /// for a category that never received a prize.
        /// </summary>
        public List<PrizeInfo> GetPrizeInfo(ePrizeGet type)
        {
            if (this._prizeInfoDict.ContainsKey(type))
            {
                return this._prizeInfoDict[type];
            }
            return null;
        }

        /// <summary>
        /// Validates through PlayerInfo first and throws if it rejects the formation, so the
        /// handler only fires for accepted formations. PlayerInfo must be set, because it is
        /// dereferenced without a null check here, unlike in GetFormation.
        /// </summary>
        public void SetFormation(List<uint> formationList, ESortieHeroType type = ESortieHeroType.maze)
        {
            if (!this._playerInfo.SetSortie(formationList, type))
            {
                throw new Exception("GameProxy::SetFormation _playerInfo.SetSortie is failed.");
            }
            if (this.setFormationListHandler != null)
            {
                this.setFormationListHandler(formationList, type);
            }
        }

        /// <summary>
        /// Returns null before login, when no PlayerInfo has been assigned.
        /// </summary>
        public List<uint> GetFormation(ESortieHeroType type = ESortieHeroType.maze)
        {
            if (this._playerInfo == null)
            {
                return null;
            }
            return this._playerInfo.GetSortie(type);
        }

        /// <summary>
        /// Same contract as SetFormation for support slots: it throws when PlayerInfo rejects the
        /// list, and notifies only on success.
        /// </summary>
        public void SetSupportFormation(List<uint> supportFormation, ESortieHeroType sortieType)
        {
            if (!this._playerInfo.SetSupportFormation(supportFormation, sortieType))
            {
                throw new Exception("GameProxy::SetSupportFormation _playerInfo.SetSupportFormation is failed.");
            }
            if (this.setSupportFormationListHandler != null)
            {
                this.setSupportFormationListHandler(supportFormation, sortieType);
            }
        }

        public List<uint> GetSupportFormation(ESortieHeroType sortieType)
        {
            if (this._playerInfo == null)
            {
                return null;
            }
            return this._playerInfo.GetSupportFormation(sortieType);
        }

        /// <summary>
        /// Applies a server resource value and its side effects in a fixed order: SDK event report,
        /// level or recovery-timer bookkeeping, the task-score handler, and last the general
        /// handler with the old and new values. Updates that arrive before PlayerInfo exists are
        /// logged and dropped.
        /// </summary>
        public void SetBaseRes(EBaseResType eBaseResType, uint value, uint recoveTimeTimeStamp = 0)
        {
            if (this._playerInfo == null)
            {
                MDebug.LogWarning(eBaseResType + "还没登陆，服务器就发信息变化");
            }
            else
            {
                // Read before the write so listeners and the level cache get the true previous
                // value.
                uint oldValue = this._playerInfo.GetBaseRes(eBaseResType);
                this._playerInfo.SetBaseRes(eBaseResType, value);
                // Reports only levels, experience and the listed currencies to the SDK. Level uses
                // Type 0, experience Type 1, and each currency shares the coin event with Type 4.
                switch (eBaseResType)
                {
                    case EBaseResType.Level:
                        SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", string.Format("EventId=EVENT_NAME_GET_LEVEL|Type={0}|Amount={1}", 0, value));
                        break;

                    case EBaseResType.Exp:
                        SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", string.Format("EventId=EVENT_NAME_GET_LEVEL|Type={0}|Amount={1}", 1, value));
                        break;

                    case EBaseResType.Gold:
                    case EBaseResType.CoinJingJi:
                    case EBaseResType.CoinYuanZheng:
                    case EBaseResType.HeroSoul:
                    case EBaseResType.Exploits:
                    case EBaseResType.CoinGuild:
                        SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", string.Format("EventId=EVENT_NAME_GET_GAME_COIN|Type=4|Amount={0}", value));
                        break;
                }
                // A level change takes its own path instead of the recovery-timer update, since a
                // level has no recovery timer of its own.
                switch (eBaseResType)
                {
                    case EBaseResType.Level:
                        this.CacheLevel(oldValue, value);
                        // Recursive call that sets the stamina cap for the new level from the
                        // experience table. Its own handlers fire before this level change's
                        // handler does.
                        this.SetBaseRes(EBaseResType.TiLiMax, PlayerExpData.GetPlayerExpData(value).tiLiMax, 0);
                        // Activity map entries are recomputed after the level is stored, so they
                        // are evaluated against the new level.
                        MapProxy.instance.FixPlayerAllActivityMapInfo(null, false);
                        break;

                    default:
                        this.UpdateBaseResSomeTime(eBaseResType, value, recoveTimeTimeStamp);
                        break;
                }
                // Task-score listeners take no arguments and fire before the general handler.
                if ((eBaseResType == EBaseResType.TaskScore) && (this.setTaskScoreHandler != null))
                {
                    this.setTaskScoreHandler();
                }
                if (this.setBaseResHandler != null)
                {
                    this.setBaseResHandler(eBaseResType, oldValue, value);
                }
            }
        }

        /// <summary>
        /// Updates recovery timers for regenerating resources and refreshes VIP-dependent counts.
        /// The TiLi case stores the next-point time and the time the pool is full. For max 120,
        /// value 100, stamp T and interval I, the missing count is 120 − 100 − 1 = 19, so the full
        /// time is T + 19·I. The −1 leaves out the point due at T itself. Other types not listed
        /// fall through with no effect.
        /// </summary>
        public void UpdateBaseResSomeTime(EBaseResType eBaseResType, uint value, uint recoveTimeTimeStamp)
        {
            switch (eBaseResType)
            {
                case EBaseResType.TiLi:
                {
                    this._playerInfo.SetBaseResRecoverTime(EBaseResRecoveTimerType.TiLiRecoverTime, recoveTimeTimeStamp);
                    uint tiLiMax = this.GetBaseRes(EBaseResType.TiLiMax);
                    // The uint subtraction wraps when value reaches or exceeds the max, and the
                    // int cast then turns it negative in the default unchecked context. Example:
                    // max 100 and value 100 give −1, which the next line clamps to 0. The full
                    // time then equals the stamp.
                    int tiLiMissing = (int) ((tiLiMax - value) - 1);
                    tiLiMissing = (tiLiMissing <= 0) ? 0 : tiLiMissing;
                    this._playerInfo.SetBaseResRecoverTime(EBaseResRecoveTimerType.TiLiRecoverTimeMax, recoveTimeTimeStamp + ((uint) (tiLiMissing * GameData.GetGameData().tiLiRecoveryTimeSec)));
                    // A pool that is still filling needs a real next-point stamp. This only logs
                    // an error and continues with the computed values.
                    if ((tiLiMissing > 0) && (recoveTimeTimeStamp == 0))
                    {
                        MDebug.LogError("timestamp should not 0");
                    }
                    SettingProxy.instance.SetNotification(NotificationType.ResumeEnergy);
                    break;
                }
                case EBaseResType.JingLi:
                {
                    this._playerInfo.SetBaseResRecoverTime(EBaseResRecoveTimerType.JingLiRecoverTime, recoveTimeTimeStamp);
                    uint jingLiMax = this.GetBaseRes(EBaseResType.JingLiMax);
                    int jingLiMissing = (int) ((jingLiMax - value) - 1);
                    jingLiMissing = (jingLiMissing <= 0) ? 0 : jingLiMissing;
                    this._playerInfo.SetBaseResRecoverTime(EBaseResRecoveTimerType.JingLiRecoverTimeMax, recoveTimeTimeStamp + ((uint) (jingLiMissing * GameData.GetGameData().jinLiRecoveryTimeSec)));
                    if ((jingLiMissing > 0) && (recoveTimeTimeStamp == 0))
                    {
                        MDebug.LogError("timestamp should not 0");
                    }
                    SettingProxy.instance.SetNotification(NotificationType.ResumeSuperEnergy);
                    break;
                }
                case EBaseResType.PunitiveFreeTime:
                {
                    // Unlike stamina and energy, this value is also copied into the free-count
                    // field on PlayerInfo before its timers are computed the same way.
                    this._playerInfo.rebelArmyFreeCount = value;
                    this._playerInfo.SetBaseResRecoverTime(EBaseResRecoveTimerType.PunitiveRecoverTime, recoveTimeTimeStamp);
                    uint punitiveMax = this.GetBaseRes(EBaseResType.PunitiveFreeTimeMax);
                    int punitiveMissing = (int) ((punitiveMax - value) - 1);
                    punitiveMissing = (punitiveMissing <= 0) ? 0 : punitiveMissing;
                    this._playerInfo.SetBaseResRecoverTime(EBaseResRecoveTimerType.PunitiveRecoverTimeMax, recoveTimeTimeStamp + ((uint) (punitiveMissing * GameData.GetGameData().bossFreeMaxCountRecoverTime)));
                    if ((punitiveMissing > 0) && (recoveTimeTimeStamp == 0))
                    {
                        MDebug.LogError("timestamp should not 0");
                    }
                    SettingProxy.instance.SetNotification(NotificationType.ResumePunitive);
                    break;
                }
                // A VIP level change refreshes the crusade reset count and the elite and epic
                // stage remaining times.
                case EBaseResType.VipLevel:
                    Zenlavio.Crusade.Model.CrusadeProxy.instance.SetCrusadeResetCount();
                    MapProxy.instance.ResetEliteStageRemainTimes();
                    MapProxy.instance.ResetEpicStageRemainTimes();
                    break;
            }
        }

        /// <summary>
        /// Only RebelArmy records are handled, and only when PlayerInfo already holds a record of
        /// that type. Otherwise the value is dropped.
        /// </summary>
        internal void SetActionRecordTimes(eActionType type, uint value)
        {
            uint oldTimes;
            switch (type)
            {
                case eActionType.RebelArmy:
                {
                    if (this._playerInfo.TryGetActionRecord(type, out oldTimes))
                    {
                        this._playerInfo.SetActionRecordTimes(type, value);
                        // Broadcasts only on the transition from 0 to exactly 1. Repeated updates
                        // with 1, or increases past 1, send nothing.
                        if ((value == 1) && (oldTimes == 0))
                        {
                            ((Observers.Interfaces.INotifier) Observers.Facade.Instance).SendNotification("REBEL_ARMY", null);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Passes straight to PlayerInfo, which must be non-null.
        /// </summary>
        internal void TryInitEmptyActionRecordTimes()
        {
            this._playerInfo.TryInitEmptyActionRecordTimes();
        }

        /// <summary>
        /// Overwrites both values on every level change. For 5→6 and then 6→7 before TriggerLevel
        /// runs, the pair becomes (6, 7), so only the latest step is shown.
        /// </summary>
        private void CacheLevel(uint oldLevel, uint currentLevel)
        {
            this._oldLevel = oldLevel;
            this._currentLevel = currentLevel;
        }

        /// <summary>
        /// Opens the level-up window once per pending gain and reports whether it did. Setting old
        /// equal to current afterwards consumes the pending gain. A second call returns false and
        /// does not run closeAction, so the caller must continue on its own.
        /// </summary>
        public bool TriggerLevel(Action closeAction)
        {
            if (this._oldLevel < this._currentLevel)
            {
                LevelupView view = UIMgr.instance.Open<LevelupView>(LevelupView.PrefabPath);
                view.SetLevelInfo(this._oldLevel, this._currentLevel);
                view.closeAction = closeAction;
                this._oldLevel = this._currentLevel;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 for every resource before login instead of throwing, so UI code can query it
        /// early.
        /// </summary>
        public uint GetBaseRes(EBaseResType eBaseResType)
        {
            if (this._playerInfo == null)
            {
                return 0;
            }
            return this._playerInfo.GetBaseRes(eBaseResType);
        }

        private uint GetBaseResDirect(EBaseResType eBaseResType)
        {
            if (this._playerInfo == null)
            {
                return 0;
            }
            return this._playerInfo.GetBaseRes(eBaseResType);
        }

        /// <summary>
        /// The old name is passed through unchanged for listeners. PlayerInfo must be set.
        /// </summary>
        public void SetPlayerName(string oldname, string name)
        {
            string oldName = oldname;
            this.PlayerInfo.playerName = name;
            if (this.setPlayerNameHendler != null)
            {
                this.setPlayerNameHendler(oldName, name);
            }
        }

        /// <summary>
        /// Stores the count first, so handlers that read GetRefreshCount see the new value. The
        /// listed types fire their own action before the general handler, and other types only fire
        /// the general handler.
        /// </summary>
        public void SetRefreshCount(ERefershType eRefreshType, uint value)
        {
            this._refreshDic[eRefreshType] = value;
            switch (eRefreshType)
            {
                case ERefershType.CrusadeResetTimes:
                    if (this.CrusadeResetTimesAction != null)
                    {
                        this.CrusadeResetTimesAction();
                    }
                    break;

                case ERefershType.FirstChargeTimes:
                    if (this.MyCardRechargeTimes != null)
                    {
                        this.MyCardRechargeTimes();
                    }
                    break;

                case ERefershType.ServerTeamWarWinTimes:
                    if (this.refreshServerTeamWinTimesHandler != null)
                    {
                        this.refreshServerTeamWinTimesHandler();
                    }
                    break;
            }
            if (this.setRefreshCountHandler != null)
            {
                this.setRefreshCountHandler(eRefreshType, value);
            }
        }

        /// <summary>
        /// Types never set read as 0.
        /// </summary>
        public uint GetRefreshCount(ERefershType eRefreshType)
        {
            uint count;
            if (this._refreshDic.TryGetValue(eRefreshType, out count))
            {
                return count;
            }
            return 0;
        }

        /// <summary>
        /// Stores the purchase count and then notifies the single general listener; there are no
        /// per-type actions here.
        /// </summary>
        public void SetBuyTimes(ERefershType eRefreshType, uint value)
        {
            this._buyTimesDic[eRefreshType] = value;
            if (this.setBuyTimeCountHandler != null)
            {
                this.setBuyTimeCountHandler(eRefreshType, value);
            }
        }

        /// <summary>
        /// Types never set read as 0.
        /// </summary>
        public uint GetBuyTimes(ERefershType eRefreshType)
        {
            uint count;
            if (this._buyTimesDic.TryGetValue(eRefreshType, out count))
            {
                return count;
            }
            return 0;
        }

        public uint GetRemainTimes(ERefershType eRefreshType)
        {
            return 0;
        }

        /// <summary>
        /// Looks up the hero level cap in the experience table for the player's level. Before login
        /// the level reads as 0, so the lookup uses level 0.
        /// </summary>
        public uint HeroLevelMax
        {
            get
            {
                return PlayerExpData.GetPlayerExpData(this.GetBaseRes(EBaseResType.Level)).heroLvMax;
            }
        }

        /// <summary>
        /// Decides whether a function is unlocked and optionally shows why not. A missing or hidden
        /// table row returns false silently. In isOrOpen mode, either the level or the VIP
        /// requirement is enough. Otherwise both must hold. For playerLevel 20 and vipLevel 3, a
        /// level 25, VIP 1 player is open in isOrOpen mode, and in the other mode is open only when
        /// VIP display is off.
        /// </summary>
        public bool FunctionIsOpen(FunctionType functionType, bool showTips)
        {
            // Type 0 is rejected with an error tip before any table lookup.
            if (functionType == 0)
            {
                if (showTips)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(0xd59fe4));
                }
                return false;
            }
            FunctionData functionData = FunctionData.GetFunctionData((uint) functionType);
            if ((functionData == null) || !functionData.isShow)
            {
                return false;
            }
            // Reads through the static instance and PlayerInfo without null checks, so this must
            // not be called before login.
            uint vipLevel = instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            uint level = instance.PlayerInfo.GetBaseRes(EBaseResType.Level);
            if (functionData.isOrOpen)
            {
                // Only when both requirements fail does this branch refuse, and the level message
                // is the one shown.
                if ((level < functionData.playerLevel) && (vipLevel < functionData.vipLevel))
                {
                    if (level < functionData.playerLevel)
                    {
                        if (showTips)
                        {
                            Alert.ConfirmFunctionNotAvailable(Language.GetLanguageById(0x81b321b, new object[] { functionData.playerLevel, Language.GetLanguageById(functionData.functionNameWordsId, new object[0]) }));
                        }
                        return false;
                    }
                    if ((vipLevel < functionData.vipLevel) && this.ShowVip())
                    {
                        if (showTips)
                        {
                            if (instance.FunctionIsOpen(FunctionType.Recharge, true))
                            {
                                Alert.Confirm(string.Empty, Language.GetLanguageById(0x81b321c, new object[0]), Language.GetLanguageById(0xa1e55e, new object[0]), delegate {
                                    RechargeShopView view = UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                                    view.m_toggleList[0].value = true;
                                });
                            }
                            else
                            {
                                Alert.ConfirmFunctionNotAvailable(Language.GetLanguageById(0x81b3211, new object[] { functionData.vipLevel }));
                            }
                        }
                        return false;
                    }
                    return false;
                }
                return true;
            }
            // In the normal mode the level check comes first, so a player below both thresholds
            // only sees the level message.
            if (level < functionData.playerLevel)
            {
                if (showTips)
                {
                    Alert.ConfirmFunctionNotAvailable(Language.GetLanguageById(0x81b321b, new object[] { functionData.playerLevel, Language.GetLanguageById(functionData.functionNameWordsId, new object[0]) }));
                }
                return false;
            }
            // The VIP requirement is enforced only while VIP display is enabled. With ShowVip
            // false, a player who meets the level passes regardless of VIP.
            if ((vipLevel < functionData.vipLevel) && this.ShowVip())
            {
                if (showTips)
                {
                    // Recursively checks the recharge function with tips on. If recharge is
                    // locked, its own tip may appear before the plain VIP message. Otherwise a
                    // confirm dialog offers to open the recharge shop on its first tab.
                    if (instance.FunctionIsOpen(FunctionType.Recharge, true))
                    {
                        Alert.Confirm(string.Empty, Language.GetLanguageById(0x81b321c, new object[0]), Language.GetLanguageById(0xa1e55e, new object[0]), delegate {
                            RechargeShopView view = UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                            view.m_toggleList[0].value = true;
                        });
                    }
                    else
                    {
                        Alert.ConfirmFunctionNotAvailable(Language.GetLanguageById(0x81b3211, new object[] { functionData.vipLevel }));
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Convenience overload that always shows tips.
        /// </summary>
        public bool FunctionIsOpen(FunctionType functionType)
        {
            return this.FunctionIsOpen(functionType, true);
        }

        /// <summary>
        /// Returns the first unmet requirement as text, level before VIP, or an empty string. It
        /// does not apply isOrOpen or ShowVip, so it may report a VIP requirement that
        /// FunctionIsOpen would not enforce.
        /// </summary>
        public string FunctionUnopenTips(FunctionType functionType)
        {
            if (functionType == 0)
            {
                return string.Empty;
            }
            FunctionData functionData = FunctionData.GetFunctionData((uint) functionType);
            if ((functionData == null) || !functionData.isShow)
            {
                return string.Empty;
            }
            uint vipLevel = instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            uint level = instance.PlayerInfo.GetBaseRes(EBaseResType.Level);
            if (level < functionData.playerLevel)
            {
                return Language.GetLanguageById(0x81b3212, new object[] { functionData.playerLevel });
            }
            if (vipLevel < functionData.vipLevel)
            {
                return Language.GetLanguageById(0x81b3211, new object[] { functionData.vipLevel });
            }
            return string.Empty;
        }

        /// <summary>
        /// Opens the window for a function after FunctionIsOpen passes, with tips shown on failure.
        /// value depends on the case: a map id for copy maps, a day index for the seven-day gift, a
        /// toggle index for recharge or VIP, or a goods id for shop items. Unlisted types log an
        /// error.
        /// </summary>
        public void OpenFunctionWindow(FunctionType functionType, uint value = 0)
        {
            if (!this.FunctionIsOpen(functionType, true))
            {
                return;
            }
            switch (functionType)
            {
                case FunctionType.Notice:
                    MDebug.Log("公告");
                    break;

                case FunctionType.Task:
                {
                    TaskView taskView = UIMgr.instance.Open<TaskView>(TaskView.PrefabPath);
                    taskView.defaultSelectedIndex = 0;
                    break;
                }
                case FunctionType.SignIn:
                    UIMgr.instance.Open<SignInView>(SignInView.PrefabPath);
                    break;

                case FunctionType.SevendaysGift:
                {
                    SevendaysAwardView awardView = UIMgr.instance.Open<SevendaysAwardView>(SevendaysAwardView.PrefabPath);
                    awardView.DefaultDaySelectedIndex = (int) value;
                    break;
                }
                case FunctionType.Recharge:
                case FunctionType.Vip:
                {
                    // If the recharge shop is already open, only the tab at index value is
                    // switched. Otherwise the shop opens on its default tab and value is not used.
                    RechargeShopView rechargeView = UIMgr.instance.Get<RechargeShopView>(RechargeShopView.PrefabPath);
                    if (rechargeView)
                    {
                        rechargeView.m_toggleList[(int) value].value = true;
                    }
                    else
                    {
                        UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                    }
                    break;
                }
                case FunctionType.RechargeItem:
                {
                    RechargeShopView itemShopView = UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                    itemShopView.DefaultTabSelectedIndex = 1;
                    itemShopView.SetTargetGoods(value);
                    break;
                }
                case FunctionType.RechargeGift:
                {
                    RechargeShopView giftShopView = UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                    giftShopView.DefaultTabSelectedIndex = 2;
                    giftShopView.SetTargetGoods(value);
                    break;
                }
                case FunctionType.Explore:
                    UIUtil.OpenLotteryView(new object[0]);
                    break;

                case FunctionType.Setting:
                    UIMgr.instance.Open<SettingView>(SettingView.m_strPrefabPath);
                    break;

                case FunctionType.Activity:
                    MDebug.Log("活动");
                    break;

                case FunctionType.Email:
                    UIMgr.instance.Open<MailView>(MailView.m_strPrefabPath);
                    break;

                case FunctionType.Fate:
                {
                    HeroView fateHeroView = UIMgr.instance.Open<HeroView>(HeroView.PrefabPath);
                    fateHeroView.DefaultSelectedIndex = 0;
                    break;
                }
                case FunctionType.Bag:
                    UIMgr.instance.Open(ItemBagView.m_strPrefabPath);
                    break;

                case FunctionType.TeamBattle:
                    if (TeamBattleProxy.instance.GetFriendCount() != 0)
                    {
                        UIMgr.instance.Open(TeamBattleRoomView.PrefabPath);
                    }
                    else
                    {
                        UIMgr.instance.Open("ui/team_battle/team_battle_main_view");
                    }
                    break;

                case FunctionType.NormalCopymap:
                case FunctionType.AdvancedCopymap:
                case FunctionType.Epic:
                {
                    // A nonzero id of an unlocked map navigates straight to it. Otherwise,
                    // including a locked map, the chapter list opens in the sub-type that matches
                    // the function.
                    MapInfo mapInfo = MapProxy.instance.GetMapInfo(value);
                    if ((value != 0) && MapUtil.IsMapUnclocked(mapInfo))
                    {
                        BaseView.shouldShowFinger = true;
                        MapController.instance.NavigatorToSpecificMap(mapInfo);
                    }
                    else
                    {
                        SelectChapterView chapterView = UIMgr.instance.Open<SelectChapterView>("ui/map/select_chapter_view");
                        switch (functionType)
                        {
                            case FunctionType.NormalCopymap:
                                chapterView.OpenAs(EMapSubType.Normal);
                                break;

                            case FunctionType.AdvancedCopymap:
                                chapterView.OpenAs(EMapSubType.Hard);
                                break;

                            case FunctionType.Epic:
                                chapterView.OpenAs(EMapSubType.Epic);
                                break;
                        }
                    }
                    break;
                }
                case FunctionType.DailyCopymap:
                    // Zero opens the challenge chapter list. A nonzero id of a locked map shows an
                    // error tip instead of falling back to the list, unlike the copy-map case
                    // above.
                    if (value == 0)
                    {
                        SelectChallengeChapterView activityChapterView = UIMgr.instance.Open<SelectChallengeChapterView>("ui/map/select_challenge_chapter_view");
                        activityChapterView.SwitchMapType(EMapSubType.Activity);
                    }
                    else
                    {
                        MapInfo activityMapInfo = MapProxy.instance.GetMapInfo(value);
                        if (!MapUtil.IsMapUnclocked(activityMapInfo))
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(0x81b3210));
                        }
                        else
                        {
                            BaseView.shouldShowFinger = true;
                            MapController.instance.NavigatorToSpecificMap(activityMapInfo);
                        }
                    }
                    break;

                case FunctionType.DailyCopymapGold:
                case FunctionType.DailyCopymapExp:
                case FunctionType.DailyCopymapRefineStone:
                case FunctionType.DailyCopymapMGMaterial:
                case FunctionType.DailyCopymapTalentUpStarStone:
                case FunctionType.DailyCopymapBreakStone:
                    // Each daily resource copy shares the activity chapter list.
                    // OpenChapterWithFunc then picks the chapter for the specific function type.
                    if (value == 0)
                    {
                        SelectChallengeChapterView dailyChapterView = UIMgr.instance.Open<SelectChallengeChapterView>("ui/map/select_challenge_chapter_view");
                        dailyChapterView.SwitchMapType(EMapSubType.Activity);
                        dailyChapterView.OpenChapterWithFunc(functionType);
                    }
                    else
                    {
                        MapInfo dailyMapInfo = MapProxy.instance.GetMapInfo(value);
                        if (!MapUtil.IsMapUnclocked(dailyMapInfo))
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(0x81b3210));
                        }
                        else
                        {
                            BaseView.shouldShowFinger = true;
                            MapController.instance.NavigatorToSpecificMap(dailyMapInfo);
                        }
                    }
                    break;

                case FunctionType.GodChallenge:
                    if (value == 0)
                    {
                        SelectChallengeChapterView godChapterView = UIMgr.instance.Open<SelectChallengeChapterView>("ui/map/select_challenge_chapter_view");
                        godChapterView.SwitchMapType(EMapSubType.GodChallenge);
                    }
                    else
                    {
                        MapInfo godMapInfo = MapProxy.instance.GetMapInfo(value);
                        if (!MapUtil.IsMapUnclocked(godMapInfo))
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(0x81b3210));
                        }
                        else
                        {
                            BaseView.shouldShowFinger = true;
                            MapController.instance.NavigatorToSpecificMap(godMapInfo);
                        }
                    }
                    break;

                case FunctionType.HeroLineupAndSlot:
                case FunctionType.HeroLineupAndSlot1:
                case FunctionType.HeroLineupAndSlot2:
                case FunctionType.HeroLineupAndSlot3:
                case FunctionType.HeroLineupAndSlot4:
                case FunctionType.HeroLineupAndSlot5:
                case FunctionType.HeroLineupAndSlot6:
                    break;

                case FunctionType.Train:
                {
                    HeroView trainHeroView = UIMgr.instance.Open<HeroView>(HeroView.PrefabPath);
                    trainHeroView.DefaultSelectedIndex = 2;
                    break;
                }
                case FunctionType.Break:
                {
                    HeroView breakHeroView = UIMgr.instance.Open<HeroView>(HeroView.PrefabPath);
                    breakHeroView.DefaultSelectedIndex = 1;
                    break;
                }
                case FunctionType.EquipStrengthen:
                    UIUtil.OpenEquipNewSystemStrengView(new object[] { 0 });
                    break;

                case FunctionType.Friend:
                    UIMgr.instance.Open(Zenlavio.Friend.View.FriendView.m_strPrefabPath);
                    break;

                case FunctionType.Chatting:
                {
                    ChatView chatView = UIMgr.instance.Open<ChatView>(ChatView.PrefabPath);
                    chatView.SetWorldChat();
                    break;
                }
                case FunctionType.Arena:
                    ArenaController.instance.C2SGetArenaInfo();
                    break;

                case FunctionType.ArenaRanking:
                    ArenaController.instance.C2SGetArenaInfo();
                    break;

                case FunctionType.MG:
                    UIMgr.instance.Open(HeroView.PrefabPath);
                    break;

                case FunctionType.ArenaShop:
                    ShopController.OpenShopViewDirect(FunctionType.ArenaShop);
                    break;

                case FunctionType.GeneralShop:
                    ShopController.OpenShopView(FunctionType.GeneralShop);
                    break;

                case FunctionType.CrusadeShop:
                    ShopController.OpenShopViewDirect(FunctionType.CrusadeShop);
                    break;

                case FunctionType.RebelArmyShop:
                    ShopController.OpenShopViewDirect(FunctionType.RebelArmyShop);
                    break;

                case FunctionType.GuildShop:
                    // The guild shop needs a guild; without one an error tip is shown and no shop
                    // opens.
                    if (Zenlavio.Guild.Model.GuildProxy.instance.MyGuildInfo == null)
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(0x9b0b7a));
                    }
                    else
                    {
                        ShopController.OpenShopViewDirect(FunctionType.GuildShop);
                    }
                    break;

                case FunctionType.ServerTeamWarShop:
                    ShopController.OpenShopViewDirect(FunctionType.ServerTeamWarShop);
                    break;

                case FunctionType.CrossServerShop:
                    ShopController.OpenShopViewDirect(FunctionType.CrossServerShop);
                    break;

                case FunctionType.SpanServerShop:
                    ShopController.OpenShopViewDirect(FunctionType.SpanServerShop);
                    break;

                case FunctionType.SearchDragonShop:
                    ShopController.OpenShopViewDirect(FunctionType.SearchDragonShop);
                    break;

                case FunctionType.UnchartedShop:
                    ShopController.OpenShopViewDirect(FunctionType.UnchartedShop);
                    break;

                case FunctionType.Recycle:
                {
                    RecycleView recycleView = UIMgr.instance.Open<RecycleView>(RecycleView.PrefabPath);
                    recycleView.Open(ERecycleType.Null, null);
                    break;
                }
                case FunctionType.EquipRefine:
                    UIUtil.OpenEquipNewSystemStrengView(new object[] { 1 });
                    break;

                case FunctionType.Crusade:
                    UIMgr.instance.Open<CrusadeView>("ui/crusade/crusade_view");
                    break;

                case FunctionType.CrusadeRanking:
                    UIMgr.instance.Open<CrusadeView>("ui/crusade/crusade_view");
                    break;

                case FunctionType.RebelArmy:
                    WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Exploits);
                    WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Harm);
                    WorldBossController.instance.SendMsg_GetArmyBossList();
                    break;

                case FunctionType.RebelArmyRanking:
                    MDebug.Log("叛军排行榜");
                    break;

                case FunctionType.TalentStrengthen:
                {
                    HeroView talentHeroView = UIMgr.instance.Open<HeroView>(HeroView.PrefabPath);
                    talentHeroView.DefaultSelectedIndex = 3;
                    break;
                }
                case FunctionType.Support:
                case FunctionType.SupportSlot1:
                case FunctionType.SupportSlot2:
                case FunctionType.SupportSlot3:
                case FunctionType.SupportSlot4:
                case FunctionType.SupportSlot5:
                case FunctionType.SupportSlot6:
                {
                    ArrangeHeroMainView arrangeView = UIMgr.instance.Open<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
                    arrangeView.SetInfo(EChallengeType.maze, null);
                    break;
                }
                // Players without a guild get the guild list, and members get their guild's view.
                case FunctionType.Guild:
                    if (Zenlavio.Guild.Model.GuildProxy.instance.MyGuildInfo == null)
                    {
                        UIMgr.instance.Open<GuildListView>("ui/guild/guild_list_view");
                    }
                    else
                    {
                        UIMgr.instance.Open<GuildView>("ui/guild/guild_view");
                    }
                    MDebug.Log("军团");
                    break;

                case FunctionType.ArmyGrounpRanking:
                    MDebug.Log("军团排行榜");
                    break;

                case FunctionType.LodeLottery:
                    break;

                case FunctionType.Hero:
                    UIMgr.instance.Open(HeroView.PrefabPath);
                    break;

                case FunctionType.DailyTask:
                {
                    TaskView dailyTaskView = UIMgr.instance.Open<TaskView>(TaskView.PrefabPath);
                    dailyTaskView.defaultSelectedIndex = 1;
                    break;
                }
                case FunctionType.LotteryDiamond:
                    UIUtil.OpenLotteryView(new object[0]);
                    break;

                case FunctionType.LevelBoxCopper:
                    // The chapter work runs in the callback passed to the battle-type view. The
                    // chest index 0, 1 or 2 picks the copper, silver or gold box on the chapter
                    // info view after the newest stage opens.
                    UIUtil.OpenSelectBattleTypeView(delegate {
                        SelectChapterView view = UIMgr.instance.Open<SelectChapterView>("ui/map/select_chapter_view");
                        view.OpenAs(EMapSubType.Normal);
                        view.OpenNewestStage();
                        UIUtil.m_ChapterInfoView.ClickChest(UIUtil.m_ChapterInfoView.chests[0]);
                    }, new object[0]);
                    break;

                case FunctionType.LevelBoxSilver:
                    UIUtil.OpenSelectBattleTypeView(delegate {
                        SelectChapterView view = UIMgr.instance.Open<SelectChapterView>("ui/map/select_chapter_view");
                        view.OpenAs(EMapSubType.Normal);
                        view.OpenNewestStage();
                        UIUtil.m_ChapterInfoView.ClickChest(UIUtil.m_ChapterInfoView.chests[1]);
                    }, new object[0]);
                    break;

                case FunctionType.LevelBoxGold:
                    UIUtil.OpenSelectBattleTypeView(delegate {
                        SelectChapterView view = UIMgr.instance.Open<SelectChapterView>("ui/map/select_chapter_view");
                        view.OpenAs(EMapSubType.Normal);
                        view.OpenNewestStage();
                        UIUtil.m_ChapterInfoView.ClickChest(UIUtil.m_ChapterInfoView.chests[2]);
                    }, new object[0]);
                    break;

                case FunctionType.TreasureStrengthen:
                    UIUtil.OpenEquipNewSystemStrengView(new object[] { 2 });
                    break;

                case FunctionType.TreasureRefine:
                    UIUtil.OpenEquipNewSystemStrengView(new object[] { 3 });
                    break;

                case FunctionType.Stronger:
                    UIMgr.instance.Open<StrongerView>(StrongerView.PrefabPath);
                    break;

                case FunctionType.CharacterUpStar:
                {
                    HeroView upStarHeroView = UIMgr.instance.Open<HeroView>(HeroView.PrefabPath);
                    upStarHeroView.DefaultSelectedIndex = 5;
                    break;
                }
                case FunctionType.EquipResolve:
                {
                    RecycleView equipRecycleView = UIMgr.instance.Open<RecycleView>(RecycleView.PrefabPath);
                    equipRecycleView.Open(ERecycleType.EquipNew, null);
                    break;
                }
                case FunctionType.RecruitmentOrderResolve:
                {
                    RecycleView tokenRecycleView = UIMgr.instance.Open<RecycleView>(RecycleView.PrefabPath);
                    tokenRecycleView.Open(ERecycleType.HeroAndRecruitToken, null);
                    break;
                }
                case FunctionType.HeroReborn:
                {
                    RecycleView rebirthRecycleView = UIMgr.instance.Open<RecycleView>(RecycleView.PrefabPath);
                    rebirthRecycleView.Open(ERecycleType.HeroRebirth, null);
                    break;
                }
                case FunctionType.Treasure:
                {
                    TreasureMainUiView treasureView = UIMgr.instance.Open<TreasureMainUiView>("ui/treasure/treasure_view");
                    TreasureData lastTreasureData = Zenlavio.Treasure.Model.TreasureProxy.instance.GetLastTreasureData();
                    if (lastTreasureData != null)
                    {
                        treasureView.ClickTreasureBtnView(lastTreasureData);
                    }
                    break;
                }
                case FunctionType.Guild_Ritual:
                {
                    GuildView ritualGuildView = UIMgr.instance.Open<GuildView>("ui/guild/guild_view");
                    ritualGuildView.ClickGuildRitual();
                    break;
                }
                case FunctionType.Guild_Copy:
                {
                    GuildView stageGuildView = UIMgr.instance.Open<GuildView>("ui/guild/guild_view");
                    stageGuildView.OpenGuildStage();
                    break;
                }
                case FunctionType.Equip_New_God_Get:
                    UIMgr.instance.Open<LotteryView>("ui/lottery/lottery_view");
                    break;

                case FunctionType.Equip_Bag:
                    UIMgr.instance.Open<EquipBagView>(EquipBagView.m_strPrefabPath);
                    break;

                case FunctionType.GodWeapon:
                    UIMgr.instance.Open<GodWeaponListView>("ui/god_weapon/god_weapon_list_view");
                    break;

                case FunctionType.Official_Rank:
                    UIMgr.instance.Open<OfficialRankView>("ui/official_rank/official_rank_view");
                    break;

                case FunctionType.HeroAwake:
                    UIMgr.instance.Open<HeroAwakeView>(HeroAwakeView.PrefabPath);
                    break;

                // Opens the hero view on its first tab, then rechecks the wing function with tips.
                // A hero whose WingLv is 0 gets the activation view, and any other hero gets the
                // wings view. Both use the hero view's current hero.
                case FunctionType.HeroWing:
                {
                    HeroView wingHeroView = UIMgr.instance.Open<HeroView>(HeroView.PrefabPath);
                    wingHeroView.DefaultSelectedIndex = 0;
                    if (instance.FunctionIsOpen(FunctionType.HeroWing))
                    {
                        if (wingHeroView.CurrentHeroInfo.WingLv == 0)
                        {
                            UIMgr.instance.Open<WingsActivateView>(WingsActivateView.PrefabPath).CurrentHeroInfo = wingHeroView.CurrentHeroInfo;
                        }
                        else
                        {
                            UIMgr.instance.Open<HeroWingsView>(HeroWingsView.PrefabPath).CurrentHeroInfo = wingHeroView.CurrentHeroInfo;
                        }
                    }
                    break;
                }
                case FunctionType.Uncharted:
                    UIMgr.instance.Open<UnchartedMainView>("ui/uncharted/uncharted_main_view");
                    break;

                default:
                    MDebug.LogError("can not find function id:" + functionType + "  value:" + value);
                    break;
            }
        }

        /// <summary>
        /// Sets the feature switches from a server-supplied token string. Matching is
        /// case-insensitive substring search on the lowercased text. Example: "HideIOSPay" on
        /// iPhone turns pay off, but on Android leaves it on. Every switch is recomputed, so a
        /// token missing from a later call reverts its switch to the computed default.
        /// </summary>
        public void ParseOnlineArguments(string content)
        {
            content = content.ToLower();
            // Only an argument with exactly one '*' is split. The flags come from the first part
            // and the second part is checked against the APK signature. With any other number of
            // '*' the whole text is scanned for flags.
            if (content.Contains("*"))
            {
                string[] parts = content.Split(new char[] { '*' });
                if (parts.Length == 2)
                {
                    content = parts[0];
                    // Quits the application when a signature is configured and is not contained in
                    // the second part. An empty configured signature skips the check.
                    if (!string.IsNullOrEmpty(PlatformController.instance.apkSignature) && !parts[1].Contains(PlatformController.instance.apkSignature))
                    {
                        Application.Quit();
                    }
                }
            }
            // App Store pay is shown only when its token is present, so after parsing the default
            // of true no longer applies.
            this._showAppStorePay = content.Contains("showappstorepay");
            // The global token hides pay everywhere, and the platform tokens hide it only when
            // running on that platform. The VIP, WeChat, circle and Weibo switches below use the
            // same pattern.
            this._showPay = !(content.Contains("hidepay") || ((content.Contains("hideiospay") && (Application.platform == RuntimePlatform.IPhonePlayer)) || (content.Contains("hideandroidpay") && (Application.platform == RuntimePlatform.Android))));
            this._showVip = !(content.Contains("hidevip") || ((content.Contains("hideiosvip") && (Application.platform == RuntimePlatform.IPhonePlayer)) || (content.Contains("hideandroidvip") && (Application.platform == RuntimePlatform.Android))));
            this._showShareWeiXin = !(content.Contains("hidewx") || ((content.Contains("hideioswx") && (Application.platform == RuntimePlatform.IPhonePlayer)) || (content.Contains("hideandroidwx") && (Application.platform == RuntimePlatform.Android))));
            this._showShareWeiXinCircle = !(content.Contains("hidecircle") || ((content.Contains("hideioscircle") && (Application.platform == RuntimePlatform.IPhonePlayer)) || (content.Contains("hideandroidcircle") && (Application.platform == RuntimePlatform.Android))));
            this._showShareSinaWeiBo = !(content.Contains("hideweibo") || ((content.Contains("hideiosweibo") && (Application.platform == RuntimePlatform.IPhonePlayer)) || (content.Contains("hideandroidweibo") && (Application.platform == RuntimePlatform.Android))));
            // Inverted pattern: Facebook sharing is off unless a show token is present for all
            // platforms or the current one.
            this._showShareFaceBook = content.Contains("showfacebook") || ((content.Contains("showiosfacebook") && (Application.platform == RuntimePlatform.IPhonePlayer)) || (content.Contains("showandroidfacebook") && (Application.platform == RuntimePlatform.Android)));
        }

        public bool ShowAppStorePay
        {
            get
            {
                return this._showAppStorePay;
            }
        }

        /// <summary>
        /// Read by FunctionIsOpen. When false, VIP requirements are skipped there.
        /// </summary>
        public bool ShowVip()
        {
            return this._showVip;
        }

        public bool ShowPay()
        {
            return this._showPay;
        }

        public bool ShowShareWeiXin
        {
            get
            {
                return this._showShareWeiXin;
            }
        }

        public bool ShowShareWeiXinCircle
        {
            get
            {
                return this._showShareWeiXinCircle;
            }
        }

        public bool ShowShareSinaWeiBo
        {
            get
            {
                return this._showShareSinaWeiBo;
            }
        }

        public bool ShowShareFaceBook
        {
            get
            {
                return this._showShareFaceBook;
            }
        }

        public string ChatAddUrl
        {
            get
            {
                return this._chatAddUrl;
            }
            set
            {
                this._chatAddUrl = value;
            }
        }

        public delegate void RefreshPurchaseTimesHandler();

        /// <summary>
        /// Fired at the end of SetBaseRes with the value read before the write and the new value.
        /// </summary>
        public delegate void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue);

        public delegate void SetFormationListHandler(List<uint> formationList, ESortieHeroType type);

        public delegate void SetOnlineRewardHandler(OnlineRewardInfo info);

        public delegate void SetPlayerNameHendler(string oldName, string newName);

        public delegate void SetSupportFormationListHandler(List<uint> supportFormationList, ESortieHeroType type);

        public delegate void SetTaskScoreHandler();

        /// <summary>
        /// Fired only for task-score prizes, after the prize list and reward lists are updated.
        /// </summary>
        public delegate void SetTaskScoreRewardHandler(ePrizeGet type, PrizeInfo info);

        public delegate void UpdateGameVersionHandler();
    }
}
