/*
 * Drives the main-screen HUD: it fills the player labels (name, level, stamina, gold, diamonds,
 * VIP badge, power), keeps red-dot reminders on many function buttons in step with game-data
 * proxies, manages three pop-out sub-menus, and opens feature windows from button clicks.
 * RegisterDelegates subscribes handlers to proxy and controller events and UnregisterDelegates
 * removes the same set, so most updates arrive as events, while OnStartProc runs one full refresh
 * pass first. Two aggregate dots, on the bottom-right toggle and the top-left treasure button, are
 * computed from the active state of their sub-button dots, so a sub-button dot must be set before
 * its aggregate is recomputed. Taps close open sub-menus and post NOTIFICATION_USER_OPERATION,
 * which restarts a timer that may point a guide finger at btnCopy. Top-right buttons are shown or
 * hidden by moving them into or out of a UIGrid and repositioning it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zenlavio;
using GameBase;
using System.Linq;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Protocol;
using System.Collections;
using Zenlavio.Map;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.Chat.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Game.CommonComponents;
using Zenlavio.Util;
using Zenlavio.Task.Model;
using Zenlavio.Mail.Model;
using Zenlavio.Friend.Controller;
using Zenlavio.Friend.Model;
using Zenlavio.Notice.Model;
using Zenlavio.SignIn.Model;
using Zenlavio.EquipNew;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew.Controller;
using Zenlavio.EquipNew.View;
using Zenlavio.Equip.Model;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Protocol.ItemInfo;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.GodWeapon.Controller;
using Zenlavio.SignIn.Controller;
using Zenlavio.Lottery;
using Zenlavio.Lottery.View;
using Zenlavio.Lottery.Model;
using Zenlavio.Hero;
using GameBase.Language;
using Zenlavio.Activity.Model;
using Zenlavio.Activity.Controller;
using Zenlavio.ChargeActivity.View;
using Zenlavio.StrongActivity.Model;
using Zenlavio.FirstRecharge.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.RechargeShop.View;
using Observers;
using Observers.Interfaces;
using Zenlavio.OnLinePrize.Model;
using Zenlavio.OnLinePrize.View;
using Zenlavio.ChargeShop.Model;
using Zenlavio.OfficialRank.Controller;
using Zenlavio.Setting.View;
using Zenlavio.Helper;
using Zenlavio.SevendaysAward.Model;
using Zenlavio.SevendaysAward.View;
using Zenlavio.PlayerInfoMsg.View;
using Zenlavio.Guild.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.WorldBoss.Model;
using Zenlavio.ServerTeamWar.Controller;
using Zenlavio.FirstRecharge.View;
using Zenlavio.GodWeapon.Model;
using Zenlavio.Shop.Model;
using Zenlavio.Shop.Controller;
using Zenlavio.StrongActivity.View;
using Zenlavio.Recycle;
using Zenlavio.Tips.View;
using Zenlavio.NewShare;

namespace Zenlavio.MainUI
{
    /// <summary>
    /// None of the public UI references below are assigned anywhere in this class, and the methods
    /// use them without null checks, so every one of them must be set before the view starts.
    /// </summary>
    public sealed class MainUIView : BaseView
    {
        /// <summary>
        /// Path that UIMgr uses for this view; CloseHandler closes the view through this same path.
        /// </summary>
        public static string PrefabPath = "ui/mainui/main_ui_view";

        public UIButton btnTiLi;
        public UIButton btnGold;
        public UILabel tiLiLabel;
        public UILabel goldLabel;
        public UILabel diamondLabel;   

        public UISprite heroAvatar;
        public UISprite vipSprite;
        public UISprite vipLevelUnit;
        public UISprite vipLevelDecade;
        public UILabel levelLabel;
        public UILabel power;
        public UILabelWithUISprite nameLabel;
        public UISlider sliderExp;
        public UIButton btnActivity;
        public UIButton btnSecret;
        public UIButton btnCopy;
        public UIButton btnChat;
        public UICustomMainButton btnArmyGroup;
        public GameObject bottomRightSwitchGo;
        public UILabel systemLabel;

        public UIButton btnCharge; // 充值
        /// <summary>
        /// Index 0 is the server-wide seven-day button and indexes 1 and 2 are the two individual
        /// ones; UpdateSevenDaysDataHandler, CloseSevendayHandler and RefreshSevenDayBtnHandler all
        /// rely on this order, and sevendaysReminder uses the same indexes.
        /// </summary>
        public List<UIButton> btn7DayUnits;
        public UIButton btnStrongActivity;
        public UIButton btnFirstRecharge;//首续抵扣
        /// <summary>
        /// Grid that lays out the visible top-right buttons; ResetBtnParent moves buttons into or
        /// out of it and calls Reposition after each move.
        /// </summary>
        public UIGrid tableTopRight;

        public UICustomMainButton btnBWTreasures;    // 宝物
        public UICustomMainButton btnTask;         // 成就
        public UICustomMainButton btnDailyTask;      // 每日任务
        public UICustomMainButton btnSignIn;       // 签到
        public UICustomMainButton btnDailyPrize;    // 每日大礼
       
        public UIButton btnRBMenu;   // 功能      
        public UICustomMainButton btnEquipBag;       // 装备背包                                             
        public UICustomMainButton btnBag;    //背包
        public UICustomMainButton btnLottery; //扭蛋
        public UICustomMainButton btnRecycle;    // 分解
        public UICustomMainButton btnEmbattle;//布阵
        public UICustomMainButton btnHero; //武将
        public UICustomMainButton btnShop;    // 商店
        public UICustomMainButton btnGeneralShop;    // 商店
        public UICustomMainButton btnCrusadeShop;
        public UICustomMainButton btnRebelArmyShop;
        public UICustomMainButton btnGuildShop;
        public UICustomMainButton btnArenaShop;
        public UICustomMainButton btnServerTeamWarShop;
        public UICustomMainButton btnCrossServerShop;
        public UICustomMainButton btnRechargeShop;
        public UICustomMainButton btnOfficialRank; 
        public UICustomMainButton btnGodWeapon;
        public UICustomMainButton btnMail;
        public UICustomMainButton btnSocial;
        public UICustomMainButton btnStronger;
        public UICustomMainButton btnRank;
        public UICustomMainButton btnFaceBook;
        public UICustomMainButton btnBBS;
        /// <summary>
        /// Parents for the equipment and hero icons that InitEquipTip creates for the equip
        /// suggestion panel.
        /// </summary>
        public Transform equipIconRoot;
        public Transform heroIconRoot;
        public UILabel equipNewTipLable;
        public UILabel equipBtnLable;
        public UILabel equipNewName;
        public UILabel heroName;
        public UILabel onlineLable;
        public UILabel firstRechargeLable;
        public UILabel lbFunctionOpenRequirement;
        public UIButton btnFunctionReward;
        
        public GameObject goFunctionRewardReminder;
        /// <summary>
        /// The three pop-out sub-menus; the Click handlers for them close the other two before
        /// toggling their own, so clicks never leave more than one open.
        /// </summary>
        public GameObject goShopSubMenu;
        public GameObject goBottomRightSubMenu;
        public GameObject goBottomTopLeftSubMenu;
        /// <summary>
        /// Red dot on the bottom-right toggle, set by ShowBottomRightSwitchReminder when any of its
        /// four sub-button dots is active.
        /// </summary>
        public GameObject bottomRightSwitchReminder;

        // Reminder
        public GameObject activityReminder;
        /// <summary>
        /// Red dots for the seven-day buttons, indexed the same way as btn7DayUnits.
        /// </summary>
        public List<GameObject> sevendaysReminder;
        public GameObject rechargeReminder;
        public UISprite copyReminder;
        public GameObject rechargeFirstReminder;
        public uint UnitOne = 1;
        public uint UnitTwo = 2;

        /// <summary>
        /// Hero and equipment chosen by the last InitEquipTip call; QuickGetEquip equips exactly
        /// this pair, so they must be refreshed whenever heroes, equipment or the formation change.
        /// </summary>
        private EquipNewInfo equipNewInfo;
        private HeroInfo hero;
        /// <summary>
        /// Quality effect on the equip tip; InitEquipTip calls Init on it every time and, when a
        /// suggestion is shown, shows it for the item's quality at zero scale.
        /// </summary>
        public EquipNewSuitEffect effect;
        /// <summary>
        /// Equip suggestion panel, hidden in InitFixedObjects and shown or hidden again by
        /// InitEquipTip.
        /// </summary>
        public GameObject equipTip;

        public int index = 0;

        /// <summary>
        /// Screen-space rectangles of the three sub-menu toggle buttons and of the three open
        /// sub-menu panels, filled by CalculateRects and read by TouchIsInSubMenuArea. Until
        /// CalculateRects has run they are default empty rects.
        /// </summary>
        Rect rectRBMenuButton;
        Rect rectLTMenuButton;
        Rect rectShopMenuButton;
        Rect rectRBMenu;
        Rect rectLTMenu;
        Rect rectShopMenu;

        /// <summary>
        /// Set in ClickCopy to whether the guide finger was showing when that button was pressed.
        /// </summary>
        bool isOnFingerClick;

        /// <summary>
        /// Starts true and is cleared by TryShowFinger once the configured chapter is cleared;
        /// after that no call starts the finger coroutine again for this view instance.
        /// </summary>
        bool shouldCheckBattleFinger = true;

        /// <summary>
        /// Converts each button's and panel's world position to screen coordinates and builds a
        /// rect centred there with its BoxCollider's size. For example a centre at (500, 80) with
        /// collider size 120 by 60 gives a rect starting at (440, 50) with size 120 by 60. Started
        /// once from OnStartProc.
        /// </summary>
        IEnumerator CalculateRects()
        {
            // Measures only after half a second; taps arriving earlier are checked against the
            // empty default rects.
            yield return new WaitForSeconds(0.5f);
            Vector3 pos = Camera.main.WorldToScreenPoint(btnRBMenu.transform.position);
            BoxCollider col = btnRBMenu.GetComponent<BoxCollider>();
            rectRBMenuButton = new Rect(pos.x - col.size.x / 2f, pos.y - col.size.y / 2f, col.size.x, col.size.y);

            pos = Camera.main.WorldToScreenPoint(btnBWTreasures.transform.position);
            col = btnBWTreasures.GetComponent<BoxCollider>();
            rectLTMenuButton = new Rect(pos.x - col.size.x / 2f, pos.y - col.size.y / 2f, col.size.x, col.size.y);

            pos = Camera.main.WorldToScreenPoint(btnShop.transform.position);
            col = btnShop.GetComponent<BoxCollider>();
            rectShopMenuButton = new Rect(pos.x - col.size.x / 2f, pos.y - col.size.y / 2f, col.size.x, col.size.y);


            // Panel rects come from the child named "Sprite Border" under each sub-menu and that
            // child's BoxCollider, so each sub-menu needs such a child with a collider.
            Transform t = goBottomRightSubMenu.transform.FindChildAccurately("Sprite Border");
            pos = Camera.main.WorldToScreenPoint(t.position);
            col = t.GetComponent<BoxCollider>();
            rectRBMenu = new Rect(pos.x - col.size.x / 2f, pos.y - col.size.y / 2f, col.size.x, col.size.y);

            t = goBottomTopLeftSubMenu.transform.FindChildAccurately("Sprite Border");
            pos = Camera.main.WorldToScreenPoint(t.position);
            col = t.GetComponent<BoxCollider>();
            rectLTMenu = new Rect(pos.x - col.size.x / 2f, pos.y - col.size.y / 2f, col.size.x, col.size.y);

            t = goShopSubMenu.transform.FindChildAccurately("Sprite Border");
            pos = Camera.main.WorldToScreenPoint(t.position);
            col = t.GetComponent<BoxCollider>();
            rectShopMenu = new Rect(pos.x - col.size.x / 2f, pos.y - col.size.y / 2f, col.size.x, col.size.y);
        }

        protected override void InitFixedObjects()
        {
            // The equip tip starts hidden; InitEquipTip shows it only when it finds a suggestion.
            equipTip.SetActive(false);
            InitWords();
            // Posts the same user-operation notification that taps post; any observer already
            // registered for it, such as TryShowFinger, runs now.
            if (Facade.Instance != null)
                Facade.Instance.SendNotification("NOTIFICATION_USER_OPERATION");
        }

        protected override void RegisterDelegates()
        {
            // Every subscription here has a matching removal in UnregisterDelegates; a handler
            // added here without one would stay on the singleton's delegate, keep this view
            // referenced and be called after the view closes.
            EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
            GameProxy.instance.setBaseResHandler += SetBaseResHandler;
            GameProxy.instance.setPlayerNameHendler += SetPlayerNameHandler;
            HeroProxy.instance.setLevelHandler += SetLevelHandler;

            TaskProxy.instance.openFinishTaskTagHandler += ShowTaskReminder;
            TaskProxy.instance.closeFinishTaskTagHandler += HideTaskReminder;

            MailProxy.instance.unReadMailChangeHandler += ShowMailReminder;

            // Item add and remove events each drive two handlers: the bag reminders and the
            // official-rank reminder.
            ItemProxy.instance.Event_AddItemHandler += Proc_AddItem;
            ItemProxy.instance.Event_AddItemHandler += RefreshOfficialRankReminder;
            ItemProxy.instance.Event_RemoveItemHandler += Proc_RemoveItem;
            ItemProxy.instance.Event_RemoveItemHandler += RefreshOfficialRankReminder;

            HeroProxy.instance.addHeroHandler += AddHeroHandler;
            HeroProxy.instance.removeHeroHandler += RemoveHeroHandler;
            HeroProxy.instance.setStarLevelHandler += SetStarLevelHandler;
            HeroProxy.instance.setHeroPropertyHandler += SetHeroPropertyDataHandler;
            HeroProxy.instance.setStrengthenLevelHandler += SetStrengthenLevelHandler;
            EquipNewProxy.instance.setEquipFitOutHandler += FitOutEquipHandler;
            EquipNewProxy.instance.setUnEquipHandler += UnEquipHandler;
            EquipNewProxy.instance.addEquipHandle += AddEquipHandler;
            EquipNewProxy.instance.removeEquipHandler += RemoveEquipHandler;
            EquipProxy.instance.setStrengthen += SetEquipChangeHandler;

            // showActivityReminderHandle drives both the activity dot here and the strong-activity
            // button through RefreshStrongHandler, subscribed further down.
            ActivityProxy.instance.showActivityReminderHandle += ShowActivityHandle;
            SevendaysAwardProxy.instance.sevendaysDataUpdate += UpdateSevendaysDataHandler;
            SevendaysAwardProxy.instance.closeSevendayAction += CloseSevendayHandler;
            SignInProxy.instance.SignInfoChangeHandler += UpdateSignInfo;
            // setBaseResHandler has a second subscriber here: SetBaseResHandler above updates
            // labels, and this overload of UpdateRechargeReminder, whose signature matches the
            // event, updates the VIP gift dot.
            GameProxy.instance.setBaseResHandler += UpdateRechargeReminder;
            RechargeShopProxy.instance.updateRechargeShopGoodsInfoHandler += UpdateRechargeReminder;
            MapProxy.instance.Event_GetChapterRewardSuccessHandler += GetChapterRewardSuccessHandler;
            FriendController.instance.setShowSocialReminderHandler += ShowSocialReminder;
            LotteryProxy.instance.changeRecoverTimeHandler += OnChangeRecoverTimeHandler;
            LotteryProxy.instance.changeEasyLotteryTimesHandler += OnChangeEasyLotteryTimesHandler;
            // Main and support formation list changes share OnSetFormationListHandler, which
            // reacts only to the maze formation.
            GameProxy.instance.setFormationListHandler += OnSetFormationListHandler;
            GameProxy.instance.setSupportFormationListHandler += OnSetFormationListHandler;
            GameProxy.instance.UpdatePlayerEffectAction += SetPlayerPower;
            MapProxy.instance.Event_ChangeFormationHandler += OnChangeFormationHandler;

            ActivityProxy.instance.showActivityReminderHandle += RefreshStrongHandler;
            StrongActivityProxy.instance.updateActivityHandler += RefreshStrongHandler;
            WorldBossProxy.instance.updateMainUIReminderHandler += RefreshHasExploitRewardToReceiveReminderHandler;
            WorldBossProxy.instance.DailyRefreshHandler += DailyRefreshReminder;
            GuildController.instance.refreshMainReminderHandler += RefreshGuildReminder;
            // Three separate sources refresh the first-recharge button through the same handler.
            ActivityProxy.instance.refreshFirstPayHideHandler += RefreshFirstPayHideHandler;
            GameProxy.instance.MyCardRechargeTimes += RefreshFirstPayHideHandler;
            FirstRechargeProxy.instance.updateFirstRechargeIcon += RefreshFirstPayHideHandler;
            GameProxy.instance.DailyRefreshHandler += DailyOnLinePrizeRefreshHandler;
            OfficialRankController.instance.delegateUpdatedOfficialRank += UpdatedOfficialRankHandler;
            RechargeShopProxy.instance.changeRechargeActicity += RefreshRechargeActicityHandler;
            GodWeaponController.instance.refreshReminderStatDelegate += RefreshGodWeaponReminder;

            ShopController.instance.refreshShopsInFuncReminder += RefreshShopReminderByFunc;
            ShopController.instance.refreshMainShopReminder += RefreshAllShopReminder;

            TaskProxy.instance.openFinishEverydayTaskTagHandler += OpenEverydayTaskTag;
            TaskProxy.instance.closeFinishEverydayTaskTagHandler += CloseEverydayTaskTag;
            GameProxy.instance.refreshFunctionRewardHandler += RefreshFunctionOpenBtn;
            ServerTeamWarController.instance.battleStartDelegate += ResetCopyReminder;
            // TryShowFinger observes the user-operation notification posted by InitFixedObjects
            // and by every accepted tap, so each operation restarts the idle timer for the guide
            // finger.
            Facade.Instance.RegisterObserver("NOTIFICATION_USER_OPERATION", TryShowFinger);
        }

        protected override void UnregisterDelegates()
        {
            EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
            GameProxy.instance.setBaseResHandler -= SetBaseResHandler;
            GameProxy.instance.setPlayerNameHendler -= SetPlayerNameHandler;
            HeroProxy.instance.setLevelHandler -= SetLevelHandler;

            TaskProxy.instance.openFinishTaskTagHandler -= ShowTaskReminder;
            TaskProxy.instance.closeFinishTaskTagHandler -= HideTaskReminder;

            MailProxy.instance.unReadMailChangeHandler -= ShowMailReminder;

            ItemProxy.instance.Event_AddItemHandler -= Proc_AddItem;
            ItemProxy.instance.Event_AddItemHandler -= RefreshOfficialRankReminder;
            ItemProxy.instance.Event_RemoveItemHandler -= Proc_RemoveItem;
            ItemProxy.instance.Event_RemoveItemHandler -= RefreshOfficialRankReminder;

            HeroProxy.instance.addHeroHandler -= AddHeroHandler;
            HeroProxy.instance.removeHeroHandler -= RemoveHeroHandler;
            HeroProxy.instance.setStarLevelHandler -= SetStarLevelHandler;
            HeroProxy.instance.setHeroPropertyHandler -= SetHeroPropertyDataHandler;
            EquipNewProxy.instance.setEquipFitOutHandler -= FitOutEquipHandler;
            EquipNewProxy.instance.setUnEquipHandler -= UnEquipHandler;
            EquipNewProxy.instance.addEquipHandle -= AddEquipHandler;
            EquipNewProxy.instance.removeEquipHandler -= RemoveEquipHandler;
            HeroProxy.instance.setStrengthenLevelHandler -= SetStrengthenLevelHandler;
            EquipProxy.instance.setStrengthen -= SetEquipChangeHandler;

            ActivityProxy.instance.showActivityReminderHandle -= ShowActivityHandle;
            StrongActivityProxy.instance.updateActivityHandler -= RefreshStrongHandler;
            SevendaysAwardProxy.instance.sevendaysDataUpdate -= UpdateSevendaysDataHandler;
            SevendaysAwardProxy.instance.closeSevendayAction -= CloseSevendayHandler;
            SignInProxy.instance.SignInfoChangeHandler -= UpdateSignInfo;
            GameProxy.instance.setBaseResHandler -= UpdateRechargeReminder;
            RechargeShopProxy.instance.updateRechargeShopGoodsInfoHandler -= UpdateRechargeReminder;
            MapProxy.instance.Event_GetChapterRewardSuccessHandler -= GetChapterRewardSuccessHandler;
            FriendController.instance.setShowSocialReminderHandler -= ShowSocialReminder;
            LotteryProxy.instance.changeRecoverTimeHandler -= OnChangeRecoverTimeHandler;
            LotteryProxy.instance.changeEasyLotteryTimesHandler -= OnChangeEasyLotteryTimesHandler;
            GameProxy.instance.setFormationListHandler -= OnSetFormationListHandler;
            GameProxy.instance.setSupportFormationListHandler -= OnSetFormationListHandler;
            GameProxy.instance.UpdatePlayerEffectAction -= SetPlayerPower;
            MapProxy.instance.Event_ChangeFormationHandler -= OnChangeFormationHandler;
            WorldBossProxy.instance.updateMainUIReminderHandler -= RefreshHasExploitRewardToReceiveReminderHandler;
            WorldBossProxy.instance.DailyRefreshHandler -= DailyRefreshReminder;
            GuildController.instance.refreshMainReminderHandler -= RefreshGuildReminder;
            ActivityProxy.instance.refreshFirstPayHideHandler -= RefreshFirstPayHideHandler;
            GameProxy.instance.MyCardRechargeTimes -= RefreshFirstPayHideHandler;
            FirstRechargeProxy.instance.updateFirstRechargeIcon -= RefreshFirstPayHideHandler;
            GameProxy.instance.DailyRefreshHandler -= DailyOnLinePrizeRefreshHandler;
            OfficialRankController.instance.delegateUpdatedOfficialRank -= UpdatedOfficialRankHandler;
            RechargeShopProxy.instance.changeRechargeActicity -= RefreshRechargeActicityHandler;
            GodWeaponController.instance.refreshReminderStatDelegate -= RefreshGodWeaponReminder;
            
            ShopController.instance.refreshShopsInFuncReminder -= RefreshShopReminderByFunc;
            ShopController.instance.refreshMainShopReminder -= RefreshAllShopReminder;

            TaskProxy.instance.openFinishEverydayTaskTagHandler -= OpenEverydayTaskTag;
            TaskProxy.instance.closeFinishEverydayTaskTagHandler -= CloseEverydayTaskTag;

            ActivityProxy.instance.showActivityReminderHandle -= RefreshStrongHandler;
            GameProxy.instance.refreshFunctionRewardHandler -= RefreshFunctionOpenBtn;
            ServerTeamWarController.instance.battleStartDelegate -= ResetCopyReminder;

            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver("NOTIFICATION_USER_OPERATION", TryShowFinger);
            }
        }

        public override void RealClose()
        {
        }
        

        protected override void OnStartProc()
        {
            base.OnStartProc();

            // Starts the delayed rect measurement that TouchIsInSubMenuArea relies on to decide
            // whether a tap closes a sub-menu.
            StartCoroutine(CalculateRects());
            // Places the individual seven-day buttons before their reminders and closed states are
            // applied further down in this method.
            RefreshSevenDayBtnHandler();
            // The first-recharge dot starts hidden; ShowActivityHandle below may show it again
            // through RefreshFirstPayReminderHandler.
            rechargeFirstReminder.gameObject.SetActive(false);
            InitPlayerInfo();

            TaskProxy.instance.GetIsFinishTask();
            
            // One pass over all reminder refreshers, so the HUD matches current data before any
            // proxy event arrives.
            ShowMailReminder(MailProxy.instance.UnReadMailNum);
            ShowHeroReminder();
            ShowSigninReminder();
            ShowSocialReminder();
            ResetCopyReminder();
            ShowEmbattleReminder();
            RefreshGuildReminder();
            // Handlers that take item lists are called with null here; neither reads its list
            // argument.
            RefreshOfficialRankReminder(null);
            SetPlayerPower();
            RecycleReminder();
            RefreshGodWeaponReminder();
            Proc_AddItem(null);
            ShowActivityHandle();
            ShowLotteryReminder();
            RefreshFirstPayHideHandler();
            RefreshStrongHandler();
            RefreshAllShopReminder();
            
            // The FaceBook button shows only when the configured sdkSign appears in the game
            // data's showFaceBooks list; the BBS button instead checks two fixed sdkSign values.
            List<uint> showFaceBooks = new List<uint>(GameData.GetGameData().showFaceBooks);
            bool flag = !(showFaceBooks.IndexOf((uint)GameProxy.instance.baseConfigVO.sdkSign) == -1);
            btnFaceBook.gameObject.SetActive(flag);
            btnBBS.gameObject.SetActive(GameProxy.instance.baseConfigVO.sdkSign == 1037 || GameProxy.instance.baseConfigVO.sdkSign == 1036);

            var playerInfo = GameProxy.instance.PlayerInfo;
            var avatarId = playerInfo.GetBaseRes(EBaseResType.AvatarId);
            SetPhoto(avatarId, heroAvatar);
            // UpdateSevendaysDataHandler does not read its id argument, so any value refreshes
            // every seven-day reminder that applies.
            UpdateSevendaysDataHandler(uint.MaxValue);
            // Individual seven-day types beyond the list count are never passed on: with one
            // individual id, only Server and IndividualityOne go to CloseSevendayHandler.
            List<int> onlyIdList = SevendaysAwardProxy.instance.GetIndividualityList();
            CloseSevendayHandler(SevenDayType.Server);
            if (onlyIdList.Count > 0)
                CloseSevendayHandler(SevenDayType.IndividualityOne);
            if (onlyIdList.Count > 1)
                CloseSevendayHandler(SevenDayType.IndividualityTwo);

            // VipLevel is passed so that overload evaluates the VIP gift dot; it ignores other
            // resource types.
            UpdateRechargeReminder(EBaseResType.VipLevel);
            UnlockDailyTaskReminder();
            InitEquipTip();

            // When VIP display is off, the sign-in button and the VIP badge are both hidden,
            // overriding what InitPlayerInfo set above.
            if (!GameProxy.instance.ShowVip())
            {
                btnSignIn.gameObject.SetActive(false);
                vipSprite.gameObject.SetActive(false);
            }

            // Places the mystery-shop button and then lays out the top-right grid.
            ResetBtnParent(btnSecret, RechargeShopProxy.instance.CanOpenRechargeActivity);
            tableTopRight.Reposition();

            NoticeProxy.instance.isLoading = true;
            NoticeProxy.instance.PlayNotice();

            System.Random random = new System.Random();
            var fType = FirstRechargeProxy.instance.GetFirstRechargeIconType();
            // The first-recharge window opens automatically only outside new-hand guidance, with
            // no function-open guide pending, and only while FirstLogin equals 1; incrementing
            // FirstLogin afterwards makes later starts skip this block.
            if (!NewHand.Model.NewHandProxy.instance.InNewHand)
            {
                if (NewHand.Model.NewHandProxy.instance.CurrentFunctionOpenName == string.Empty)
                {
                    if (FirstRechargeProxy.instance.FirstLogin == 1)
                    {
                        GameController.instance.ShouldBlockMainUIGuideChecking = true; // 首充界面不打开手指
                        if (NewHand.Model.NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHand.Model.NewHandProxy.instance.InNewHand)
                        {
                            // Closes the new-hand view before the first-recharge window is opened
                            // below.
                            NewHand.Controller.NewHandController.instance.CloseNewHandView();
                        }

                        // A Null icon type opens no window, but FirstLogin is still incremented
                        // after the switch.
                        switch (fType)
                        {
                            case EFirstRechargeType.Null:
                                break;
                            case EFirstRechargeType.ActivityFirstRecharge:
                                UIMgr.instance.Open(RechargeFirstPayView.PrefabPath);
                                break;
                            case EFirstRechargeType.TaiwanFirstRecharge:
                                UIMgr.instance.Open(FirstRecahrgeMainView.PrefabPath);
                                break;
                            case EFirstRechargeType.GlobalFirstRecharge:
                                UIMgr.instance.Open(RechargeFirstPayOtherView.PrefabPath);
                                break;
                        }
                        FirstRechargeProxy.instance.FirstLogin += 1;
                    }
                }
            }

            RefreshFunctionOpenBtn();

            RefreshCrossServerShopBtn();

            onlineLable.text = Language.GetLanguageById(10910001);
            // Polls online-prize state now and then every 3 seconds; PrizeTimeUpdate cancels this
            // repeat once every online prize has been collected.
            InvokeRepeating("PrizeTimeUpdate", 0, 3);

            // Runs the finger check once at startup without waiting for a user operation.
            TryShowFinger(null);
        }

        /// <summary>
        /// While the chapter at showBattleGuideFingerBeforeStageClearIndex on the Normal map is
        /// uncleared, each user operation restarts TryShowFingerCoroutine, so the finger delay
        /// counts from the latest operation. Once that chapter is cleared, any running coroutine is
        /// stopped and shouldCheckBattleFinger is cleared, so later calls only stop.
        /// </summary>
        bool TryShowFinger(INotification note)
        {
            if (shouldCheckBattleFinger && !MapProxy.instance.HasClearedChapterAt(GameData.GetGameData().showBattleGuideFingerBeforeStageClearIndex, EMapSubType.Normal))
            {
                // Both calls use the method name: in Unity, StopCoroutine with a string only stops
                // coroutines started with StartCoroutine and the same string, so starting it any
                // other way would let copies pile up.
                StopCoroutine("TryShowFingerCoroutine");
                StartCoroutine("TryShowFingerCoroutine");
            }
            else
            {
                StopCoroutine("TryShowFingerCoroutine");
                shouldCheckBattleFinger = false;
            }
            return true;
        }

        IEnumerator TryShowFingerCoroutine()
        {
            // Closes the new-hand view at once unless the main UI guide check is blocked or a
            // guide flow is active.
            if (!GameController.instance.ShouldBlockMainUIGuideChecking && NewHand.Model.NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHand.Model.NewHandProxy.instance.InNewHand)
            {
                NewHand.Controller.NewHandController.instance.CloseNewHandView();
            }

            yield return new WaitForSeconds(1f);
            // If a child window is still displayed after one second, the coroutine ends without
            // showing the finger and without clearing ShouldBlockMainUIGuideChecking; the next
            // user operation tries again.
            if (!UIMgr.instance.HasChildUIDisplaying())
            {
                // Clears the block that OnStartProc sets when it opens the first-recharge window
                // automatically.
                GameController.instance.ShouldBlockMainUIGuideChecking = false;
                yield return new WaitForSeconds(GameData.GetGameData().showGuideFingerWaitTime);
                // New-hand state is checked again after the configurable wait, since a guide may
                // have started meanwhile; in that case the shared finger flag is turned off
                // instead.
                if (NewHand.Model.NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHand.Model.NewHandProxy.instance.InNewHand)
                {
                    BaseView.shouldShowFinger = true;
                    GameController.instance.IsGuidingToBattle = true;
                    // Targets btnCopy with the finger; ClickCopy later reads
                    // BaseView.shouldShowFinger to record whether the finger was up.
                    SetFigureObject(btnCopy.gameObject);
                    ShowFinger();
                }
                else
                {
                    BaseView.shouldShowFinger = false;
                }
            }
        }

        private void RefreshCrossServerShopBtn()
        {
            // The button toggled here shows only when the shop proxy returns at least one shop for
            // the cross-server function; a null list counts as none.
            var ShopInfos = ShopProxy.instance.GetShopInfosByFunc(FunctionType.CrossServerShop);
            if (ShopInfos == null || ShopInfos.Count == 0)
            {
                btnRechargeShop.gameObject.SetActive(false); // 跨服商店
            }
            else
            {
                btnRechargeShop.gameObject.SetActive(true); // 跨服商店
            }
        }

        private void RefreshFunctionOpenBtn()
        {
            // Function config 116 gates the whole feature: a missing entry or one with isShow
            // false hides the button and stops here.
            var functionData = FunctionData.GetFunctionData(116);
            if (functionData == null || functionData.isShow == false)
            {
                btnFunctionReward.gameObject.SetActive(false);
                return;
            }

            // With a pending reward the button shows its icon and a label built from the required
            // level and the function's name, and its dot appears once the player's level reaches
            // that requirement; for a requirement of 30, level 32 shows the dot and level 29 hides
            // it. A null reward hides the button.
            var info = GameProxy.instance.NextFunctionOpenReward;
            if (info != null)
            {
                btnFunctionReward.gameObject.SetActive(true);
                lbFunctionOpenRequirement.text = Language.GetLanguageById(10021003, info.playerLevel, Language.GetLanguageById(info.functionNameWordsId));
                btnFunctionReward.GetComponent<UISprite>().atlas = UIMgr.instance.GetAtlas(info.iconAtlas);
                btnFunctionReward.GetComponent<UISprite>().spriteName = info.iconName;
                // normalSprite is set as well as the sprite name, so the button keeps the new icon
                // when it returns to its normal state.
                btnFunctionReward.normalSprite = info.iconName;

                if (GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level) >= info.playerLevel)
                {
                    goFunctionRewardReminder.SetActive(true);
                }
                else
                {
                    goFunctionRewardReminder.SetActive(false);
                }
            }
            else
            {
                btnFunctionReward.gameObject.SetActive(false);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Stops CalculateRects and TryShowFingerCoroutine if either is still running when the
            // view is destroyed.
            StopAllCoroutines();
        }

        #region Button Events

        public void ClickShop()
        {
            // The bottom-right toggle is rotated back before its sub-menu is closed, so its
            // rotation matches the closed menu.
            if (goBottomRightSubMenu.activeSelf)
            {
                ShowBottomRightSwitchPanel(false);
            }
            goBottomRightSubMenu.SetActive(false);
            goBottomTopLeftSubMenu.SetActive(false);
            // The other two sub-menus are closed and this one toggles, keeping at most one open.
            goShopSubMenu.SetActive(!goShopSubMenu.activeSelf);

            // Tells new-hand listeners whether the shop sub-menu is now open or closed; the state
            // is read after the toggle.
            Facade.Instance.SendNotification("NEW_HAND_OPEN_MAIN_UI_SUB_MENU", null, goShopSubMenu.activeSelf ? "open" : "close");
        }

        public void ClickSubMenuBottomRight()
        {
            goShopSubMenu.SetActive(false);
            goBottomTopLeftSubMenu.SetActive(false);
            // The rotation direction is chosen from the state before the toggle on the next line;
            // swapping these two lines would rotate the button the wrong way.
            ShowBottomRightSwitchPanel(!goBottomRightSubMenu.activeSelf);
            goBottomRightSubMenu.SetActive(!goBottomRightSubMenu.activeSelf);

            Facade.Instance.SendNotification("NEW_HAND_OPEN_MAIN_UI_SUB_MENU", null, goBottomRightSubMenu.activeSelf ? "open" : "close");
        }

        public void ClickSubMenuTopLeft()
        {
            if (goBottomRightSubMenu.activeSelf)
            {
                ShowBottomRightSwitchPanel(false);
            }
            goBottomRightSubMenu.SetActive(false);
            goShopSubMenu.SetActive(false);
            goBottomTopLeftSubMenu.SetActive(!goBottomTopLeftSubMenu.activeSelf);

            Facade.Instance.SendNotification("NEW_HAND_OPEN_MAIN_UI_SUB_MENU", null, goBottomTopLeftSubMenu.activeSelf ? "open" : "close");
        }

        bool HideAllSubMenus(INotification note)
        {
            return true;
        }
        bool HideAllSubMenusNew(INotification note)
        {
            Invoke("DelayHideAllSubMenus", 0.1f);

            return true;
        }

        void DelayHideAllSubMenus( )
        {
            goBottomRightSubMenu.SetActive(false);
            goShopSubMenu.SetActive(false);
            goBottomTopLeftSubMenu.SetActive(false);
        }

        public void ClickGetFunctionReward()
        {
            UIMgr.instance.Open<FunctionOpenRewardView>(FunctionOpenRewardView.PrefabPath);
        }

        /// <summary>
        /// Each click handler from here on calls HideAllSubMenus first and then opens its window,
        /// mostly through GameProxy.OpenFunctionWindow with a FunctionType.
        /// </summary>
        public void ClickTask()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.Task);
        }

        public void ClickDailyTask()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.DailyTask);
        }

        public void ClickSignIn()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.SignIn);
        }

        public void ClickDailyPrize()
        {
            HideAllSubMenus(null);
            UIMgr.instance.Open<OnLinePirzeView>(OnLinePirzeView.PrefabPath);
        }

        public void ClickEquip()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.Equip_Bag);
        }

        public void ClickBag()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.Bag);
        }

        public void ClickLottery()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.LotteryDiamond);
        }

        public void ClickRecycleHandler()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.Recycle);
        }

        public void ClickEmbattle()
        {
            HideAllSubMenus(null);
            // Opens the formation window directly by prefab path and sets it to the maze challenge
            // type, the same formation type that the formation reminders in this view check.
            var arrangeHeroMainView = UIMgr.instance.Open<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
            arrangeHeroMainView.SetInfo(EChallengeType.maze);
        }

        public void ClickHero()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.Hero);
        }

        public void ClickGeneralShop()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.GeneralShop);
        }

        public void ClickCrusadeShop()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.CrusadeShop);
        }
        public void ClickRebelShop()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.RebelArmyShop);
        }

        public void ClickGuildShop()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.GuildShop);
        }

        public void ClickArenaShop()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.ArenaShop);
        }
       
        public void ClickRechargeShop()
        {
            HideAllSubMenus(null);
            // Passes 1 as the extra argument to OpenFunctionWindow; ClickGold opens the same
            // function with 29.
            GameProxy.instance.OpenFunctionWindow(FunctionType.RechargeItem, 1);
        }

        public void ClickServerTeamShop()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.ServerTeamWarShop);
        }

        public void ClickCrossServerShop()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.CrossServerShop);
        }

        public void ClickSpanServerShop()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.SpanServerShop);
        }

        public void ClickOfficialRank()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.Official_Rank);
        }

        public void ClickGodWeapon()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.GodWeapon);
        }

        public void ClickMail()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.Email);
        }

        public void ClickSocial()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.Friend);
        }

        public void ClickStronger()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.Stronger);
        }

        public void ClickRank()
        {
            HideAllSubMenus(null);
            UIUtil.OpenRankView();
        }

        public void ClickFaceBook()
        {
            // This handler and ClickBBS call a platform SDK function by name instead of opening a
            // game window, and neither calls HideAllSubMenus.
            Zenlavio.Platform.Sdk.SdkBase.instance.CallSdkByFunctionName("show_facebook");
        }

        public void ClickBBS()
        {
            Zenlavio.Platform.Sdk.SdkBase.instance.CallSdkByFunctionName("show_bbs");
        }

        public void ClickAwake()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.HeroAwake);
        }

        #endregion

        void UpdatedOfficialRankHandler()
        {
            // Refreshes the power label after an official rank update.
            SetPlayerPower();
        }

        void SetEquipChangeHandler(ulong heroID, EquipInfo equip)
        {
            ShowHeroReminder();
        }

        void SetStrengthenLevelHandler(ulong guid, ushort oldStrengthenLevel, ushort newStrengthenLevel, HeroInfo oldHeroInfo)
        {
            ShowHeroReminder();
        }

        public void SetHeroPropertyDataHandler(ulong heroID)
        {
            // Only heroes in the maze formation change the displayed power; the 64-bit id is cast
            // to uint to compare against the formation's id list.
            if (GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains((uint)heroID))
            {
                SetPlayerPower();
            }
        }

        /// <summary>
        /// The dot shows only when the activity has a value above 0 and no reward has been taken; a
        /// null activity leaves it hidden. For example value 6 with an empty rewardGot list shows
        /// it, while any taken reward hides it.
        /// </summary>
        void RefreshFirstPayReminderHandler(ClientActivity act)
        {
            rechargeFirstReminder.gameObject.SetActive(false);
            if (act != null)
            {
                if (act.value > 0 && act.rewardGot.Count == 0)
                {
                    rechargeFirstReminder.gameObject.SetActive(true);
                }
            }
        }

        void RefreshStrongHandler()
        {
            // The strong-activity button is in the grid only when function config 90 exists and is
            // shown, there are rewards, and the button status is not AlReadyGot; otherwise
            // ResetBtnParent moves it out.
            FunctionData functionData = FunctionData.GetFunctionData(90);
            bool AlReadyGot = StrongActivityProxy.instance.GetBtnStatus() == eStrongBtnStatus.AlReadyGot;
            ResetBtnParent(btnStrongActivity, functionData != null && functionData.isShow == true && StrongActivityProxy.instance.Rewards.Count > 0 && !AlReadyGot);
        }

        void RefreshFirstPayHideHandler()
        {
            // Cancels any running countdown first, so repeated calls never stack two one-second
            // repeats.
            CancelInvoke("FirstRechargeTimeUpdate");
            var type = FirstRechargeProxy.instance.GetFirstRechargeTextType();

            switch (type)
            {
                // ShowTime places the button and starts a one-second repeat in which
                // FirstRechargeTimeUpdate writes the remaining time into the label.
                case EFirstRechargeTextType.ShowTime:
                    ResetBtnParent(btnFirstRecharge, true);
                    InvokeRepeating("FirstRechargeTimeUpdate", 0, 1);
                    break;
                case EFirstRechargeTextType.HideTime:
                    {
                        // HideTime only sets the label to the first-recharge name and leaves the
                        // button's placement unchanged.
                        var a = FirstRechargeProxy.instance.GetFirstRechargeName();
                        firstRechargeLable.text = a.ToString();
                    }
                    break;
                case EFirstRechargeTextType.ShowLast:
                case EFirstRechargeTextType.ShowActivity:
                    ResetBtnParent(btnFirstRecharge, true);
                    firstRechargeLable.text = Language.GetLanguageById(137000080);
                    break;
                case EFirstRechargeTextType.HideIcon:
                    // HideIcon takes the button out of the top-right grid.
                    ResetBtnParent(btnFirstRecharge, false);
                    break;
            }

        }

        void RefreshSevenDayBtnHandler()
        {
            List<int> onlyIdList = SevendaysAwardProxy.instance.GetIndividualityList();
            // Index 0 is skipped because it is the server-wide button that CloseSevendayHandler
            // handles. Button i shows when there are at least i individual ids and function config
            // 99 is shown, so with one id button 1 shows and button 2 hides.
            for (int i = 1; i < btn7DayUnits.Count; i++)
            {
                if (onlyIdList.Count > i - 1 && FunctionData.GetFunctionData(99).isShow == true)
                {
                    ResetBtnParent(btn7DayUnits[i], true);
                }
                else
                {
                    ResetBtnParent(btn7DayUnits[i], false);
                }
            }
        }

        void FirstRechargeTimeUpdate()
        {

            // Runs every second during the ShowTime countdown; once the proxy reports no time left
            // the button is taken out of the grid.
            string name = FirstRechargeProxy.instance.GetFirstRechargeName();
            long timeLeft = FirstRechargeProxy.instance.GetCdTime();
            if (timeLeft > 0)
            {
                firstRechargeLable.text = Language.GetLanguageById(137000129, name, TimeUtil.FormatTimeToHMS(timeLeft));
            }
            else
            {
                ResetBtnParent(btnFirstRecharge, false);
            }

        }

        void RefreshRechargeActicityHandler()
        {
            // Lays out the grid, then places the mystery-shop button, which lays the grid out
            // again.
            tableTopRight.Reposition();
            ResetBtnParent(btnSecret, RechargeShopProxy.instance.CanOpenRechargeActivity);
        }

        void SetPlayerNameHandler(string oldName, string newName)
        {
            nameLabel.text = GameProxy.instance.PlayerInfo.ColorName;
        }

        void SetStarLevelHandler(ulong guid, byte oldStarLevel, byte newStarLevel, HeroInfo oldHeroInfo)
        {
            // Star changes of any hero other than the main hero are ignored; for the main hero the
            // name label is rebuilt from PlayerInfo.ColorName.
            if (GameUtil.GetMainHeroId() != guid)
                return;
            nameLabel.text = GameProxy.instance.PlayerInfo.ColorName;
        }

        void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            // Routes each base-resource change to the labels and reminders that depend on it;
            // types with an empty case, and types with no case, change nothing here.
            switch (eBaseResType)
            {
                case EBaseResType.Exp:
                    // Experience changes re-evaluate the hero dot and refill the exp bar.
                    ShowHeroReminder();
                    UpdateExpBar();
                    break;
                case EBaseResType.TiLi:
                case EBaseResType.TiLiMax:
                    // Stamina shows as current over max, for example 45/120, so a change to either
                    // value rebuilds the whole label.
                    tiLiLabel.text = string.Format("{0}/{1}", GameProxy.instance.GetBaseRes(EBaseResType.TiLi), GameProxy.instance.GetBaseRes(EBaseResType.TiLiMax));
                    break;
                case EBaseResType.Gold:
                    // Gold and diamond changes also re-evaluate the hero dot through
                    // HeroUtil.CheckHerosRedPoint.
                    ShowHeroReminder();
                    goldLabel.text = UIUtil.ParseResCount(GameProxy.instance.GetBaseRes(EBaseResType.Gold));
                    break;
                case EBaseResType.Diamond:
                    diamondLabel.text = UIUtil.ParseResCount(GameProxy.instance.GetBaseRes(EBaseResType.Diamond));
                    ShowHeroReminder();
                    break;
                case EBaseResType.CoinJingJi:
                    break;
                case EBaseResType.CoinYuanZheng:
                    break;
                case EBaseResType.CoinGuild:
                    break;
                case EBaseResType.Level:
                    // A level change posts NOTIFICATION_MAIN_UI_CHANGE_BTN_STAT and refreshes
                    // every level-gated element: hero and formation dots, the daily-task check,
                    // the level label, the exp bar (which then uses the new level's exp
                    // requirement) and the function-reward button.
                    Facade.Instance.SendNotification("NOTIFICATION_MAIN_UI_CHANGE_BTN_STAT");
                    ShowHeroReminder();
                    ShowEmbattleReminder();
                    UnlockDailyTaskReminder();
                    levelLabel.text = GameProxy.instance.GetBaseRes(EBaseResType.Level).ToString();
                    UpdateExpBar();
                    RefreshFunctionOpenBtn();
                    break;
                case EBaseResType.VipExp:
                    break;
                case EBaseResType.VipLevel:
                    var level = GameProxy.instance.GetBaseRes(EBaseResType.VipLevel);
                    // The VIP badge shows only for a level above 0 and when VIP display is
                    // enabled.
                    var isVip = level != 0;
                    vipSprite.gameObject.SetActive(isVip && GameProxy.instance.ShowVip());
                    SetVIPLevelSprite(level, vipLevelDecade, vipLevelUnit);
                    break;
                case EBaseResType.SkillPoint:
                    break;
                case EBaseResType.AvatarId:
                    // Uses the new avatar id directly from the event; SetPhoto ignores 0.
                    SetPhoto(newValue, heroAvatar);
                    break;
            }
        }


        void UpdateExpBar()
        {
            // The fill ratio is current exp over the exp required at the current level, so 300 of
            // 1200 gives 0.25.
            PlayerExpData playerExpData = PlayerExpData.GetPlayerExpData(GameProxy.instance.GetBaseRes(EBaseResType.Level));
            sliderExp.value = (float)GameProxy.instance.GetBaseRes(EBaseResType.Exp) / (float)playerExpData.playerExp;
        }

        void UnlockDailyTaskReminder()
        {

            // Daily-task state is requested only once the player reaches the level set in function
            // config 61.
            if (GameProxy.instance.GetBaseRes(EBaseResType.Level) >= FunctionData.GetFunctionData(61).playerLevel)
            {
                TaskProxy.instance.GetIsFinishEveryDayTask();
            }
        }

        public void SetPhoto(uint photoId, UISprite sprite)
        {
            // An avatar id of 0 is logged as an error and leaves the sprite unchanged.
            if (photoId == 0)
            {
                MDebug.LogError("player photoid equals 0");
                return;
            }

            UIUtil.SetHeroPhoto(sprite, photoId);
        }

        void ShowMailReminder(int value)
        {
            // A mail count above 0 shows the dot and starts the shake;
            // ShowBottomRightSwitchReminder then reads this dot, so it must run after the dot is
            // set.
            if (value > 0)
            {
                btnMail.spriteReminder.SetActive(true);
                ReminderShaker.Begin(btnMail.gameObject);
            }
            else
            {
                btnMail.spriteReminder.SetActive(false);
                ReminderShaker.End(btnMail.gameObject);
            }

            ShowBottomRightSwitchReminder();
        }

        void ShowHeroReminder()
        {
            // The hero button only shakes or stops here; unlike the other buttons no red-dot
            // sprite is toggled.
            if (HeroUtil.CheckHerosRedPoint())
            {
                ReminderShaker.Begin(btnHero.gameObject);
            }
            else
            {
                ReminderShaker.End(btnHero.gameObject);
            }
        }

        void ShowBottomRightSwitchReminder()
        {
            // The bottom-right toggle dot is on when any of the official rank, god weapon, mail or
            // social dots is active. It reads their activeSelf, so callers must set those dots
            // first.
            bool show = false;
            if (!show)
                show = btnOfficialRank.spriteReminder.activeSelf;
            if (!show)
                show = btnGodWeapon.spriteReminder.activeSelf;
            if (!show)
                show = btnMail.spriteReminder.activeSelf;
            if (!show)
                show = btnSocial.spriteReminder.activeSelf;
            bottomRightSwitchReminder.SetActive(show);
        }

        void ResetCopyReminder()
        {
            // The battle dot is on if any chapter has reminder tips in any of the five map
            // sub-types, or the world-boss or server team war proxy reports a reminder; the loop
            // stops at the first chapter that qualifies.
            bool show = false;
            List<ChapterInfo> chapterInfoList = MapProxy.instance.GetChapterInfoList();
            for (int i = 0, length = chapterInfoList.Count; i < length; i++)
            {
                ChapterInfo chapterInfo = chapterInfoList[i];
                if (chapterInfo.HasReminderTips(EMapSubType.Normal)
                    || chapterInfo.HasReminderTips(EMapSubType.Hard)
                    || chapterInfo.HasReminderTips(EMapSubType.Epic)
                    || chapterInfo.HasReminderTips(EMapSubType.Activity)
                    || chapterInfo.HasReminderTips(EMapSubType.GodChallenge))
                {
                    show = true;
                    break;
                }
            }

            // Ex食堂 有兑换次数
            show |= WorldBossProxy.instance.MainUIReminder;

            //服务器百人战 有本服的战报
            show |= ServerTeamWarController.instance.ShowReminder;

            copyReminder.gameObject.SetActive(show);
        }

        void ShowSocialReminder()
        {
            // The social dot is on when any of the three FriendProxy reminder flags is set; the
            // bottom-right aggregate is then recomputed from it.
            btnSocial.spriteReminder.SetActive(FriendProxy.instance.HasReminerApply | FriendProxy.instance.HasReminerGive | FriendProxy.instance.HasReminerRecv);
            
            ShowBottomRightSwitchReminder();
        }

        void ShowLotteryReminder()
        {
            btnLottery.spriteReminder.SetActive(LotteryUtil.CheckRecruit());
        }

        void ShowEmbattleReminder()
        {
            List<uint> formationList = GameProxy.instance.GetFormation(ESortieHeroType.maze);
            List<uint> supportList = GameProxy.instance.GetSupportFormation(ESortieHeroType.maze);
            // The formation dot is on when either the sortie slots or the support slots of the
            // maze formation have both an unused hero and an empty slot.
            bool show = ArrangeHeroUtil.HasUnusedHeroAndEmptySlot(formationList, supportList, ESortieHeroType.maze, EArrangeHeroType.Sortie)
                || ArrangeHeroUtil.HasUnusedHeroAndEmptySlot(formationList, supportList, ESortieHeroType.maze, EArrangeHeroType.Support);
            if (show)
            {
                btnEmbattle.spriteReminder.SetActive(true);
                ReminderShaker.Begin(btnEmbattle.gameObject);
            }
            else
            {
                btnEmbattle.spriteReminder.SetActive(false);
                ReminderShaker.End(btnEmbattle.gameObject);
            }
        }

        void SetLevelHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHeroInfo)
        {
            ShowHeroReminder();
        }

        void Proc_AddItem(List<ItemInfo> listItemInfo)
        {
            // The list argument is not read; both dots are recomputed from ItemProxy state. The
            // bag dot shows when a hero soul can combine, a consumable exists, or a chip on the
            // consume page can combine; the equip-bag dot shows when a chip on the equip page can
            // combine.
            ShowHeroReminder();
            RecycleReminder();

            if (ItemProxy.instance.HasHeroSoulCanCombine() || ItemProxy.instance.HasConsumeItem() || ItemProxy.instance.HasChipCanCombineByPage((int)EItemPageType.Consume))
            {
                btnBag.spriteReminder.SetActive(true);
                ReminderShaker.Begin(btnBag.gameObject);
            }
            else
            {
                btnBag.spriteReminder.SetActive(false);
                ReminderShaker.End(btnBag.gameObject);
            }
            if (ItemProxy.instance.HasChipCanCombineByPage((int)EItemPageType.Equip))
            {
                btnEquipBag.spriteReminder.SetActive(true);
                ReminderShaker.Begin(btnEquipBag.spriteReminder);
            }
            else
            {
                btnEquipBag.spriteReminder.SetActive(false);
                ReminderShaker.End(btnEquipBag.spriteReminder);
            }
        }

        void Proc_RemoveItem(List<ItemInfo> listItemInfo)
        {
            // Same recomputation as Proc_AddItem, run after items are removed.
            ShowHeroReminder();
            RecycleReminder();

            if (ItemProxy.instance.HasHeroSoulCanCombine() || ItemProxy.instance.HasConsumeItem() || ItemProxy.instance.HasChipCanCombineByPage((int)EItemPageType.Consume))
            {
                btnBag.spriteReminder.SetActive(true);
                ReminderShaker.Begin(btnBag.gameObject);
            }
            else
            {
                btnBag.spriteReminder.SetActive(false);
                ReminderShaker.End(btnBag.gameObject);
            }
            if (ItemProxy.instance.HasChipCanCombineByPage((int)EItemPageType.Equip))
            {
                btnEquipBag.spriteReminder.SetActive(true);
                ReminderShaker.Begin(btnEquipBag.spriteReminder);
            }
            else
            {
                btnEquipBag.spriteReminder.SetActive(false);
                ReminderShaker.End(btnEquipBag.spriteReminder);
            }
        }

        void OnChangeEasyLotteryTimesHandler()
        {
            ShowLotteryReminder();
        }

        void OnChangeRecoverTimeHandler()
        {
            ShowLotteryReminder();
        }

        void AddHeroHandler(HeroInfo heroInfo)
        {
            // Null hero events are ignored; otherwise the equip tip, hero dot and formation dot
            // are recomputed, since the hero roster feeds all three.
            if (heroInfo == null)
                return;
            InitEquipTip();
            ShowHeroReminder();
            ShowEmbattleReminder();
        }

        void RemoveHeroHandler(ulong guid)
        {

            // Removal refreshes the same three elements as AddHeroHandler.
            InitEquipTip();
            ShowHeroReminder();
            ShowEmbattleReminder();
        }

        void AddEquipHandler(EquipNewInfo equip)
        {
            // Null equipment events are ignored; otherwise the equip tip and hero dot are
            // recomputed.
            if (equip == null)
                return;
            InitEquipTip();
            ShowHeroReminder();
        }


        void FitOutEquipHandler(ulong heroID, EquipNewInfo equip)
        {
            // On equipping, refreshes the equip tip, the hero dot and, for maze-formation heroes,
            // the power label, then floats a text of the bonuses. Flat and percentage bonuses from
            // five sources (master, equipment fate, strengthen level, refine level and suit) are
            // summed, and the text collects the master type line, the fate text and the suit text
            // ahead of the summed property description.
            if (equip == null)
                return;
            InitEquipTip();
            ShowHeroReminder();
            HeroInfo heroInfo = HeroProxy.instance.GetHero(heroID);
            // A missing hero stops here, after the tip and dot refresh but before power and the
            // floating text.
            if (heroInfo == null)
                return;
            if (GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains((uint)heroID))
            {
                SetPlayerPower();
            }
            // Taken before SetSuitInfo runs and later passed to GetSuitPrompt as the old suit
            // state, so this line must stay above SetSuitInfo.
            Dictionary<uint, uint> oldSuitDic = heroInfo.ActivateSuitIdDic;
            heroInfo.SetSuitInfo();

            List<PropertyData> propertyAdditionList;
            List<PropertyData> propertyPercentList;
            // curPD sums flat additions and percentPD sums percentage additions; each source list
            // is first passed through TidyPropertyAddtionList.
            PropertyData curPD = new PropertyData();
            PropertyData percentPD = new PropertyData();
            string str = string.Empty;

            string textType; // 属性说明的类型, 如果是 "", 则表示不要多这一行.
            string resStr; // 属性相关的文字
            string resFataDetailsWord;

            // 大师
            UIUtil.PromptMaster(heroInfo, out propertyAdditionList, out propertyPercentList, out textType);
            if (!string.IsNullOrEmpty(textType))
            {
                str += textType + "\n";
            }
            curPD += UIUtil.TidyPropertyAddtionList(propertyAdditionList);
            percentPD += UIUtil.TidyPropertyAddtionList(propertyPercentList);
            // 装备宿命属性
            resFataDetailsWord = string.Empty;
            resFataDetailsWord = UIUtil.GetFataDetailByEquip(heroInfo, equip.Data, out propertyAdditionList, out propertyPercentList);
            curPD += UIUtil.TidyPropertyAddtionList(propertyAdditionList);
            percentPD += UIUtil.TidyPropertyAddtionList(propertyPercentList);
            if (!string.IsNullOrEmpty(resFataDetailsWord))
            {
                str += resFataDetailsWord;
            }
            // 装备强化等级属性
            EquipNewUtil.GetEquipFitStrengthenPropertyAddition(equip, out propertyAdditionList, out propertyPercentList);
            curPD += UIUtil.TidyPropertyAddtionList(propertyAdditionList);
            percentPD += UIUtil.TidyPropertyAddtionList(propertyPercentList);
            // 装备精炼属性
            EquipNewUtil.GetEquipFitRefinePropertyAddition(equip, out propertyAdditionList, out propertyPercentList);
            curPD += UIUtil.TidyPropertyAddtionList(propertyAdditionList);
            percentPD += UIUtil.TidyPropertyAddtionList(propertyPercentList);
            // suit
            UIUtil.GetSuitPrompt(oldSuitDic, heroInfo, out propertyAdditionList, out propertyPercentList, out resStr);
            curPD += UIUtil.TidyPropertyAddtionList(propertyAdditionList);
            percentPD += UIUtil.TidyPropertyAddtionList(propertyPercentList);
            if (!string.IsNullOrEmpty(resStr))
            {
                str += resStr + "\n";
            }
            str += UIUtil.GetPropertyDataDescribe(curPD, percentPD, false);
            // The floating text is shifted left by 220 while the hero window is open, otherwise it
            // is centred horizontally.
            Alert.FlyWordsProperty(str, new Vector3(UIMgr.instance.IsOpening(HeroView.PrefabPath) ? -220 : 0, 0), 24, new Color32(192, 237, 11, 255), new Color32(0, 0, 0, 255));

        }

        void UnEquipHandler(ulong heroID, EquipNewInfo equip)
        {
            // Null equipment events are ignored; otherwise the equip tip and hero dot are
            // recomputed.
            if (equip == null)
                return;
            InitEquipTip();
            ShowHeroReminder();
        }

        void RemoveEquipHandler(ulong guid, EquipNewInfo equip)
        {
            if (equip == null)
                return;
            InitEquipTip();
            ShowHeroReminder();
        }

        void EasyTouch_On_SimpleTap(Gesture gesture)
        {
            // Taps are ignored during new-hand guidance or while a function-open guide is pending.
            // Otherwise the tap may close sub-menus and then posts the user-operation notification
            // that restarts the finger timer.
            if (NewHand.Model.NewHandProxy.instance.InNewHand || NewHand.Model.NewHandProxy.instance.CurrentFunctionOpenName != string.Empty)
                return;

            TouchIsInSubMenuArea(gesture);
            if (Facade.Instance != null)
                Facade.Instance.SendNotification("NOTIFICATION_USER_OPERATION");
        }

        bool TouchIsInSubMenuArea(Gesture gesture)
        {
            // Taps inside any of the three toggle buttons return false and close nothing, so the
            // button's own click handler does the toggling instead of the tap closing the menu
            // first.
            if (gesture.IsInRect(rectRBMenuButton) || gesture.IsInRect(rectLTMenuButton) || gesture.IsInRect(rectShopMenuButton))
                return false;

            // An open menu closes when the tap falls outside its panel rect. Shop is checked
            // first, then bottom-right, then top-left, and the method returns right after closing
            // the shop or bottom-right menu, so one tap closes at most one of those two. With no
            // menu open it returns true.
            if (goShopSubMenu.activeSelf || goBottomRightSubMenu.activeSelf || goBottomTopLeftSubMenu.activeSelf)
            {
                if (goShopSubMenu.activeSelf)
                {
                    if (!gesture.IsInRect(rectShopMenu))
                    {
                        goShopSubMenu.SetActive(false);
                        return true;
                    }
                }

                if (goBottomRightSubMenu.activeSelf)
                {
                    if (!gesture.IsInRect(rectRBMenu))
                    {
                        // The toggle is rotated back before the menu hides, as in ClickShop.
                        ShowBottomRightSwitchPanel(false);
                        goBottomRightSubMenu.SetActive(false);
                        return true;
                    }
                }
                if (goBottomTopLeftSubMenu.activeSelf)
                {
                    if (!gesture.IsInRect(rectLTMenu))
                    {
                        goBottomTopLeftSubMenu.SetActive(false);
                    }
                }

                return false;
            }
            return true;
        }

        void ShowActivityHandle()
        {
            // Acts only when the activity function is open. With no client activities it hides the
            // dot, stops the shake and requests activity data; otherwise the dot follows
            // CanActivityGetReward, the button shakes, and activity type 7, when present, also
            // refreshes the first-recharge button and its dot.
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Activity))
            {
                if (ActivityProxy.instance.GetClientActivityCount() == 0)
                {
                    activityReminder.gameObject.SetActive(false);
                    ReminderShaker.End(btnActivity.gameObject);
                    ActivityController.instance.RequestAcvityData(false);
                }
                else
                {
                    activityReminder.gameObject.SetActive(ActivityProxy.instance.CanActivityGetReward());
                    ReminderShaker.Begin(btnActivity.gameObject);
                    ClientActivity act = ActivityProxy.instance.GetClientActivityByType(7);
                    if (act != null)
                        RefreshFirstPayHideHandler();
                    RefreshFirstPayReminderHandler(act);
                }
            }
        }

        void ResetBtnParent(UIButton btn, bool showBtn)
        {
            // Shown buttons are parented to the grid at sibling index 0, so they come first;
            // hidden ones move to the grid's parent so the grid no longer lays them out. Parenting
            // keeps local values, the local position is reset to zero, and the grid is
            // repositioned after every call.
            if (showBtn)
            {
                btn.transform.SetParent(tableTopRight.transform, false);
                btn.transform.SetSiblingIndex(0);
            }
            else
            {
                btn.transform.SetParent(tableTopRight.transform.parent.transform, false);
            }
            btn.transform.localPosition = Vector3.zero;
            btn.gameObject.SetActive(showBtn);
            tableTopRight.Reposition();
        }

        void UpdateSevendaysDataHandler(uint id)
        {
            // The id argument is not read; the server type is always refreshed, and each
            // individual type only when the individuality list has an entry for it.
            List<int> onlyIdList = SevendaysAwardProxy.instance.GetIndividualityList();
            UpdateSevenDaysDataHandler(SevenDayType.Server);
            if (onlyIdList.Count > 0)
                UpdateSevenDaysDataHandler(SevenDayType.IndividualityOne);
            if (onlyIdList.Count > 1)
                UpdateSevenDaysDataHandler(SevenDayType.IndividualityTwo);
        }

        public void UpdateSevenDaysDataHandler(SevenDayType viewType)
        {
            // Closed types are skipped entirely. The type maps to index 0, 1 or 2 in both
            // btn7DayUnits and sevendaysReminder; more than 0 tip days shows the dot and shakes
            // the button, 0 hides and stops it.
            if (SevendaysAwardProxy.instance.closeSevenday[viewType])
            {
                return;
            }

            byte days = SevendaysAwardProxy.instance.GetTipsDays(viewType);
            int index = 0;
            switch (viewType)
            {
                case SevenDayType.Server:
                    index = 0;
                    break;
                case SevenDayType.IndividualityOne:
                    index = 1;
                    break;
                case SevenDayType.IndividualityTwo:
                    index = 2;
                    break;
            }
            if (days > 0)
            {
                sevendaysReminder[index].gameObject.SetActive(true);
                ReminderShaker.Begin(btn7DayUnits[index].gameObject);
            }
            else
            {
                sevendaysReminder[index].gameObject.SetActive(false);
                ReminderShaker.End(btn7DayUnits[index].gameObject);
            }
        }

        void UpdateRechargeReminder(RechargeShopGoodsInfo rechargeShopGoodsInfo)
        {
            // Adapter with the recharge-shop event's signature; it forwards as a VipLevel change
            // so the VIP gift dot is re-evaluated.
            UpdateRechargeReminder(EBaseResType.VipLevel, 0, 0);
        }

        void UpdateRechargeReminder(EBaseResType eBaseResType, uint oldValue = 0, uint newValue = 0)
        {
            // Only VIP level and player level changes re-evaluate the VIP gift dot; every other
            // resource change from setBaseResHandler is ignored.
            if (eBaseResType == EBaseResType.VipLevel || eBaseResType == EBaseResType.Level)
            {
                rechargeReminder.gameObject.SetActive(RechargeShopProxy.instance.CanBuyVipGift());
            }
        }

        void RefreshOfficialRankReminder(List<ItemInfo> listItemInfo)
        {
            // OfficialRankController sets the official-rank dot; the bottom-right aggregate that
            // reads it is recomputed afterwards.
            OfficialRankController.RefreshOfficialRankReminder(btnOfficialRank.spriteReminder);
            ShowBottomRightSwitchReminder();
        }

        void OnSetFormationListHandler(List<uint> formationList, ESortieHeroType type)
        {
            // Only the maze formation matters here; main and support list changes both arrive
            // through this handler.
            if (type == ESortieHeroType.maze)
            {
                InitEquipTip();
                ShowHeroReminder();
                SetPlayerPower();
                ShowEmbattleReminder();
            }
        }

        void OnChangeFormationHandler(List<uint> heroIDList)
        {
            // Per-hero formation changes only re-evaluate the formation dot.
            ShowEmbattleReminder();
        }

        void RefreshHasExploitRewardToReceiveReminderHandler()
        {
            ResetCopyReminder();
        }

        void DailyRefreshReminder()
        {
            ResetCopyReminder();
        }

        void DailyOnLinePrizeRefreshHandler()
        {
            // Restarts the 3-second online-prize poll that PrizeTimeUpdate cancels once every
            // prize has been collected.
            InvokeRepeating("PrizeTimeUpdate", 0, 3);
        }

        void RecycleReminder()
        {
            // The recycle dot follows RecycleUtil.CheckRecycleReminder; it is re-evaluated at
            // start and on every item add or remove.
            btnRecycle.spriteReminder.SetActive(RecycleUtil.CheckRecycleReminder());
        }

        void RefreshGuildReminder()
        {
            btnArmyGroup.spriteReminder.SetActive(GuildProxy.instance.ShowMainReminder);
        }

        void RefreshGodWeaponReminder()
        {
            btnGodWeapon.spriteReminder.SetActive(GodWeaponProxy.instance.ShowMainReminder);
            ShowBottomRightSwitchReminder();
        }

        void UpdateSignInfo()
        {
            ShowSigninReminder();
        }

        public void GetChapterRewardSuccessHandler(uint chapterID, uint chestIndex)
        {
            ResetCopyReminder();
        }

        void CloseSevendayHandler(SevenDayType viewType)
        {
            // Takes the seven-day button of the given type out of the grid when the proxy marks
            // that type closed; open types are left where they are.
            if (SevendaysAwardProxy.instance.closeSevenday[viewType])
            {
                switch (viewType)
                {
                    case SevenDayType.Server:
                        ResetBtnParent(btn7DayUnits[0], false);
                        break;
                    case SevenDayType.IndividualityOne:
                        ResetBtnParent(btn7DayUnits[1], false);
                        break;
                    case SevenDayType.IndividualityTwo:
                        ResetBtnParent(btn7DayUnits[2], false);
                        break;
                }
            }
        }

        void InitWords()
        {
            // 活动
            btnActivity.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10020001);
            // 领取
            btnStrongActivity.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10020057);
            // 征战天下
            btnCopy.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10020012);
            // 充值
            btnCharge.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10020015);
            // 7天
            btn7DayUnits[0].GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10020016);
            // 神秘
            btnSecret.GetComponentsInChildren<UILabel>(true)[0].text = Language.GetLanguageById(10020026);
            // 7天
            for (int i = 0; i < btn7DayUnits.Count; i++)
            {
                // Index 0 already received its own label above; every other seven-day button gets
                // the shared individual label.
                if (i == 0)
                {
                    continue;
                }
                btn7DayUnits[i].GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10020056);
            }
            // 系统
            systemLabel.text = Language.GetLanguageById(10020020);
            // Default first-recharge text; RefreshFirstPayHideHandler may replace it later.
            firstRechargeLable.text = Language.GetLanguageById(137000080);
        }

        private void InitPlayerInfo()
        {
            PlayerInfo player = GameProxy.instance.PlayerInfo;
            nameLabel.text = player.ColorName;
            uint vipLevel = GameProxy.instance.GetBaseRes(EBaseResType.VipLevel);
            bool isVip = vipLevel != 0;
            // Same VIP badge rule as the VipLevel case in SetBaseResHandler.
            vipSprite.gameObject.SetActive(isVip && GameProxy.instance.ShowVip());
            SetVIPLevelSprite(vipLevel, vipLevelDecade, vipLevelUnit);
            levelLabel.text = player.GetBaseRes(EBaseResType.Level).ToString();

            UpdateExpBar();
            tiLiLabel.text = string.Format("{0}/{1}", player.GetBaseRes(EBaseResType.TiLi), player.GetBaseRes(EBaseResType.TiLiMax));
            goldLabel.text = UIUtil.ParseResCount((long)player.GetBaseRes(EBaseResType.Gold));
            diamondLabel.text = UIUtil.ParseResCount((long)player.GetBaseRes(EBaseResType.Diamond));
        }

        private void SetPlayerPower()
        {
            // Power is read from PlayerInfo.PlayerEffect, shortened by ParseResCount and placed
            // into language string 10020101.
            long effect = GameProxy.instance.PlayerInfo.PlayerEffect;
            power.text = Language.GetLanguageById(10020101, UIUtil.ParseResCount(effect));
        }

        private void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite)
        {
            // Below 10 only the decade sprite is used and shows the whole level, so 7 gives icon 7
            // with the unit sprite hidden. From 10 up both sprites are shown, the decade sprite
            // with icon 1 and the unit sprite with level % 10, so 12 gives icons 1 and 2.
            if (level < 10)
            {
                unitSprite.gameObject.SetActive(false);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(level);
            }
            else if (level >= 10)
            {
                decadeSprite.gameObject.SetActive(true);
                unitSprite.gameObject.SetActive(true);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(1);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level % 10);
            }
        }



        public void ClickActivity()
        {
            HideAllSubMenus(null);
            UIUtil.OpenActivityView();
        }

        public void ClickStrong()
        {
            HideAllSubMenus(null);
            UIMgr.instance.Open(StrongActivityMainView.PrefabPath);
        }

        public void ClickTiLi()
        {
            HideAllSubMenus(null);
            // Opens the buy-resource tips for a fixed item id instead of a function window.
            GameResData data = new GameResData();
            data.eGameResType = EGameResType.ITEM;
            data.subId = 121000060;
            BuyGameResTipsView view = UIMgr.instance.Open<BuyGameResTipsView>("ui/alert/buy_game_res_tips_view");
            string str = Language.GetLanguageById(10100575);
            view.SetInfo(str, data);
        }

        public void ClickGold()
        {
            HideAllSubMenus(null);
            GameProxy.instance.OpenFunctionWindow(FunctionType.RechargeItem, 29);
        }

        public void ClickDiamond()
        {
            HideAllSubMenus(null);
            // Opens only when the recharge function is open. Outside guidance the first-recharge
            // icon type picks the window, with Null opening the recharge shop; during guidance the
            // recharge shop always opens.
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge))
            {
                if (NewHand.Model.NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHand.Model.NewHandProxy.instance.InNewHand)
                {
                    var fType = FirstRechargeProxy.instance.GetFirstRechargeIconType();
                    switch (fType)
                    {
                        case EFirstRechargeType.Null:
                            UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                            break;
                        case EFirstRechargeType.ActivityFirstRecharge:
                            UIMgr.instance.Open(RechargeFirstPayView.PrefabPath);
                            break;
                        case EFirstRechargeType.TaiwanFirstRecharge:
                            UIMgr.instance.Open(FirstRecahrgeMainView.PrefabPath);
                            break;
                        case EFirstRechargeType.GlobalFirstRecharge:
                            UIMgr.instance.Open(RechargeFirstPayOtherView.PrefabPath);
                            break;
                    }
                }
                else
                {
                    UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                }
            }
        }

        public void ClickPlayerPhoto()
        {
            HideAllSubMenus(null);
            UIMgr.instance.Open(PlayerInfoView.m_strPrefabPath);
        }

        public void ClickCharge()
        {
            HideAllSubMenus(null);
            // Same routing as ClickDiamond.
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge))
            {
                if (NewHand.Model.NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHand.Model.NewHandProxy.instance.InNewHand)
                {
                    var fType = FirstRechargeProxy.instance.GetFirstRechargeIconType();
                    switch (fType)
                    {
                        case EFirstRechargeType.Null:
                            UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                            break;
                        case EFirstRechargeType.ActivityFirstRecharge:
                            UIMgr.instance.Open(RechargeFirstPayView.PrefabPath);
                            break;
                        case EFirstRechargeType.TaiwanFirstRecharge:
                            UIMgr.instance.Open(FirstRecahrgeMainView.PrefabPath);
                            break;
                        case EFirstRechargeType.GlobalFirstRecharge:
                            UIMgr.instance.Open(RechargeFirstPayOtherView.PrefabPath);
                            break;
                    }
                }
                else
                {
                    UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                }
            }
        }

        public void Click7Day()
        {
            HideAllSubMenus(null);
            if (GameProxy.instance.FunctionIsOpen(FunctionType.SevendaysGift))
            {
                SevendaysAwardView view = UIMgr.instance.Open<SevendaysAwardView>(SevendaysAwardView.PrefabPath);
                view.viewType = SevenDayType.Server;
            }
        }

        public void ClickUnit(uint index)
        {
            HideAllSubMenus(null);
            if (GameProxy.instance.FunctionIsOpen(FunctionType.SevendaysUnit))
            {
                SevendaysAwardView view = UIMgr.instance.Open<SevendaysAwardView>(SevendaysAwardView.PrefabPath);
                // The index argument is cast straight to SevenDayType, so the value each button
                // passes must match that enum.
                view.viewType = (SevenDayType)index;
            }
        }

        void ShowBottomRightSwitchPanel(bool playForward)
        {
            // Opening rotates from 0 to -180 degrees and closing from -180 to -360, both played
            // forward from a reset start, so each open and close pair turns the button one full
            // turn in the same direction.
            TweenRotation t = btnRBMenu.transform.transform.GetComponent<TweenRotation>();
            if (playForward)
            {
                t.from = new Vector3(0f, 0f, 0f);
                t.to = new Vector3(0f, 0f, -180f);
                t.ResetToBeginning();
                t.PlayForward();
            }
            else
            {
                t.from = new Vector3(0f, 0f, -180f);
                t.to = new Vector3(0f, 0f, -360f);
                t.ResetToBeginning();
                t.PlayForward();
            }
        }

        public void ClickCopy()
        {
            // Records whether the guide finger was showing when this button was pressed, before
            // the battle-type selector opens.
            if (BaseView.shouldShowFinger)
            {
                isOnFingerClick = true;
            }
            else
            {
                isOnFingerClick = false;
            }

            HideAllSubMenus(null);
            UIUtil.OpenSelectBattleTypeView(null);
        }

        public void ClickChat()
        {
            HideAllSubMenus(null);
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Chatting))
            {
                ChatView view = UIMgr.instance.Open<ChatView>(ChatView.PrefabPath);
                view.SetWorldChat();
            }
        }

        public void ClickArmyGroup()
        {
            HideAllSubMenus(null);
            UIUtil.OpenGuildView();
        }

        public void ClickFirstRecharge()
        {
            HideAllSubMenus(null);
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Activity))
            {
                // Any icon type other than the two named ones below, including Null, opens the
                // activity first-recharge view.
                var fType = FirstRechargeProxy.instance.GetFirstRechargeIconType();
                switch (fType)
                {
                    case EFirstRechargeType.ActivityFirstRecharge:
                        UIMgr.instance.Open(RechargeFirstPayView.PrefabPath);
                        break;
                    case EFirstRechargeType.TaiwanFirstRecharge:
                        UIMgr.instance.Open(FirstRecahrgeMainView.PrefabPath);
                        break;
                    case EFirstRechargeType.GlobalFirstRecharge:
                        UIMgr.instance.Open(RechargeFirstPayOtherView.PrefabPath);
                        break;
                    default:
                        UIMgr.instance.Open(RechargeFirstPayView.PrefabPath);
                        break;
                }
            }
        }

        public void ClickChargeActivity()
        {
            HideAllSubMenus(null);
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge_Activity))
                UIMgr.instance.Open<ChargeActivityMainView>(ChargeActivityMainView.PrefabPath);
        }

        public void CloseHandler()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void ClickSettings()
        {
            HideAllSubMenus(null);
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Setting))
                UIMgr.instance.Open<SettingView>(SettingView.m_strPrefabPath);
        }

        public void ClickNewShare()
        {
            HideAllSubMenus(null);
            UIMgr.instance.Open<NewShareView>("ui/new_share/new_share_view");
        }

        public void ShowChatBtn(bool show)
        {
            // SetActive is called only when the requested state differs from the button's current
            // state in the hierarchy.
            if (show != btnChat.gameObject.activeInHierarchy)
                btnChat.gameObject.SetActive(show);
        }

        public void InitEquipTip()
        {
            // Skipped during new-hand guidance. The maze formation heroes are checked; when
            // CheckHeroListIsHaveEquip returns true the tip hides, otherwise its out values,
            // stored in hero and equipNewInfo, fill the tip with icons, names coloured by quality
            // and star level, and the quality effect.
            if (NewHand.Model.NewHandProxy.instance.InNewHand)
            {
                return;
            }
            List<HeroInfo> list = HeroProxy.instance.GetHeroesList(GameProxy.instance.GetFormation(ESortieHeroType.maze));

            effect.Init();
            if (HeroUtil.CheckHeroListIsHaveEquip(list, out hero, out equipNewInfo))
            {
                equipTip.SetActive(false);
            }
            else
            {
                // Missing hero or equipment data returns early and leaves the tip's visibility as
                // it was.
                if (hero == null || hero.data == null)
                    return;
                if (equipNewInfo == null || equipNewInfo.Data == null)
                    return;


                //装备tips
                equipTip.SetActive(true);
                GameResData equipData = new GameResData();
                equipData.subId = equipNewInfo.Data.newEquipID;
                equipData.eGameResType = EGameResType.EQUIP;
                equipData.count = 0;

                GameResData heroData = new GameResData();
                heroData.subId = hero.data.id;
                heroData.eGameResType = EGameResType.HERO;
                heroData.count = 0;


                GameResBigView equipview = GameResUtil.GetBaseResBigView(equipIconRoot, true);
                equipview.Scale = 60f;
                equipview.GameResData = equipData;

                GameResBigView heroview = GameResUtil.GetBaseResBigView(heroIconRoot, true);
                heroview.Scale = 60f;
                heroview.GameResData = heroData;

                this.equipNewTipLable.text = Language.GetLanguageById(10020030);
                this.equipBtnLable.text = Language.GetLanguageById(10020031);
                effect.Show(equipNewInfo.Data.quality);
                effect.transform.localScale = new Vector3(0f, 0f);
                this.equipNewName.text = Language.GetLanguageById(equipNewInfo.Data.equipName);
                this.equipNewName.color = GameUtil.GetColorByQuality(equipNewInfo.Data.quality);
                this.heroName.text = hero.RealName;
                this.heroName.color = GameUtil.GetColorByHeroStar(hero.StarLevel);
            }
        }

        public void QuickGetEquip()
        {
            // Uses the pair stored by the last InitEquipTip and does nothing if either is missing;
            // the hero guid is cast to uint for DoOutfitEquip.
            if (hero == null || hero.data == null)
                return;
            if (equipNewInfo == null || equipNewInfo.Data == null)
                return;
            EquipNewController.instance.DoOutfitEquip((uint)hero.guid, equipNewInfo.Guid);
        }
        #region OnlineReward

        public void PrizeTimeUpdate()
        {
            // Runs every 3 seconds. While some online prize is uncollected, the dot shows if any
            // reward entry is collectable; once all are collected the button hides and the polling
            // stops. Either way the top-left aggregate is recomputed from the sub-button dots.
            btnDailyPrize.spriteReminder.SetActive(false);
            if (!CheckAllOnlinePrize())
            {
                List<OnlineRewardInfo> list = GameProxy.instance.OnlineRewardInfoList;
                if (list != null)
                {
                    for (int i = 0, length = list.Count; i < length; i++)
                    {
                        if (list[i].IsCanGet)
                        {
                            btnDailyPrize.spriteReminder.SetActive(true);
                            break;
                        }
                    }
                }
            }
            else
            {
                btnDailyPrize.gameObject.SetActive(false);
                CancelInvoke("PrizeTimeUpdate");
            }

            RefreshLTSubMenuReminder();
        }

        bool CheckAllOnlinePrize()
        {
            List<PrizeInfo> list = GameProxy.instance.GetPrizeInfo(ePrizeGet.ePrizeGet_OnlineGift);
            bool res = true;
            // Returns false while the prize list is missing or shorter than the online reward
            // table, and otherwise true only if no entry has got equal to 0. With 5 table entries
            // and 5 prize entries of which one has got 0, the result is false.
            if (list == null || list.Count < OnlineRewardData.GetOnlineRewardDataDic().Count)
                return false;
            for (int i = 0, length = list.Count; i < length; i++)
            {
                if (list[i].got == 0)
                    res = false;
            }
            return res;
        }

        #endregion

        void RefreshAllShopReminder()
        {
            // Each shop dot comes from ShopProxy.CheckReminder, the two cross-server dots are
            // forced off, and the main shop dot then follows AllShopReminder.
            btnGeneralShop.spriteReminder.SetActive(ShopProxy.instance.CheckReminder(FunctionType.GeneralShop));
            btnArenaShop.spriteReminder.SetActive(ShopProxy.instance.CheckReminder(FunctionType.ArenaShop));
            btnCrusadeShop.spriteReminder.SetActive(ShopProxy.instance.CheckReminder(FunctionType.CrusadeShop));
            btnGuildShop.spriteReminder.SetActive(ShopProxy.instance.CheckReminder(FunctionType.GuildShop));
            btnRebelArmyShop.spriteReminder.SetActive(ShopProxy.instance.CheckReminder(FunctionType.RebelArmyShop));
            btnRechargeShop.spriteReminder.SetActive(false); // 跨服战没有红点
            btnCrossServerShop.spriteReminder.SetActive(false); // 跨服战没有红点
            RefreshShopReminder();
        }

        void RefreshShopReminderByFunc(uint func, bool show)
        {
            // Sets one shop's dot from an event: func is cast to FunctionType, values with no case
            // do nothing, and the CrossServerShop case turns its dot off whatever show is. The
            // main shop dot is not recomputed here.
            switch ((FunctionType)func)
            {
                case FunctionType.GeneralShop:
                    btnGeneralShop.spriteReminder.SetActive(show);
                    break;
                case FunctionType.ArenaShop:
                    btnArenaShop.spriteReminder.SetActive(show);
                    break;
                case FunctionType.CrusadeShop:
                    btnCrusadeShop.spriteReminder.SetActive(show);
                    break;
                case FunctionType.GuildShop:
                    btnGuildShop.spriteReminder.SetActive(show);
                    break;
                case FunctionType.RebelArmyShop:
                    btnRebelArmyShop.spriteReminder.SetActive(show);
                    break;
                case FunctionType.ServerTeamWarShop:
                    btnServerTeamWarShop.spriteReminder.SetActive(show);
                    break;
                case FunctionType.CrossServerShop:
                    btnCrossServerShop.spriteReminder.SetActive(false);
                    break;
                case FunctionType.SpanServerShop:
                    btnRechargeShop.spriteReminder.SetActive(show);
                    break;
            }
        }

        void RefreshShopReminder()
        {
            // The main shop dot comes straight from ShopProxy.AllShopReminder rather than from the
            // sub-button dots.
            btnShop.spriteReminder.SetActive(ShopProxy.instance.AllShopReminder);
        }

        void RefreshLTSubMenuReminder()
        {
            // The top-left treasure button dot is on when any of the daily task, task, sign-in or
            // online prize dots is active; every method that sets one of those dots calls this
            // afterwards.
            bool show = false;
            if (!show)
                show = btnDailyTask.spriteReminder.activeSelf;
            if (!show)
                show = btnTask.spriteReminder.activeSelf;
            if (!show)
                show = btnSignIn.spriteReminder.activeSelf;
            if (!show)
                show = btnDailyPrize.spriteReminder.activeSelf;
            btnBWTreasures.spriteReminder.SetActive(show);
        }

        void OpenEverydayTaskTag()
        {
            // Sets the daily-task dot before the top-left aggregate reads it.
            btnDailyTask.spriteReminder.SetActive(true);
            RefreshLTSubMenuReminder();
        }

        void CloseEverydayTaskTag()
        {
            btnDailyTask.spriteReminder.SetActive(false);
            RefreshLTSubMenuReminder();
        }

        void ShowTaskReminder()
        {
            // Shows the task dot and shake, then recomputes the top-left aggregate that reads the
            // dot.
            btnTask.spriteReminder.SetActive(true);
            ReminderShaker.Begin(btnTask.gameObject);
            RefreshLTSubMenuReminder();
        }

        void HideTaskReminder()
        {
            btnTask.spriteReminder.SetActive(false);
            ReminderShaker.End(btnTask.gameObject);
            RefreshLTSubMenuReminder();
        }

        void ShowSigninReminder()
        {
            // The dot shows and the button shakes while today is not signed in; the top-left
            // aggregate is recomputed afterwards.
            if (!SignInProxy.instance.CurrDayIsSign)
            {
                btnSignIn.spriteReminder.SetActive(true);
                ReminderShaker.Begin(btnSignIn.gameObject);
            }
            else
            {
                btnSignIn.spriteReminder.SetActive(false);
                ReminderShaker.End(btnSignIn.gameObject);
            }


            RefreshLTSubMenuReminder();
        }
    }
}
