/*
 * Client-side controller for the Uncharted chapter mode. It sends requests through ProtocolProxy
 * and receives the server's replies through Facade observers that are registered in Start and
 * removed in OnDestroy. It keeps the state of the chapter in progress (stage index, boxes opened,
 * buffs, remaining stars) in an UnchartedChapterInfo plus a few fields. Data covering every
 * chapter is kept in UnchartedProxy. Each reply handler updates the proxy and the local state
 * first, then fires the public delegates that views subscribe to. Stages advance in groups of
 * three, and after each group the player may open boxes and buy a buff before
 * TryProceedToNextStages shows the next group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameBase.Language;
using GameBase.Protocol;
using GameBase.ResMgr;
using Zenlavio.Uncharted.Model;
using Zenlavio.UI;
using Observers;
using Observers.Interfaces;
using Zenlavio.Util;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.GetAward.Controller;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.Uncharted.View;
using Zenlavio.Rank.Controller;
using Zenlavio.Refresh.Model;
using DelegatesDefine = Zenlavio.Game.DelegatesDefine;

namespace Zenlavio.Uncharted.Controller
{
    /// <summary>
    /// Must be a MonoBehaviour because Start, OnDestroy and the Invoke-by-name delays depend on it.
    /// Only one instance may exist, because Awake throws if the static instance is already set.
    /// </summary>
    public class UnchartedController : MonoBehaviour
    {
        /// <summary>
        /// Set by Awake. Other code reaches the controller through this field.
        /// </summary>
        public static UnchartedController instance;

        /// <summary>
        /// Each delegate below is null-checked before it is called, so views that assign none are
        /// simply skipped. This one fires after chapter info arrives from the server, and also
        /// whenever the current chapter is reset.
        /// </summary>
        public DelegatesDefine.VOID_VOID_delegate initedChapterInfoDelegate;
        /// <summary>
        /// Receives the id of the chapter entered, both on a server confirmation and when the
        /// player re-enters the chapter already held locally.
        /// </summary>
        public DelegatesDefine.VOID_INT_delegate enterChapterDelegate;
        public DelegatesDefine.VOID_VOID_delegate leaveChapterDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshBoxTimesDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshStagesDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshStarCountDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshOnSaleDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshSweepResultDelegate;
        public DelegatesDefine.VOID_VOID_delegate sweepResultEndDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshSweepBoxAndBuffDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshCoinDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshRemainTimesDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshCurrentChapterStarDelegate;

        /// <summary>
        /// Holds the list from the latest sweep reply; it stays null until the first sweep.
        /// TrySweep clears the old contents before each new request.
        /// </summary>
        List<SweepSecretHoleInfo> _sweepResult;
        public List<SweepSecretHoleInfo> SweepResult { get { return _sweepResult; } }

        /// <summary>
        /// Collects the parsed rewards from every box opened during one stage group.
        /// TryProceedToNextStages clears it once the flow moves on without opening another view.
        /// </summary>
        List<GameResData> _openBoxRewards = new List<GameResData>();
        public List<GameResData> OpenBoxRewards { get { return _openBoxRewards; } }

        /// <summary>
        /// Totals of the bought buffs for the current chapter. RefreshCurrentBuffs rebuilds them
        /// through ReadUnchartedBuffs, and a chapter reset replaces both with empty PropertyData.
        /// </summary>
        PropertyData pdBaseValue = new PropertyData();
        PropertyData pdBasePercent = new PropertyData();

        /// <summary>
        /// Properties of the buff whose purchase is pending. TryBuyBuff sets them before sending
        /// its request. A failed purchase, TryEndBattle and TrySweep set them back to null.
        /// </summary>
        PropertyData _chooseBuffPropBaseValue;
        PropertyData _chooseBuffPropBasePercent;
        public PropertyData ChooseBuffPropBaseValue { get { return _chooseBuffPropBaseValue; } }
        public PropertyData ChooseBuffPropBasePercent { get { return _chooseBuffPropBasePercent; } }

        /// <summary>
        /// Set from the add_times flag in a battle result. ShowGotFreeTimesHint reads it once and
        /// then resets it.
        /// </summary>
        bool _showGotFreeTimesHint = false;

        #region 服务器数据
        /// <summary>
        /// Null means no chapter has been entered. Most getters then return 0, false, null or an
        /// empty string rather than reading it.
        /// </summary>
        UnchartedChapterInfo _currentChapterInfo;
        /// <summary>
        /// First stage index of the group currently on display. GetCurrentStageIdAt compares
        /// against it to detect that the group has moved.
        /// </summary>
        int _currentDisplayStageFrom;
        /// <summary>
        /// Star tally shown for the run. It is set from floor_stars on retrieval and increased by
        /// floor_star after each battle. It is set to the chapter total when a finished chapter is
        /// left, and zeroed after on-sale goods are bought.
        /// </summary>
        int _currentStageStars;
        /// <summary>
        /// Ids of the buffs offered at the current group boundary. Null or empty means no buff can
        /// be bought.
        /// </summary>
        List<uint> _buyableBuffs;

        public int CurrentStageStars { get { return _currentStageStars; } }
        public List<uint> BuyableBuffs { get { return _buyableBuffs; } }
        public PropertyData CurrentBaseProp { get { return pdBaseValue; } }
        public PropertyData CurrentPercentProp { get { return pdBasePercent; } }

        private void Awake()
        {
            if (instance != null) { throw new Exception("ServerTeamWarController must be singleton"); }

            instance = this;
        }

        void Start()
        {
            RegisterProtocol();
        }

        void OnDestroy()
        {
            UnregisterProtocol();
        }

        /// <summary>
        /// Each server reply code is bound to one handler. UnregisterProtocol must remove exactly
        /// the same pairs, so the two lists have to change together.
        /// </summary>
        void RegisterProtocol()
        {
            Facade.Instance.RegisterObserver(210511.ToString(), LOBBY2CLIENT_GETSECRETHOLEINFO_RET_Handler);
            Facade.Instance.RegisterObserver(210521.ToString(), LOBBY2CLIENT_CHOOSESECRETHOLE_RET_Handler);
            Facade.Instance.RegisterObserver(210513.ToString(), LOBBY2CLIENT_ATTACKSECRETHOLE_RET_Handler);
            Facade.Instance.RegisterObserver(210515.ToString(), LOBBY2CLIENT_ATTACKSECRETHOLERESULT_RET_Handler);
            Facade.Instance.RegisterObserver(210517.ToString(), LOBBY2CLIENT_OPENSECRETHOLEBOX_RET_Handler);
            Facade.Instance.RegisterObserver(210519.ToString(), LOBBY2CLIENT_BUYSECRETHOLEBUFF_RET_Handler);
            Facade.Instance.RegisterObserver(210523.ToString(), LOBBY2CLIENT_SWEEPSECRETHOLE_RET_Handler);
            Facade.Instance.RegisterObserver(210525.ToString(), LOBBY2CLIENT_BUYSECRETHOLEGOODS_RET_Handler);
        }

        void UnregisterProtocol()
        {
            // Facade.Instance is checked first so that teardown does not dereference a missing
            // facade.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(210511.ToString(), LOBBY2CLIENT_GETSECRETHOLEINFO_RET_Handler);
                Facade.Instance.RemoveObserver(210521.ToString(), LOBBY2CLIENT_CHOOSESECRETHOLE_RET_Handler);
                Facade.Instance.RemoveObserver(210513.ToString(), LOBBY2CLIENT_ATTACKSECRETHOLE_RET_Handler);
                Facade.Instance.RemoveObserver(210515.ToString(), LOBBY2CLIENT_ATTACKSECRETHOLERESULT_RET_Handler);
                Facade.Instance.RemoveObserver(210517.ToString(), LOBBY2CLIENT_OPENSECRETHOLEBOX_RET_Handler);
                Facade.Instance.RemoveObserver(210519.ToString(), LOBBY2CLIENT_BUYSECRETHOLEBUFF_RET_Handler);
                Facade.Instance.RemoveObserver(210523.ToString(), LOBBY2CLIENT_SWEEPSECRETHOLE_RET_Handler);
                Facade.Instance.RemoveObserver(210525.ToString(), LOBBY2CLIENT_BUYSECRETHOLEGOODS_RET_Handler);
            }
        }

        /// <summary>
        /// A chapterId of 0 means leave the chapter, and a nonzero id different from the current
        /// one means switch chapters. In both cases the old info is handed back to UnchartedProxy
        /// and all local state is cleared. Example: with chapter 5 current, passing 5 changes
        /// nothing and the robot list is ignored. Passing 7 resets chapter 5, then creates fresh
        /// info for chapter 7. Passing 0 only resets.
        /// </summary>
        void RefreshCurrentChapterInfo(uint chapterId, List<RobotEffect> list)
        {
            if (_currentChapterInfo != null &&
               ((chapterId == 0) || (chapterId > 0 && GetCurrentChapterId() != chapterId)))
            {
                UnchartedProxy.instance.RestoreChapterInfo(_currentChapterInfo);
                pdBaseValue = new PropertyData();
                pdBasePercent = new PropertyData();
                _currentChapterInfo = null;
                _currentDisplayStageFrom = 0;
                // Forces views to redraw the stage group even when the new start index happens to
                // equal the old one.
                _hasChangedStageIndex = true;
                _currentStageStars = 0;
                if (_buyableBuffs != null) { _buyableBuffs.Clear(); }

                if (initedChapterInfoDelegate != null)
                {
                    initedChapterInfoDelegate();
                }
            }

            // New info starts at stage 0 and box count 0. Callers such as the info handler apply
            // the real stage, boxes and stars right after this.
            if (chapterId > 0 && _currentChapterInfo == null)
            {
                _currentChapterInfo = new UnchartedChapterInfo(chapterId, 0);
                _currentChapterInfo.SetRobotPowers(list);
            }
        }

        /// <summary>
        /// Ignored while no chapter is current, so RefreshCurrentChapterInfo has to run before this
        /// for the data to stick.
        /// </summary>
        void RefreshCurrentStage(uint stageIndex)
        {
            if (_currentChapterInfo == null) { return; }
            _currentChapterInfo.RefreshCurrentStage(stageIndex);
        }

        void RefreshCurrentBoxes(uint boxTimes)
        {
            if (_currentChapterInfo == null) { return; }
            _currentChapterInfo.RefreshCurrentBoxes(boxTimes);
        }

        /// <summary>
        /// With no chapter the buff totals are emptied. Otherwise ReadUnchartedBuffs fills both
        /// totals from the buff id list through ref parameters.
        /// </summary>
        void RefreshCurrentBuffs(List<uint> list)
        {
            if (_currentChapterInfo == null)
            {
                pdBaseValue = new PropertyData();
                pdBasePercent = new PropertyData();
                return;
            }
            UnchartedProxy.instance.ReadUnchartedBuffs(list, ref pdBaseValue, ref pdBasePercent);
        }

        void RefreshCurrentRemainStars(uint stars)
        {
            if (_currentChapterInfo == null) { return; }
            _currentChapterInfo.RefreshRemainStars(stars);
        }

        /// <summary>
        /// Keeps the list reference as given. Passing null marks that no buff is on offer, which
        /// makes CanBuyBuff false.
        /// </summary>
        void RefreshBuyAbleBuffs(List<uint> list)
        {
            _buyableBuffs = list;
        }

        /// <summary>
        /// Stars for the current chapter go into its local info. Stars for any other chapter go to
        /// the proxy's stored data, so a reply for a chapter already left still lands somewhere.
        /// </summary>
        void RefreshStageStar(uint chapterId, uint stageIndex, uint star)
        {
            if (_currentChapterInfo != null && _currentChapterInfo.Data.id == chapterId)
            {
                _currentChapterInfo.RefreshStageStar((int)stageIndex, (byte)star);
            }
            else
            {
                UnchartedProxy.instance.RefreshStageStar(chapterId, stageIndex, star);
            }
        }

        /// <summary>
        /// Raised when the first displayed stage changes or the chapter resets, and lowered by
        /// NotifyStageChanged. Views can read it to decide whether to rebuild the stage list.
        /// </summary>
        private bool _hasChangedStageIndex;

        public bool HasChangedStageIndex { get { return _hasChangedStageIndex; } }

        /// <summary>
        /// Maps a display slot, 0 to 2, to a stage index. While a box or buff is pending at a group
        /// boundary, the group just cleared stays on screen. Example: at CurrentStageIndex 6 with a
        /// box pending, slots give 3, 4, 5. With nothing pending, remain is 0 and slots give 6, 7,
        /// 8. At index 7, remain is 1, so slots give 6, 7, 8.
        /// </summary>
        public int GetCurrentStageIdAt(int displayIndex)
        {
            if (_currentChapterInfo == null) { return 0; }
            int remain = _currentChapterInfo.CurrentStageIndex % 3;
            int stageIndex;
            if (CanOpenBox() || CanBuyBuff())
            {
                stageIndex = _currentChapterInfo.CurrentStageIndex - 3 + displayIndex;
            }
            else
            {
                stageIndex = _currentChapterInfo.CurrentStageIndex - remain + displayIndex;
            }

            // Only slot 0 updates the tracked start, so a view must ask for slot 0 before a group
            // change can be noticed.
            if (displayIndex == 0 && _currentDisplayStageFrom != stageIndex)
            {
                _hasChangedStageIndex = true;
                _currentDisplayStageFrom = stageIndex;
            }

            return stageIndex;
        }

        /// <summary>
        /// Acknowledges a stage change after a view has redrawn. It only clears the flag.
        /// </summary>
        public void NotifyStageChanged()
        {
            if (_hasChangedStageIndex)
            {
                _hasChangedStageIndex = false;
            }
        }

        /// <summary>
        /// Returns null when no list exists or the index is at or past its end.
        /// </summary>
        public UnchartedBuffData GetBuffDataAt(int index)
        {
            if (_buyableBuffs == null || _buyableBuffs.Count <= index) { return null; }
            return UnchartedBuffData.GetDataById((int)_buyableBuffs[index]);
        }

        public int GetRobotId(int stageIndex, int diffIndex = 0)
        {
            if (_currentChapterInfo == null) { return 0; }
            return (int)_currentChapterInfo.GetRobotId(stageIndex, diffIndex);
        }

        /// <summary>
        /// Formats the robot power for the given difficulty with ParseResCount and inserts it into
        /// a localized text. Returns empty when no chapter is current.
        /// </summary>
        public string GetCurrentPowerByDiff(int diffIndex)
        {
            if (_currentChapterInfo == null) { return String.Empty; }
            return Language.GetLanguageById(15002112, UIUtil.ParseResCount((long)_currentChapterInfo.GetCurrentRobotPowerByDiff(diffIndex)));
        }

        public int GetCurrentRemainStars()
        {
            if (_currentChapterInfo == null) { return 0; }
            return _currentChapterInfo.RemainStarCount;
        }

        public int GetCurrentChapterId()
        {
            if (_currentChapterInfo == null) { return 0; }

            return _currentChapterInfo.Data.id;
        }

        /// <summary>
        /// Only the stage at the current index can be challenged. Lower indexes are already
        /// cleared, and higher ones are not reached yet.
        /// </summary>
        public bool CanOpenStageAt(int stageIndex)
        {
            if (_currentChapterInfo == null) { return false; }
            if (stageIndex == _currentChapterInfo.CurrentStageIndex)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A box can be opened only at a group boundary: the stage index is a nonzero multiple of 3
        /// and fewer boxes than the configured maximum are open. Example: index 3, 0 opened,
        /// maximum 2 gives true; index 4 gives false.
        /// </summary>
        bool CanOpenBox()
        {
            if (_currentChapterInfo == null) { return false; }
            int remain = _currentChapterInfo.CurrentStageIndex % 3;
            return remain == 0 && _currentChapterInfo.CurrentStageIndex > 0 &&
                   _currentChapterInfo.CurrentOpenedBoxTimes < GameData.GetGameData().unchartedOpenBoxMaxTimes;
        }

        /// <summary>
        /// Same boundary rule as CanOpenBox, but it also needs a non-empty buyable list.
        /// </summary>
        bool CanBuyBuff()
        {
            if (_currentChapterInfo == null) { return false; }
            int remain = _currentChapterInfo.CurrentStageIndex % 3;
            return remain == 0 && _currentChapterInfo.CurrentStageIndex > 0 &&
                   _buyableBuffs != null && _buyableBuffs.Count > 0;
        }

        public bool IsStageAlreadyCleared(int stageIndex)
        {
            if (_currentChapterInfo == null) { return false; }
            if (stageIndex < _currentChapterInfo.CurrentStageIndex) { return true; }
            return false;
        }

        /// <summary>
        /// The chapter counts as finished once every stage is cleared and the box maximum is
        /// reached. The &amp;&amp; short-circuits, so the box count is read only after
        /// IsCurrentStageAllCleared has confirmed a current chapter.
        /// </summary>
        internal bool IsCurrentChapterFinished()
        {
            return this.IsCurrentStageAllCleared() &&
                   (_currentChapterInfo.CurrentOpenedBoxTimes >= GameData.GetGameData().unchartedOpenBoxMaxTimes);
        }

        /// <summary>
        /// CurrentStageIndex counts cleared stages from 0, so reaching stageCount means the last
        /// stage is done.
        /// </summary>
        internal bool IsCurrentStageAllCleared()
        {
            return _currentChapterInfo != null &&
                   (_currentChapterInfo.CurrentStageIndex >= _currentChapterInfo.Data.stageCount);
        }

        /// <summary>
        /// Difficulty indexes 0 to 2 map to the three reward arrays in the chapter data. Any other
        /// index yields null.
        /// </summary>
        public GameResData[] GetCurrentRewardsByDiff(int diffIndex)
        {
            if (_currentChapterInfo == null) { return null; }
            switch (diffIndex)
            {
                case 0:
                    return _currentChapterInfo.Data.rewardItemsDiff1;
                case 1:
                    return _currentChapterInfo.Data.rewardItemsDiff2;
                case 2:
                    return _currentChapterInfo.Data.rewardItemsDiff3;
                default:
                    return null;
            }
        }

        public uint GetCurrentChapterNameId()
        {
            if(_currentChapterInfo == null)
            {
                return 0;
            }
            return _currentChapterInfo.Data.nameId;
        }

        /// <summary>
        /// Each stage can give at most 3 stars. Example: 12 stages give 36.
        /// </summary>
        public int GetCurrentChapterMaxStarCount()
        {
            if(_currentChapterInfo == null)
            {
                return 0;
            }
            return _currentChapterInfo.Data.stageCount * 3;
        }

        /// <summary>
        /// Expects a current chapter, since the opened count is read without a check. The first
        /// unchartedFreeOpenBoxTimes openings cost 0. Later costs come from the refresh data array,
        /// offset by the free count. Example: with 1 free opening and 3 already opened, arrIndex is
        /// 2.
        /// </summary>
        public void ReadOpenBoxTimes(out uint alreadyOpenTimes, out uint openCostForNextTime)
        {
            alreadyOpenTimes = (uint)_currentChapterInfo.CurrentOpenedBoxTimes;
            if (alreadyOpenTimes < GameData.GetGameData().unchartedFreeOpenBoxTimes)
            {
                openCostForNextTime = 0;
            }
            else
            {
                RefreshData refreshData = RefreshData.GetRefreshData((uint)ERefershType.UnchartedOpenBoxTimes);
                uint arrIndex = alreadyOpenTimes;
                if (arrIndex >= GameData.GetGameData().unchartedFreeOpenBoxTimes) { arrIndex -= GameData.GetGameData().unchartedFreeOpenBoxTimes; }
                openCostForNextTime = refreshData.GetrefreshValueArrByIndex(arrIndex);
            }
        }

        #endregion

        #region 进入秘境
        /// <summary>
        /// Requests all chapter data. The reply goes to LOBBY2CLIENT_GETSECRETHOLEINFO_RET_Handler.
        /// </summary>
        internal void TryRetrieveChapterInfos()
        {
            //请求秘境地图信息
            CLIENT2LOBBY_GetSecretHoleInfo_Req req = new CLIENT2LOBBY_GetSecretHoleInfo_Req();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// Applies a full snapshot. Proxy-wide data comes first, then the current chapter from
        /// currid, where 0 resets local state. Then come stage, boxes, buffs, remaining stars and
        /// the buyable list. RefreshCurrentChapterInfo must run before the other refreshers because
        /// they discard data while no chapter is current.
        /// </summary>
        private bool LOBBY2CLIENT_GETSECRETHOLEINFO_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_GetSecretHoleInfo_Ret ret = note.Body as LOBBY2CLIENT_GetSecretHoleInfo_Ret;

            UnchartedProxy.instance.RefreshAllChapters(ret.hole);
            UnchartedProxy.instance.RefreshStarCount(ret.totalstar);
            UnchartedProxy.instance.RefreshOnSaleGoods(ret.goods);

            RefreshCurrentChapterInfo(ret.currid, ret.robot);
            RefreshCurrentStage(ret.floor);
            RefreshCurrentBoxes(ret.boxtimes);
            RefreshCurrentBuffs(ret.buff);
            RefreshCurrentRemainStars(ret.stars);
            RefreshBuyAbleBuffs(ret.buff_buy);
            _currentStageStars = (int)ret.floor_stars;

            //收到数据后先监测秘境界面
            if (initedChapterInfoDelegate != null)
            {
                initedChapterInfoDelegate();
            }
            if (refreshStarCountDelegate != null)
            {
                refreshStarCountDelegate();
            }
            if (refreshOnSaleDelegate != null)
            {
                refreshOnSaleDelegate();
            }

            return true;
        }

        /// <summary>
        /// Three paths. Re-entering the held chapter only fires the delegate and may show the box
        /// view silently. Picking another chapter while one is held needs remaining entry times and
        /// a confirmation. With no chapter held, UnchartedProxy.CanEnterChapter must approve first.
        /// In both request paths nothing changes locally until the server reply arrives.
        /// </summary>
        internal void TryEnterChapter(int chapterId)
        {
            if (_currentChapterInfo != null)
            {
                if (GetCurrentChapterId() == chapterId)
                {
                    //沿用之前的章节
                    if (enterChapterDelegate != null)
                    {
                        enterChapterDelegate(chapterId);
                    }
                    // needAlert is false here, so re-entering shows the box view only when a box
                    // is pending and gives no message otherwise.
                    this.TryOpenBoxView(false);
                    return;
                }

                uint remainTimes, totalTimes, refreshCost;
                UnchartedProxy.instance.ReadOpenChapterTimes(out remainTimes, out totalTimes, out refreshCost);
                // With no entry times left, a resource-lack tip is shown and no request is sent.
                if (remainTimes == 0)
                {
                    ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 110, ResTipsType.Lack);
                    return;
                }

                string msg;
                // A zero refresh cost chooses a text without the cost argument. This path uses a
                // different text pair from the no-chapter path below.
                if (refreshCost == 0)
                {
                    msg = Language.GetLanguageById(15000915, remainTimes, totalTimes);
                }
                else
                {
                    msg = Language.GetLanguageById(15000914, refreshCost, remainTimes, totalTimes);
                }
                // The request is built only inside the confirm callback, so closing the alert
                // sends nothing.
                Alert.ConfirmWithClose(string.Empty, msg,
                    delegate
                {
                    CLIENT2LOBBY_ChooseSecretHole_Req req2 = new CLIENT2LOBBY_ChooseSecretHole_Req();
                    req2.enterorquit = 1;
                    req2.id = (uint)chapterId;
                    ProtocolProxy.Instance.SendProtocol(req2);
                });
                return;
            }

            if (UnchartedProxy.instance.CanEnterChapter(chapterId))
            {
                uint remainTimes, totalTimes, refreshCost;
                UnchartedProxy.instance.ReadOpenChapterTimes(out remainTimes, out totalTimes, out refreshCost);
                if (remainTimes == 0)
                {
                    ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 110, ResTipsType.Lack);
                    return;
                }
                string msg;
                if (refreshCost == 0)
                {
                    msg = Language.GetLanguageById(15000913, remainTimes, totalTimes);
                }
                else
                {
                    msg = Language.GetLanguageById(15000904, refreshCost, remainTimes, totalTimes);
                }
                Alert.ConfirmWithClose(string.Empty, msg, delegate
                {
                    CLIENT2LOBBY_ChooseSecretHole_Req req = new CLIENT2LOBBY_ChooseSecretHole_Req();
                    req.enterorquit = 1;
                    req.id = (uint)chapterId;
                    ProtocolProxy.Instance.SendProtocol(req);
                });
            }
        }

        /// <summary>
        /// Leaving uses enterorquit 2. A finished chapter is left without confirmation, and the
        /// tally is set to the chapter's total stars. An unfinished one asks first.
        /// </summary>
        public void TryAbandonCurrentChapter()
        {
            if (_currentChapterInfo == null) { return; }
            Action stopChapter = delegate
            {
                CLIENT2LOBBY_ChooseSecretHole_Req req = new CLIENT2LOBBY_ChooseSecretHole_Req();
                req.enterorquit = 2;
                req.id = (uint)GetCurrentChapterId();
                ProtocolProxy.Instance.SendProtocol(req);
            };
            if (IsCurrentChapterFinished())
            {
                _currentStageStars = _currentChapterInfo.TotalStarCount;
                stopChapter();
            }
            else
            {
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(15000912), stopChapter);
            }
        }

        /// <summary>
        /// Handles both entering (enterorquit 1) and leaving. On entry it rebuilds the current
        /// chapter from currid and clears any on-sale goods. On leaving it offers pending on-sale
        /// goods and resets local state. If the proxy has no data for max_id, it also re-requests
        /// all chapter info.
        /// </summary>
        private bool LOBBY2CLIENT_CHOOSESECRETHOLE_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_ChooseSecretHole_Ret ret = note.Body as LOBBY2CLIENT_ChooseSecretHole_Ret;
            switch ((emLobby2ClientErr)ret.ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        if (ret.enterorquit == 1)
                        {//进入秘境
                            // When a different chapter was held, this first resets it and then
                            // creates the info for currid.
                            RefreshCurrentChapterInfo(ret.currid, ret.robot);
                            UnchartedProxy.instance.RefreshOnSaleGoods(null);

                            if (enterChapterDelegate != null)
                            {
                                enterChapterDelegate((int)ret.currid);
                            }
                            if (refreshOnSaleDelegate != null)
                            {
                                refreshOnSaleDelegate();
                            }
                            if (refreshRemainTimesDelegate != null)
                            {
                                refreshRemainTimesDelegate();
                            }
                        }
                        else
                        {//退出秘境
                            // The purchase view is opened before local state is reset, while the
                            // proxy still holds the goods offered.
                            if (UnchartedProxy.instance.OnSaleGoodsInfo != null)
                            {
                                UIMgr.instance.Open<UnchartedPurchaseOnSaleGoodsView>("ui/uncharted/uncharted_purchase_onsale_goods_view");
                            }

                            RefreshCurrentChapterInfo(0, null);

                            if (leaveChapterDelegate != null)
                            {
                                leaveChapterDelegate();
                            }
                            if (UnchartedProxy.instance.GetChapterInfoById((int)ret.max_id) == null)
                            {
                                TryRetrieveChapterInfos();
                            }
                        }
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    break;
            }
            return true;
        }

        #endregion

        #region 挑战
        /// <summary>
        /// Server fields are 1-based while the client indexes are 0-based. Example: difficulty
        /// index 2 sends choose 3, and stage index 4 sends floor 5. Needs a current chapter for the
        /// floor value.
        /// </summary>
        internal void TryStartBattle(int diffIndex)
        {
            CLIENT2LOBBY_AttackSecretHole_Req req = new CLIENT2LOBBY_AttackSecretHole_Req();
            req.choose = (uint)(diffIndex + 1);
            req.id = (uint)GetCurrentChapterId();
            req.floor = (uint)(_currentChapterInfo.CurrentStageIndex + 1);
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// On success it builds a BattleStartInfo and hands it to GameController. The map comes
        /// from the chapter's battleMapId, and the battle map asset is loaded by that map's mapID.
        /// Both sides' players are then parsed from ret.self and ret.enemy.
        /// </summary>
        private bool LOBBY2CLIENT_ATTACKSECRETHOLE_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_AttackSecretHole_Ret ret = note.Body as LOBBY2CLIENT_AttackSecretHole_Ret;
            switch ((emLobby2ClientErr)ret.ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        //组织数据开始战斗
                        BattleStartInfo battleStartInfo = new BattleStartInfo();
                        // A fresh random seed is drawn for every battle.
                        battleStartInfo.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                        battleStartInfo.mapData = MapData.GetMapData(_currentChapterInfo.Data.battleMapId);
                        battleStartInfo.mySoldierInfoList = new List<BattleSoldierInfo>();
                        battleStartInfo.rewardHeroExp = 0;
                        battleStartInfo.rewardGameResDataList = null;
                        battleStartInfo.eMapSubType = EMapSubType.Uncharted;
                        battleStartInfo.enemyFightingCapacity = battleStartInfo.mapData.recommendFightCapacity;

                        battleStartInfo.battleMapData = ResMgr.instance.Load<BattleMapData>(
                            "config/battle_map_data/" + battleStartInfo.mapData.mapID);

                        BattleUtil.ParseClientBattlePlayer(
                            ret.self, ret.enemy, ref battleStartInfo,
                            battleStartInfo.eMapSubType, null);

                        GameController.instance.BattleStartInfo = battleStartInfo;
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    break;
            }
            return true;
        }

        /// <summary>
        /// Clears the pending buff preview values, then reports the outcome. The reply updates
        /// stars and stage.
        /// </summary>
        internal void TryEndBattle(bool isWin)
        {
            _chooseBuffPropBaseValue = null;
            _chooseBuffPropBasePercent = null;
            CLIENT2LOBBY_AttackSecretHoleResult_Req req = new CLIENT2LOBBY_AttackSecretHoleResult_Req();
            req.iswin = isWin;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// On success it gives the battle its rewards, then refreshes stars, goods, stage and buffs
        /// from the reply. Box times are set to 0 so that the next group boundary starts with no
        /// boxes opened.
        /// </summary>
        private bool LOBBY2CLIENT_ATTACKSECRETHOLERESULT_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_AttackSecretHoleResult_Ret ret = note.Body as LOBBY2CLIENT_AttackSecretHoleResult_Ret;
            switch ((emLobby2ClientErr)ret.ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        if (BattleProxy.instance != null)
                        {
                            string suffix = null;
                            // The reward text suffix depends on source_crit. Above 150 it uses one
                            // text, above 100 another, and otherwise none. Example: 120 picks the
                            // second.
                            if (ret.source_crit > 150)
                            {
                                suffix = Language.GetLanguageById(15000003);
                            }
                            else if (ret.source_crit > 100)
                            {
                                suffix = Language.GetLanguageById(15000002);
                            }

                            BattleProxy.instance.SetRewardGameResDataList(GameResUtil.ParseGameResDataList(ret.sources, suffix), (byte)ret.floor_star);
                        }

                        _showGotFreeTimesHint = ret.add_times;

                        UnchartedProxy.instance.RefreshStarCount(ret.totalstar);
                        UnchartedProxy.instance.RefreshOnSaleGoods(ret.goods);

                        // The star for ret.floor is recorded before the current stage is moved to
                        // ret.floor.
                        RefreshStageStar(ret.id, ret.floor, ret.floor_star);
                        RefreshCurrentRemainStars(ret.stars);
                        RefreshCurrentStage(ret.floor);
                        RefreshCurrentBoxes(0);
                        RefreshBuyAbleBuffs(ret.buff);
                        // Adds this battle's stars to the run tally instead of replacing it.
                        _currentStageStars += (int)ret.floor_star;

                        if (refreshCoinDelegate != null)
                        {
                            refreshCoinDelegate();
                        }
                        if (refreshCurrentChapterStarDelegate != null)
                        {
                            refreshCurrentChapterStarDelegate();
                        }
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    break;
            }
            return true;
        }
        #endregion

        #region 开宝箱
        internal void TryOpenChest()
        {
            CLIENT2LOBBY_OpenSecretHoleBox_Req req = new CLIENT2LOBBY_OpenSecretHoleBox_Req();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// On success the rewards are shown and added to _openBoxRewards, and the box count is
        /// updated. At the maximum, the box view closes and TryProceedToNextStages runs 0.5 s later
        /// through Invoke by name. Renaming that method would silently break this call. Below the
        /// maximum, views only refresh their box times.
        /// </summary>
        private bool LOBBY2CLIENT_OPENSECRETHOLEBOX_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_OpenSecretHoleBox_Ret ret = note.Body as LOBBY2CLIENT_OpenSecretHoleBox_Ret;
            switch ((emLobby2ClientErr)ret.ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        GetAwardController.instance.SetAwardList(ret.sources);
                        _openBoxRewards.AddRange(GameResUtil.ParseGameResDataList(ret.sources, null));
                        RefreshCurrentBoxes(ret.boxtimes);

                        if (_currentChapterInfo.CurrentOpenedBoxTimes >= GameData.GetGameData().unchartedOpenBoxMaxTimes)
                        {
                            UIMgr.instance.Close("ui/uncharted/uncharted_open_box_view");
                            Invoke("TryProceedToNextStages", 0.5f);
                        }
                        else if (refreshBoxTimesDelegate != null)
                        {
                            refreshBoxTimesDelegate();
                        }
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    break;
            }
            return true;
        }
        #endregion

        #region 购买buff
        /// <summary>
        /// The index points into the buyable list. Too few remaining stars shows an alert and sends
        /// nothing. Otherwise the buff's properties are stored as the pending preview before the
        /// request goes out.
        /// </summary>
        internal void TryBuyBuff(int buffIndex)
        {
            UnchartedBuffData _chosenBuffData = GetBuffDataAt(buffIndex);
            if (_chosenBuffData == null) { return; }
            if (_chosenBuffData.requireStarCount > _currentChapterInfo.RemainStarCount)
            {
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(358));
                return;
            }
            UnchartedBuffData data = UnchartedBuffData.GetDataById(_chosenBuffData.id);
            _chooseBuffPropBaseValue = data.pdBaseValue;
            _chooseBuffPropBasePercent = data.pdBasePercent;

            CLIENT2LOBBY_BuySecretHoleBuff_Req req = new CLIENT2LOBBY_BuySecretHoleBuff_Req();
            req.buffid = (uint)_chosenBuffData.id;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// On success buffs and stars are refreshed and the buyable list is set to null. CanBuyBuff
        /// is then false, so TryActionWhenQuitBuyBuffView runs its action at once: it closes the
        /// view and proceeds without a prompt. On failure the pending preview is dropped.
        /// </summary>
        private bool LOBBY2CLIENT_BUYSECRETHOLEBUFF_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_BuySecretHoleBuff_Ret ret = note.Body as LOBBY2CLIENT_BuySecretHoleBuff_Ret;
            switch ((emLobby2ClientErr)ret.ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        RefreshCurrentBuffs(ret.buff);
                        RefreshCurrentRemainStars(ret.stars);
                        RefreshBuyAbleBuffs(null);

                        TryActionWhenQuitBuyBuffView();
                    }
                    break;
                default:
                    _chooseBuffPropBaseValue = null;
                    _chooseBuffPropBasePercent = null;
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    break;
            }
            return true;
        }
        #endregion

        #region  扫荡
        /// <summary>
        /// Clears the previous sweep list and the pending buff preview before asking the server to
        /// sweep.
        /// </summary>
        internal void TrySweep()
        {
            if(_sweepResult != null)
            {
                _sweepResult.Clear();
            }
            _chooseBuffPropBaseValue = null;
            _chooseBuffPropBasePercent = null;
            CLIENT2LOBBY_SweepSecretHole_Req req = new CLIENT2LOBBY_SweepSecretHole_Req();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// The server clears stages automatically and returns one entry per stage swept. Each entry
        /// gets 3 stars. A non-empty result resets box times for the new boundary. It then opens or
        /// refreshes the result view, refreshes the stage list when fewer than three stages were
        /// swept, and refreshes coins. An empty result ends an open result view or shows an alert.
        /// </summary>
        private bool LOBBY2CLIENT_SWEEPSECRETHOLE_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_SweepSecretHole_Ret ret = note.Body as LOBBY2CLIENT_SweepSecretHole_Ret;
            switch ((emLobby2ClientErr)ret.ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        UnchartedProxy.instance.RefreshOnSaleGoods(ret.goods);

                        if(ret.item.Count > 0)
                        {
                            RefreshCurrentBoxes(0);
                        }
                        RefreshCurrentRemainStars(ret.stars);
                        RefreshCurrentStage(ret.floor);
                        RefreshBuyAbleBuffs(ret.buff);

                        // The reply's list replaces the stored one, so SweepResult now points at
                        // the server's list.
                        _sweepResult = ret.item;

                        //刷新星星
                        for (int i = 0, n = _sweepResult.Count; i < n; i++)
                        {
                            RefreshStageStar((uint)GetCurrentChapterId(), _sweepResult[i].floor, 3);
                        }

                        if (_sweepResult != null && _sweepResult.Count > 0)
                        {
                            if (UIMgr.instance.Get("ui/uncharted/uncharted_sweep_result_view") != null)
                            {
                                if (refreshSweepResultDelegate != null)
                                {
                                    refreshSweepResultDelegate();
                                }
                            }
                            else
                            {
                                UIMgr.instance.Open<UnchartedSweepResultView>("ui/uncharted/uncharted_sweep_result_view");
                            }
                            
                            if (_sweepResult.Count < 3)
                            {
                                if(refreshStagesDelegate != null)
                                {
                                    refreshStagesDelegate();
                                }
                            }
                            if (refreshCoinDelegate != null)
                            {
                                refreshCoinDelegate();
                            }
                        }
                        else
                        {
                            if(UIMgr.instance.Get("ui/uncharted/uncharted_sweep_result_view") != null)
                            {
                                if(sweepResultEndDelegate != null)
                                {
                                    sweepResultEndDelegate();
                                }
                            }
                            else
                            {
                                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(15000916));
                            }
                        }

                        if (refreshCurrentChapterStarDelegate != null)
                        {
                            refreshCurrentChapterStarDelegate();
                        }
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    break;
            }
            return true;
        }
        #endregion

        #region 购买优惠道具
        public void TryBuyOnSaleGoods()
        {
            CLIENT2LOBBY_BuySecretHoleGoods_Req req = new CLIENT2LOBBY_BuySecretHoleGoods_Req();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// On success the awards are shown, the offered goods are cleared and the star tally is
        /// zeroed. The purchase view closes, and the free-times hint is scheduled 0.5 s later
        /// through Invoke by name.
        /// </summary>
        private bool LOBBY2CLIENT_BUYSECRETHOLEGOODS_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_BuySecretHoleGoods_Ret ret = note.Body as LOBBY2CLIENT_BuySecretHoleGoods_Ret;
            switch ((emLobby2ClientErr)ret.ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        GetAwardController.instance.SetAwardList(ret.sources);

                        UnchartedProxy.instance.RefreshOnSaleGoods(null);
                        _currentStageStars = 0;

                        UIMgr.instance.Close("ui/uncharted/uncharted_purchase_onsale_goods_view");
                        Invoke("ShowGotFreeTimesHint", 0.5f);

                        if (refreshOnSaleDelegate != null)
                        {
                            refreshOnSaleDelegate();
                        }
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    break;
            }
            return true;
        }

        /// <summary>
        /// One-shot: the flag is cleared before the alert, so the hint shows at most once per
        /// battle result that set it.
        /// </summary>
        public void ShowGotFreeTimesHint()
        {
            if (_showGotFreeTimesHint)
            {
                _showGotFreeTimesHint = false;
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(15000918));
            }
        }
        #endregion

        #region 榜单
        /// <summary>
        /// Asks the rank controller for the star ranking. The second argument is passed as true.
        /// </summary>
        public void TryRetrieveRankingData()
        {
            RankController.instance.RequestRankData(ERankType.ERankType_SecretHoleStar, true);
        }
        #endregion

        /// <summary>
        /// Opens the difficulty view only for the current stage, passing the stage index on. Any
        /// other stage shows an error text.
        /// </summary>
        internal void TryOpenStageAt(int stageIndex)
        {
            if (CanOpenStageAt(stageIndex))
            {
                UnchartedChooseDiffView view = UIMgr.instance.Open<UnchartedChooseDiffView>("ui/uncharted/uncharted_choose_diff_view");
                view.SetData(stageIndex);
                return;
            }

            Alert.FlyWordErr(Language.GetLanguageById(15000906));
        }

        /// <summary>
        /// Rebuilds the screens after a battle. The battle type view is marked to return home on
        /// exit, then the main view opens. A loss resets local chapter state with no request sent.
        /// A chapter still held is re-entered through the same-chapter path of TryEnterChapter.
        /// </summary>
        internal void TryOpenUIAfterBattle(bool isWin)
        {
            SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Open<SelectBattleTypeView>("ui/map/select_battle_type_view");
            selectBattleTypeView.whenExitLoadHome = true;

            UIMgr.instance.Open<UnchartedMainView>("ui/uncharted/uncharted_main_view");

            if (!isWin)
            {
                RefreshCurrentChapterInfo(0, null);
            }
            //尝试进入最新秘境
            if(_currentChapterInfo != null)
            {
                this.TryEnterChapter(GetCurrentChapterId());
                this.TryOpenBoxView(false);
            }
        }

        /// <summary>
        /// needAlert false is used on automatic paths, so nothing is shown when no box can be
        /// opened.
        /// </summary>
        internal void TryOpenBoxView(bool needAlert = true)
        {
            if (CanOpenBox())
            {
                UIMgr.instance.Open<UnchartedOpenBoxView>("ui/uncharted/uncharted_open_box_view");
            }
            else if(needAlert)
            {
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(15000908));
            }
        }

        internal void TryOpenBuyBuffView(bool needAlert = true)
        {
            if (CanBuyBuff())
            {
                UIMgr.instance.Open<UnchartedBuyBuffView>("ui/uncharted/uncharted_buy_buff_view");
            }
            else if(needAlert)
            {
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(15000909));
            }
        }

        /// <summary>
        /// If boxes are still available the player must confirm giving them up. The action sets the
        /// opened count to the maximum locally so CanOpenBox turns false, closes the view, and
        /// proceeds after 0.5 s.
        /// </summary>
        internal void TryActionWhenQuitOpenBoxView()
        {
            Action action = delegate
            {
                RefreshCurrentBoxes(GameData.GetGameData().unchartedOpenBoxMaxTimes);
                UIMgr.instance.Close("ui/uncharted/uncharted_open_box_view");
                Invoke("TryProceedToNextStages", 0.5f);
            };

            if (CanOpenBox())
            {
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(15000907), action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Same pattern for buffs. Setting the list to null makes CanBuyBuff false, and the next
        /// step runs immediately rather than through Invoke.
        /// </summary>
        internal void TryActionWhenQuitBuyBuffView()
        {
            Action action = delegate
            {
                RefreshBuyAbleBuffs(null);
                UIMgr.instance.Close("ui/uncharted/uncharted_buy_buff_view");
                TryProceedToNextStages();
            };

            if (CanBuyBuff())
            {
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(15000910), action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Called through Invoke by name, so it must stay parameterless under this name. A finished
        /// chapter is left, and TryAbandonCurrentChapter sends the request without a prompt in that
        /// case. Otherwise a pending box is offered first, then a buff. If neither applies, views
        /// redraw the stages and the sweep box and buff state.
        /// </summary>
        void TryProceedToNextStages()
        {
            if (IsCurrentChapterFinished())
            {
                TryAbandonCurrentChapter();

                if (sweepResultEndDelegate != null)
                {
                    sweepResultEndDelegate();
                }
            }
            else
            {
                if (CanOpenBox())
                {
                    UIMgr.instance.Open<UnchartedOpenBoxView>("ui/uncharted/uncharted_open_box_view");
                    return;
                }

                if (CanBuyBuff())
                {
                    UIMgr.instance.Open<UnchartedBuyBuffView>("ui/uncharted/uncharted_buy_buff_view");
                    return;
                }

                if (refreshStagesDelegate != null)
                {
                    refreshStagesDelegate();
                }

                if (refreshSweepBoxAndBuffDelegate != null)
                {
                    refreshSweepBoxAndBuffDelegate();
                }
            }

            // Reached only when no box or buff view was opened above, so rewards collected so far
            // are kept while one of those views is still pending.
            _openBoxRewards.Clear();
        }
    }
}
