/*
 * Drives the recruit screen: a main view with easy and normal entries, selection panels opened by
 * type, result panels that clone a template per reward, and a model view for a recruited hero.
 * Start copies countdowns and remaining counts from LotteryProxy, builds the UI through
 * Initialize, subscribes to proxy and controller events, and starts a coroutine that redraws
 * prices and countdowns every half second. OnDestroy undoes those subscriptions and timers. While
 * no panel or preview is open, GenerateNewShowHero reschedules itself every five seconds to show a
 * random high-star hero. curLotteryType, set by ClickLotteryStateHandler, indexes the grid, title
 * and result panel arrays, and _dictClone maps each reward index to its clone for tips and the
 * model view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.Item.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Hero.Model;
using Zenlavio.Equip.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Helper;
using Zenlavio.Item.View;
using Zenlavio.Lottery.Controller;
using Zenlavio.Lottery.Model;
using Zenlavio.Lottery.View;
using Zenlavio.Mgr;
using Zenlavio.Notice.Model;
using Zenlavio.Recycle.View;
using Zenlavio.Tips.View;
using Zenlavio.UI;
using Zenlavio.Util;
using GameBase;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Hero;
using Zenlavio.Hero.View;

namespace Zenlavio.Lottery.View
{
    public class LotteryView : MonoBehaviour
    {
        /// <summary>
        /// These three values equal the texture names Start loads by literal path under texture/:
        /// the first two become button materials and the third becomes the model view's bottom
        /// texture.
        /// </summary>
        public const string EASY_BG = "zhaohuan_putong_bg_m";
        public const string NORMAL_BG = "zhaohuan_yingxiong_bg_m";
        public const string MODEL_BG = "chouka_mofazhen";

        /// <summary>
        /// RealClose passes this path to UIMgr.instance.Close to remove the view.
        /// </summary>
        public const string PrefabPath = "ui/lottery/lottery_view";

        public GameObject objEasy;
        public GameObject objNormal;
        public UIButton closeBtn;
        public GameObject core;
        /// <summary>
        /// Selection panels indexed by (int)eLotteryType. ClickLotteryStateHandler rejects any type
        /// at or past this array's length, and CallOne and CallTen hide entries 0 and 1.
        /// </summary>
        public GameObject[] selectInterface;
        /// <summary>
        /// Result panels indexed by curLotteryType. InstantiateObject and SetCallData show the one
        /// for the current type.
        /// </summary>
        public GameObject[] callInterface;
        /// <summary>
        /// Per-type grids that hold reward clones. InstantiateObject disables the grid for a single
        /// reward and places that reward by hand.
        /// </summary>
        public UIGrid[] grid;
        /// <summary>
        /// Hidden prototype for reward entries. Each clone's LotteryTemplate is fetched and used
        /// without a null check, so the template needs that component.
        /// </summary>
        public GameObject template;
        public UISprite easySprite;
        public UILabel easyDes;
        public UILabel easyPrice;
        public UILabel easyTime;
        public UILabel easyTimes;
        public UISprite normalSprite;
        public UILabel normalDes;
        public UILabel normalPrice;
        public UILabel normalTime;
        
        public UILabel recruitPreviewLabel;
        public UILabel recruitPreviewEquipNewLabel;
        public Transform showHeroRootTransfrom;
        public UITexture showHeroTexture;
        public UILabel showHeroNameLabel;
        public UILabel showHeroDesc;
        public StarView showHeroStarView;
        
        public UILabel hardDes;

        public UILabel c1Des;
        public UISprite c1OnePriceSprite;
        public UILabel c1OnePrice;
        public UILabel c1TenPrice;
        public UILabel c1BtnLabelOne;
        public UILabel c1BtnLabelTen;

        public UISprite c2OnePriceSprite;
        public UILabel c2Des;
        public UILabel c2OnePrice;
        public UILabel c2TenPrice;
        public UILabel c2BtnLabelOne;
        public UILabel c2BtnLabelTen;

        public UILabel c3Des;
        public UILabel c3OnePrice;
        /// <summary>
        /// Hot-hero icons set by SetHotHeroData. Their count caps how many hot ids that method
        /// accepts.
        /// </summary>
        public UISprite[] c3Icon;
        /// <summary>
        /// SetCallData fills these slots in reward-list order, so the list must not be longer than
        /// this array.
        /// </summary>
        public GameObject[] s3Icon;
        public UILabel c3BtnLabelOne;

        public UILabel s1OnePrice;
        public UILabel s1TenPrice;
        public UILabel s1BtnLabelOne;
        public UILabel s1BtnLabelTen;

        public UISprite s2OnePriceSprite;
        public UILabel s2OnePrice;
        public UILabel s2TenPrice;
        public UILabel s2BtnLabelOne;
        public UILabel s2BtnLabelTen;

        public UILabel s3OnePrice;
        public UILabel s3BtnLabelOne;

        public GameObject goShowModel;
        public GameObject goModel;
        public UILabel labelModelName;
        /// <summary>
        /// Star sprites of the model view. ShowModelInterface shows the first baseStar of them and
        /// hides the rest.
        /// </summary>
        public UISprite[] spriteStars;
        public UITable tableStars;
        public UILabel labelModelDes;
        public UILabel labelTransform;
        public GameObject goFxStartRecruit;
        public GameObject goFxRecruitHero;

        /// <summary>
        /// Buttons hidden by InstantiateObject while a result plays, and shown again by ShowBtn.
        /// </summary>
        public GameObject[] goBtn;
        /// <summary>
        /// Backgrounds hidden by InstantiateObject and shown again by Finish.
        /// </summary>
        public GameObject[] lotteryBg;
        public GameObject goDes;
        public GameObject goModelTrans;
        public GameObject goModelCloseBtn;

        public Transform m_textureHeroBGRoot;
        /// <summary>
        /// Collider of the model view background. It is disabled while the model intro plays and
        /// re-enabled once the close button has been tweened in.
        /// </summary>
        public BoxCollider boxShowModelBg;

        public UIButton[] btnOne;
        public UIButton[] btnTen;
        /// <summary>
        /// Per-type result titles indexed by curLotteryType. ShowTitle reveals the current one two
        /// seconds after a result starts.
        /// </summary>
        public UISprite[] spriteTitles;

        // 刷新剩余橙装次数
        public UILabel normalDescLabel;
        public UILabel hardDescLabel;
        public UILabel s2nextRareCountLabel;
        public UILabel s1nextRareCountLabel;
        public UILabel m_lbClickTips;
        public Transform titleLabelTA;
        public Transform titleLabelTB;
        public Transform titleLabelTC;

        public Transform easyLabelTitleT;
        public Transform easylLabelDescT;
        public Transform normalLabelTitleT;
        public Transform normalLabelDescT;

        public UITexture easyButtonBg;
        public UITexture normalButtonBg;
        public UITexture modelBottomBg;

        /// <summary>
        /// Supplies the configured prices for one and ten draws of each type. It is created in
        /// Initialize.
        /// </summary>
        private GameInfo _gameInfo;

        /// <summary>
        /// Heroes eligible for the rotating showcase, built by InitShowHeroDataList.
        /// </summary>
        private List<HeroData> _showHeroDataList;

        /// <summary>
        /// Type whose selection panel is open, or eLotteryType.Invalid when none is. It indexes
        /// grid, spriteTitles and callInterface, so every result method needs a valid type here.
        /// </summary>
        private eLotteryType curLotteryType;
        /// <summary>
        /// Local copy of the proxy's remaining easy count. RefreshTimesText and RefreshTimeText
        /// branch on whether it is above zero.
        /// </summary>
        private uint _easyLotteryTimes;
        /// <summary>
        /// Local copy of the proxy's countdowns: element 0 drives the easy entry and element 1 the
        /// normal entry. RefreshTimeText reads both, so the array needs at least two elements.
        /// </summary>
        private uint[] _recoverTime;

        /// <summary>
        /// Hot-lottery ids. Start first takes them from LotteryProxy, and InitHotLottery later
        /// replaces the contents in place.
        /// </summary>
        private List<uint> _hotLotteryList;

        /// <summary>
        /// Reward clones keyed by their index in the last reward list (0, 1, 2 and so on). The key
        /// matches each clone's name and its LotteryTemplate.iIndex.
        /// </summary>
        private Dictionary<int, GameObject> _dictClone;

        /// <summary>
        /// Index of the clone whose hero the model view shows, or -1 when none is shown.
        /// </summary>
        private int _iIndex;

        /// <summary>
        /// Gate checked by ClickLotteryStateHandler. CallOne and CallTen clear it only while their
        /// request call runs and set it back before returning.
        /// </summary>
        private bool _canClickCallBtn = true;

        public eLotteryType CurLotteryType { get { return curLotteryType; } }
        public uint EasyLotteryTimes { get { return _easyLotteryTimes; } set { _easyLotteryTimes = value; } }
        public uint[] RecoverTime { get { return _recoverTime; } set { _recoverTime = value; } }
        public GameObject easyReminder;
        public GameObject normalReminder;

        /// <summary>
        /// Diamond resource descriptor, used for price icons when no recruit item is held. Start
        /// builds it before Initialize because Initialize's RefreshTimeText reads it.
        /// </summary>
        private GameResData diamondGrd;

        /// <summary>
        /// Creates the collections before any callback can touch them, and blanks the countdown and
        /// count labels until the first refresh fills them.
        /// </summary>
        private void Awake()
        {
            _hotLotteryList = new List<uint>();
            _dictClone = new Dictionary<int, GameObject>();

            _iIndex = -1;

            this.easyTime.text = string.Empty;
            this.easyTimes.text = string.Empty;
            this.normalTime.text = string.Empty;
        }

        /// <summary>
        /// Order matters here. diamondGrd, RecoverTime and EasyLotteryTimes must be set before
        /// Initialize, because its RefreshTimesText and RefreshTimeText read them. The refresh loop
        /// and event handlers are attached only after the view is built.
        /// </summary>
        private void Start()
        {
            UIUtil.SetText(titleLabelTA, Language.GetLanguageById(10130024));
            UIUtil.SetText(titleLabelTB, Language.GetLanguageById(10130024));
            UIUtil.SetText(titleLabelTC, Language.GetLanguageById(10130024));

            UIUtil.SetText(easyLabelTitleT, Language.GetLanguageById(10130053));
            UIUtil.SetText(easylLabelDescT, Language.GetLanguageById(10130054));
            UIUtil.SetText(normalLabelTitleT, Language.GetLanguageById(10130051));
            UIUtil.SetText(normalLabelDescT, Language.GetLanguageById(10130052));

            diamondGrd = new GameResData();
            diamondGrd.eGameResType = EGameResType.RES;
            diamondGrd.subId = (uint)EBaseResType.Diamond;
            easyButtonBg.material = ResMgr.instance.Load<Material>("texture/zhaohuan_putong_bg_m");
            normalButtonBg.material = ResMgr.instance.Load<Material>("texture/zhaohuan_yingxiong_bg_m");
            modelBottomBg.mainTexture = ResMgr.instance.Load<Texture>("texture/chouka_mofazhen");

            this.RecoverTime = LotteryProxy.instance.RecoverTime;
            this.EasyLotteryTimes = LotteryProxy.instance.EasyLotteryTimes;

            Initialize();

            _hotLotteryList = LotteryProxy.instance.GetHotList();

            // Started by name so that OnDestroy can stop it with the same string.
            StartCoroutine("ShowRecoverTime");

            LotteryProxy.instance.recruitPreviewCloseHandler += OnRecruitPreviewClose;
            LotteryProxy.instance.changeRecoverTimeHandler += OnChangeRecoverTimeHandler;
            LotteryProxy.instance.changeEasyLotteryTimesHandler += OnChangeEasyLotteryTimesHandler;
            // LotterySuccessHandler refreshes the rare-drop counters whenever box info updates,
            // and the request on the next line asks for that info.
            LotteryController.instance.updateBoxInfoDelegate += LotterySuccessHandler;
            LotteryController.instance.C2SGetOpenBoxInfo();
            RegisterLotteryChange();

            // Red-dot reminders. The same checks run again whenever the proxy reports new
            // countdowns or counts.
            easyReminder.gameObject.SetActive(LotteryUtil.CheckEasyRecruit());

            normalReminder.gameObject.SetActive(LotteryUtil.CheckNormalRecruit());
        }

        /// <summary>
        /// Mirrors Start: cancels the pending showcase rotation, stops the refresh loop and removes
        /// every handler Start added, so the singletons keep no reference to this destroyed view.
        /// </summary>
        private void OnDestroy()
        {
            CancelInvoke("GenerateNewShowHero");
            StopCoroutine("ShowRecoverTime");
            LotteryProxy.instance.recruitPreviewCloseHandler -= OnRecruitPreviewClose;
            LotteryProxy.instance.changeRecoverTimeHandler -= OnChangeRecoverTimeHandler;
            LotteryProxy.instance.changeEasyLotteryTimesHandler -= OnChangeEasyLotteryTimesHandler;
            LotteryController.instance.updateBoxInfoDelegate -= LotterySuccessHandler;
            UnRegisterLotteryChange();
        }

        /// <summary>
        /// Keeps heroes that are shown in teams and have a base star of 5 or more, sorted with
        /// HeroUtil.compareHeroesByBaseStar.
        /// </summary>
        private void InitShowHeroDataList()
        {
            Dictionary<uint, HeroData> heroDataDic = HeroData.GetHeroDataDic();
            List<HeroData> allHeroDataList = new List<HeroData>(heroDataDic.Values);

            _showHeroDataList = new List<HeroData>();


            int len = allHeroDataList.Count;
            for (int i = 0; i < len; i++)
            {
                if(allHeroDataList[i].isShowInTeam && allHeroDataList[i].baseStar >= 5)
                {
                    _showHeroDataList.Add(allHeroDataList[i]);
                }
            }

            _showHeroDataList.Sort(HeroUtil.compareHeroesByBaseStar);
        }

        /// <summary>
        /// Shows one random hero from _showHeroDataList under showHeroRootTransfrom in place of the
        /// previous one, and fills the portrait, name, description and stars beside it.
        /// </summary>
        private void GenerateNewShowHero()
        {
            // The int overload excludes the upper bound, so with 12 heroes the index runs from 0
            // to 11.
            int index = UnityEngine.Random.Range(0, _showHeroDataList.Count);
            uint id = _showHeroDataList[index].id;
            // Builds the info from the hero id alone; its name, star level and data feed the model
            // and labels below.
            HeroInfo heroInfo = HeroInfo.GetMockInitHeroInfo(id);
            
            TransformUtil.ClearChildren(showHeroRootTransfrom, true);
            
            SoldierInstance soldierLobby = SoldierInstance.CreateSoldierInstance(heroInfo, "show");
            soldierLobby.SoldierHeadView.SoldierName = heroInfo.FullName;
            soldierLobby.SoldierHeadView.StarNum = System.Convert.ToByte(heroInfo.StarLevel);
            
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            // One sorting order above this panel, so the model draws over the panel's own content.
            soldierLobby.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(panel.sortingOrder + 1);

            soldierLobby.transform.SetParent(showHeroRootTransfrom, false);
            
            showHeroTexture.material = HeroUtil.LoadHeroBodyMat(heroInfo.data.halfBody);
            showHeroNameLabel.text = heroInfo.data.NameWithColor;
            showHeroDesc.text = Language.GetLanguageById(heroInfo.data.heroDescWordsId);
            showHeroStarView.StarNum = heroInfo.StarLevel;
            

            // Scales the particle effects under the showcase root by 0.3 to match the UI-sized
            // model.
            ParticleSystemScaler.SetParticleSystemScale(showHeroRootTransfrom.gameObject, 0.3f);

            var anr = soldierLobby.gameObject.AddComponent<HeroPlayAniAndRotate>();
            anr.isDrag = true;
            anr.isUI = true;

            soldierLobby.ShowCapsuleCollider(true);
            
            TransformUtil.SetLayerRecursion(soldierLobby.transform, LayerMask.NameToLayer("NGUI"));
            
            SoldierInstance soldier = showHeroRootTransfrom.GetChild(0).GetComponent<SoldierInstance>();
            //播放第二段动画
            soldier.PlayAni("win");

            SoundMgr.PlayEff(soldierLobby.gameObject, heroInfo.data.soundShow);
            
            // Schedules the next rotation. Methods that open a panel or preview cancel this with
            // CancelInvoke, and the close handlers schedule it again.
            Invoke("GenerateNewShowHero", 5f);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize()
        {
            // Builds the default main view. It hides all selection and result panels, resets the
            // type to Invalid, fills static texts and configured prices, starts the showcase and
            // draws the countdown texts once.
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);

            for (int i = 0, length = selectInterface.Length; i < length; i++)
            {
                selectInterface[i].SetActive(false);
            }

            for (int i = 0, length = callInterface.Length; i < length; i++)
            {
                callInterface[i].SetActive(false);
                // spriteTitles is touched only for the first two result panels here; ShowTitle
                // shows titles later.
                if (i < 2)
                    spriteTitles[i].gameObject.SetActive(false);
            }
            template.SetActive(false);

            curLotteryType = eLotteryType.Invalid;
            _gameInfo = new GameInfo();
            
            easyDes.text = Language.GetLanguageById(10130001);
            normalDes.text = Language.GetLanguageById(10130002);

            recruitPreviewLabel.text = Language.GetLanguageById(139000001);
            recruitPreviewEquipNewLabel.text = Language.GetLanguageById(10710056);
            hardDes.text = Language.GetLanguageById(10130003);

            normalDescLabel.text = Language.GetLanguageById(139001002);
            // Both rare-drop hints stay hidden while LotteryController.IsCreateDay is true.
            normalDescLabel.gameObject.SetActive(!LotteryController.instance.IsCreateDay);
            hardDescLabel.text = Language.GetLanguageById(139001003);
            hardDescLabel.gameObject.SetActive(!LotteryController.instance.IsCreateDay);


            InitShowHeroDataList();
            // Starts the showcase immediately; after that it reschedules itself every five
            // seconds.
            this.GenerateNewShowHero();

            c1Des.text = Language.GetLanguageById(10130006);
            c1TenPrice.text = _gameInfo.data.easyLotteryTenPrice.ToString();
            c1BtnLabelOne.text = Language.GetLanguageById(10130013);
            c1BtnLabelTen.text = Language.GetLanguageById(10130016);

            c2TenPrice.text = _gameInfo.data.normalLotteryTenPrice.ToString();
            c2BtnLabelOne.text = Language.GetLanguageById(10130013);
            c2BtnLabelTen.text = Language.GetLanguageById(10130016);

            c3Des.text = Language.GetLanguageById(10130016);
            c3OnePrice.text = _gameInfo.data.hardLotteryOnePrice.ToString();
            c3BtnLabelOne.text = Language.GetLanguageById(10130013);

            s1OnePrice.text = _gameInfo.data.easyLotteryOnePrice.ToString();
            s1TenPrice.text = _gameInfo.data.easyLotteryTenPrice.ToString();
            s1BtnLabelOne.text = Language.GetLanguageById(10130011);
            s1BtnLabelTen.text = Language.GetLanguageById(10130012);

            s2OnePrice.text = _gameInfo.data.normalLotteryOnePrice.ToString();
            s2TenPrice.text = _gameInfo.data.normalLotteryTenPrice.ToString();
            s2BtnLabelOne.text = Language.GetLanguageById(10130011);
            s2BtnLabelTen.text = Language.GetLanguageById(10130012);

            s3OnePrice.text = _gameInfo.data.hardLotteryOnePrice.ToString();
            s3BtnLabelOne.text = Language.GetLanguageById(10130011);

            m_lbClickTips.text = Language.GetLanguageById(10130023);

            goShowModel.SetActive(false);

            // Both refreshes read _easyLotteryTimes and _recoverTime, which Start assigns before
            // calling Initialize.
            this.RefreshTimesText();
            this.RefreshTimeText();
        }

        /// <summary>
        /// Called from Start after the first hot list is copied, so later proxy updates replace
        /// that list through InitHotLottery.
        /// </summary>
        private void RegisterLotteryChange()
        {
            LotteryProxy.instance.initedHotLotteryHandler += InitHotLottery;
        }

        private void UnRegisterLotteryChange()
        {
            LotteryProxy.instance.initedHotLotteryHandler -= InitHotLottery;
        }

        /// <summary>
        /// 点击选择某种招募类型
        /// </summary>
        public void ClickLotteryStateHandler(LotteryState state)
        {
            if (!_canClickCallBtn)
                return;
            // For example, with three selection panels only types 0, 1 and 2 pass this check.
            if (state.type < 0 || state.type >= (eLotteryType)selectInterface.Length)
            {
                MDebug.Log("Index is Failed.");
                return;
            }

            switch (state.type)
            {
                case eLotteryType.Hard:
                    {
                        if (!GameProxy.instance.FunctionIsOpen(FunctionType.Explore, true))
                            return;
                        if (!SetHotHeroData())      	
                        {
                            MDebug.Log("LotteryView HotHero id is Failed.");
                        }
                    }
                    break;
                case eLotteryType.Equip:
                    {
                        if (!GameProxy.instance.FunctionIsOpen(FunctionType.Equip_New_God_Get, true))
                            return;
                    }
                    break;
            }

            selectInterface[(int)(state.type)].SetActive(true);
            curLotteryType = state.type;

            // The showcase pauses while a selection panel is open, and CloseStateHandler resumes
            // it.
            CancelInvoke("GenerateNewShowHero");
            // Tells the new-hand flow that the selection panel is open. This view sends the _2_5,
            // _3, _4 and _5 notifications from its call, result, model-close and result-close
            // paths.
            Observers.Facade.Instance.SendNotification("NEW_HAND_LOTTERY_OPEN_PANEL_2");

        }

        /// <summary>
        /// 点击招募样式的关闭按钮
        /// </summary>
        public void CloseStateHandler(GameObject go)
        {
            go.SetActive(false);
            curLotteryType = eLotteryType.Invalid;
            Invoke("GenerateNewShowHero", 5f);
        }

        /// <summary>
        /// Lets ClickLotteryStateHandler accept clicks again.
        /// </summary>
        public void RefreshClickCallBtnStat()
        {
            _canClickCallBtn = true;
        }

        /// <summary>
        /// 点击抽取界面中的关闭按钮
        /// </summary>
        public void CloseCallHandler(GameObject go)
        {
            _canClickCallBtn = true;

            foreach (var pair in _dictClone)
            {
                Destroy(pair.Value);
            }
            _dictClone.Clear();

            go.SetActive(false);
            Observers.Facade.Instance.SendNotification("NEW_HAND_LOTTERY_OPEN_PANEL_5");
            Invoke("GenerateNewShowHero", 5f);
        }

        /// <summary>
        ///  关闭招募界面
        /// </summary>
        public void CloseHandler()
        {
            // The string names RealClose as the method to call, so renaming RealClose breaks
            // closing.
            UIUtil.PlayCloseViewAni(core, this.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        /// <summary>
        /// 展示道具tip
        /// </summary>
        public void ShowTipsHandler(GameObject btnPlay, bool show)
        {
            if (null == btnPlay)
                return;
            LotteryTemplate lt = btnPlay.GetComponent<LotteryTemplate>();

            // The view is also opened on release, so CloseTips always has a view to act on.
            TipsView p = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, Zenlavio.UI.EUILayer.TIPS);

            if (show)
            {
                switch(lt.GetReward().eGameResType)
                {
                    case EGameResType.ITEM:
                        p.SetTips(lt.GetItemData(), lt.transform);
                        break;
                    case EGameResType.HERO:
                        if(lt.DisplayNewHero)
                        {
                            p.SetTips(lt.GetHeroInfo(), lt.transform);
                        }
                        else
                        {
                            p.SetTips(lt.GetItemData(), lt.transform);
                        }
                        break;
                    case EGameResType.EQUIP:
                        p.SetTips(lt.GetEquipData(), lt.transform, null);
                        break;
                }
            }
            else
            {
                p.CloseTips();
            }
        }

        /// <summary>
        /// 招募1次
        /// </summary>
        public void CallOne()
        {
            _canClickCallBtn = false;
            CancelInvoke("GenerateNewShowHero");

            if (LotteryController.instance.C2SOpenBox(curLotteryType, eLotteryState.One))
            {
                selectInterface[0].gameObject.SetActive(false);
                selectInterface[1].gameObject.SetActive(false);

                Observers.Facade.Instance.SendNotification("NEW_HAND_LOTTERY_OPEN_PANEL_2_5");
            }
            // _canClickCallBtn is true again here whether or not the request went out.
            _canClickCallBtn = true;

        }

        /// <summary>
        /// 招募10次
        /// </summary>
        public void CallTen()
        {
            _canClickCallBtn = false;
            CancelInvoke("GenerateNewShowHero");
            if (LotteryController.instance.C2SOpenBox(curLotteryType, eLotteryState.Ten))
            {
                selectInterface[0].gameObject.SetActive(false);
                selectInterface[1].gameObject.SetActive(false);
            }
            _canClickCallBtn = true;
        }
        /// <summary>
        /// 弹出招募预览
        /// </summary>
        public void ClickRecruitPreview()
        {
           
            CancelInvoke("GenerateNewShowHero");
            UIMgr.instance.Open<RecruitPreviewView>("ui/lottery/recruit_preview_view");
        }
        /// <summary>
        /// 弹出装备新招募预览
        /// </summary>
        public void ClickEquipNewPreviewHandler()
        {
            CancelInvoke("GenerateNewShowHero");
            UIMgr.instance.Open<RecruitPreviewEquipNewView>("ui/recycle/recruit_preview_equip_new_view");
        }

        /// <summary>
        /// 关闭招募界面
        /// </summary>
        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);

            NoticeProxy.instance.PlayNotice();
        }

        /// <summary>
        /// 根据招募奖励列表生成其相关信息
        /// </summary>
        /// <param name="list">奖励列表</param>
        public void InstantiateObject(List<sReward> list)
        {
            //实例化模版对象
            if (_dictClone != null)
            {
                // Old clones are destroyed first, so keys restart at 0 and the Add below cannot
                // hit a duplicate key.
                foreach (var pair in _dictClone)
                {
                    Destroy(pair.Value);
                }
                _dictClone.Clear();
            }
            {
                // The template is active while it is cloned, so the clones start active.
                template.SetActive(true);
                TransformUtil.ClearChildren(grid[(int)curLotteryType].transform, true);
            }
            for (int i = 0, count = list.Count; i < count; i++)
            {
                sReward reward = list[i];
                GameObject objClone = (GameObject)GameObject.Instantiate(template);
                objClone.name = i.ToString();
                // A single reward disables the grid and is placed by hand, offset by the grid's
                // own position. For example, a template at (0, 0) and a grid at (-200, 50) give
                // the clone a local position of (200, -50), which cancels the grid's offset.
                if (count == 1)
                {
                    grid[(int)curLotteryType].enabled = false;
                    Vector3 v3 = template.transform.localPosition;
                    v3.x += Mathf.Abs(grid[(int)curLotteryType].transform.localPosition.x);
                    v3.y -= Mathf.Abs(grid[(int)curLotteryType].transform.localPosition.y);
                    objClone.transform.localPosition = v3;
                }
                else
                {
                    grid[(int)curLotteryType].enabled = true;
                }

                // false keeps the local position set above instead of preserving the world
                // position.
                objClone.transform.SetParent(grid[(int)curLotteryType].transform, false);
                LotteryTemplate lt = objClone.GetComponent<LotteryTemplate>();
                lt.iIndex = i;
                lt.id = reward.id;
                lt.SetData(reward);
                _dictClone.Add(i, objClone);

                // NGUI calls this with true on press and with false on release.
                UIEventListener.Get(objClone).onPress = ShowTipsHandler;
            }
            
            // Only results with more than one reward are laid out by the grid.
            if (list.Count > 1)
            {
                grid[(int)curLotteryType].Reposition();
            }
            
            //原物体设置为不可见

            template.SetActive(false);

            for (int i = 0, count = goBtn.Length; i < count; i++)
            {
                goBtn[i].SetActive(false);
            }
            
            // The title stays hidden until ShowTitle shows it two seconds later.
            spriteTitles[(int)curLotteryType].gameObject.SetActive(false);

            for (int i = 0, count = lotteryBg.Length; i < count; i++)
            {
                lotteryBg[i].SetActive(false);
            }
            
            callInterface[(int)curLotteryType].SetActive(true);
            MDebug.Log("Test Effect OnBegin");
            ////播放动画特效
            GameObject objFind = GameObject.Instantiate(goFxStartRecruit) as GameObject;
            objFind.transform.SetParent(callInterface[(int)curLotteryType].transform, false);
            objFind.SetActive(true);

            SoundMgr.PlayEff(objFind, GameData.GetGameData().soundUIgacha);

            Observers.Facade.Instance.SendNotification("NEW_HAND_LOTTERY_OPEN_PANEL_3");

            StartCoroutine("ShowTitle");
        }

        /// <summary>
        /// Reads curLotteryType after the two-second wait, so it shows the title of whatever type
        /// is current at that moment.
        /// </summary>
        private IEnumerator ShowTitle()
        {
            yield return new WaitForSeconds(2f);
            spriteTitles[(int)curLotteryType].gameObject.SetActive(true);
            StopCoroutine("ShowTitle");
        }

        /// <summary>
        /// Second stage of a result: calls MyStart on every clone and shows the backgrounds that
        /// InstantiateObject hid.
        /// </summary>
        public void Finish()
        {
            foreach (var pair in _dictClone)
            {
                LotteryTemplate lt = pair.Value.GetComponent<LotteryTemplate>();
                lt.MyStart();
            }
            for (int i = 0, count = lotteryBg.Length; i < count; i++)
            {
                lotteryBg[i].SetActive(true);
            }
        }

        /// <summary>
        /// Final stage of a result. It restores the buttons, resets the normal type's one-draw
        /// price to either the recruit item or diamonds, and shows the rare-drop counters with
        /// their labels.
        /// </summary>
        public void ShowBtn()
        {
            for (int i = 0, count = goBtn.Length; i < count; i++)
            {
                goBtn[i].SetActive(true);
            }

            // 检查梦魇徽章
            ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(GameData.GetGameData().itemZhaomuId);
            if (itemInfo != null && itemInfo.m_uiCount > 0)
            {
                // For example, holding 3 recruit items gives the text 1 followed by string
                // 10130017 given the count 3, and the icon switches to that item.
                int numOfRareRecruit = 1;
                s2OnePrice.text = numOfRareRecruit + Language.GetLanguageById(10130017, new object[]{itemInfo.m_uiCount});
                GameResData grdZhaomu = new GameResData
                {
                    eGameResType = EGameResType.ITEM,
                    subId = itemInfo.data.itemId
                };
                s2OnePriceSprite.atlas = GameResUtil.GetGameResAtlas(grdZhaomu);
                s2OnePriceSprite.spriteName = GameResUtil.GetGameResIcon(grdZhaomu);
            }
            else
            {
                s2OnePrice.text = _gameInfo.data.normalLotteryOnePrice.ToString();
                s2OnePriceSprite.atlas = GameResUtil.GetGameResAtlas(diamondGrd);
                s2OnePriceSprite.spriteName = GameResUtil.GetGameResIcon(diamondGrd);
            }


            // true makes the counter labels visible while a rare drop is still pending;
            // LotterySuccessHandler passes false instead.
            ShowLotteryRemainTimes(true);
            showLotteryEquipRemainTimes(true);
        }

        /// <summary>
        /// Fills the fixed s3Icon slots with rewards in order and shows the result panel. Unlike
        /// InstantiateObject, it creates no clones and leaves _dictClone untouched.
        /// </summary>
        public void SetCallData(List<sReward> list)
        {
            for (int i = 0, count = list.Count; i < count; i++)
            {
                sReward item = list[i];
                GameObject obj = s3Icon[i];
                LotteryTemplate lt = obj.GetComponent<LotteryTemplate>();
                lt.iIndex = i;
                lt.id = item.id;
                lt.SetData(item);
            }
            callInterface[(int)curLotteryType].SetActive(true);
        }

        #region hotter method
        /// <summary>
        /// 初始化热门招募
        /// </summary>
        /// <param name="list">英雄的集合</param>
        private void InitHotLottery(List<uint> list)
        {
            _hotLotteryList.Clear();
            for (int i = 0, count = list.Count; i < count; i++)
            {
                _hotLotteryList.Add(list[i]);
            }
        }

        /// <summary>
        /// 设置热门牌面数据
        /// </summary>
        private bool SetHotHeroData()
        {
            if (_hotLotteryList == null || c3Icon.Length < _hotLotteryList.Count)
            {
                return false;
            }
            for (int i = 0, count = _hotLotteryList.Count; i < count; i++)
            {
                HotData data = HotData.GetHotData(_hotLotteryList[i]);
                if (data == null)
                {
                    continue;
                }
                c3Icon[i].atlas = UIMgr.instance.GetAtlas(data.strAtlas);
                c3Icon[i].spriteName = data.strIcon;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 主界面刷新时间
        /// </summary>
        public void RefreshTimesText()
        {
            if (_easyLotteryTimes > 0)
            {
                if (easyTimes.gameObject.activeInHierarchy != true)
                {
                    easyTimes.gameObject.SetActive(true);
                }
                easyTime.gameObject.SetActive(false);
                easyTimes.text = Language.GetLanguageById(10130005, _easyLotteryTimes);
            }
            else
            {
                if (easyTimes.gameObject.activeInHierarchy)
                {
                    easyTimes.gameObject.SetActive(false);
                }
                easyTime.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// ShowRecoverTime calls this every half second. The easy entry has three states: countdown
        /// running, countdown done with draws left, and countdown done with none left. The normal
        /// entry has two: countdown running or not.
        /// </summary>
        private void RefreshTimeText()
        {

            // Countdown running: show the formatted time and the configured price. If the item in
            // lotteryGameResData is held, its count and icon replace the price.
            if (_recoverTime[0] != 0)
            {
                if (easyTime.gameObject.activeInHierarchy != true)
                {
                    easyTime.gameObject.SetActive(true);
                }
                easyTimes.gameObject.SetActive(false);
                easyTime.text = Language.GetLanguageById(10130004, TimeUtil.FormatTimeToHMS(_recoverTime[0]));
                easyPrice.text = _gameInfo.data.easyLotteryOnePrice.ToString();
                c1OnePrice.text = _gameInfo.data.easyLotteryOnePrice.ToString();
                s1OnePrice.text = _gameInfo.data.easyLotteryOnePrice.ToString();

                //EquipInfo梦魇徽章信息
                ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(GameData.GetGameData().lotteryGameResData.subId);
                // For example, holding 4 of the item shows 4 in place of the price.
                if (itemInfo != null && itemInfo.m_uiCount > 0)
                {
                    easyPrice.text = itemInfo.m_uiCount.ToString();
                    c1OnePrice.text = itemInfo.m_uiCount.ToString();
                    easySprite.atlas = GameResUtil.GetGameResAtlas(GameData.GetGameData().lotteryGameResData);
                    easySprite.spriteName = GameResUtil.GetGameResIcon(GameData.GetGameData().lotteryGameResData);

                    c1OnePrice.text = itemInfo.m_uiCount.ToString();
                    c1OnePriceSprite.atlas = GameResUtil.GetGameResAtlas(GameData.GetGameData().lotteryGameResData);
                    c1OnePriceSprite.spriteName = GameResUtil.GetGameResIcon(GameData.GetGameData().lotteryGameResData);
                }
                else
                {
                    easySprite.atlas = GameResUtil.GetGameResAtlas(diamondGrd);
                    easySprite.spriteName = GameResUtil.GetGameResIcon(diamondGrd);
                    c1OnePriceSprite.atlas = GameResUtil.GetGameResAtlas(diamondGrd);
                    c1OnePriceSprite.spriteName = GameResUtil.GetGameResIcon(diamondGrd);
                }
            }
            else if (_recoverTime[0] == 0 && _easyLotteryTimes > 0)
            {
                if (easyTime.gameObject.activeInHierarchy != true)
                {
                    easyTime.gameObject.SetActive(false);
                }
                easyTimes.gameObject.SetActive(false);
                easyTime.text = string.Empty;
                easyPrice.text = Language.GetLanguageById(10130010);

                c1OnePrice.text = Language.GetLanguageById(10130010);
                s1OnePrice.text = Language.GetLanguageById(10130010);
            }
            else if (_recoverTime[0] == 0 && _easyLotteryTimes <= 0)
            {
                if (easyTime.gameObject.activeInHierarchy)
                {
                    easyTime.gameObject.SetActive(false);
                }
                easyTimes.gameObject.SetActive(true);
                easyPrice.text = _gameInfo.data.easyLotteryOnePrice.ToString();

                c1OnePrice.text = _gameInfo.data.easyLotteryOnePrice.ToString();
                s1OnePrice.text = _gameInfo.data.easyLotteryOnePrice.ToString();
            }
            // Normal entry: during a countdown it shows the recruit item count or the diamond
            // price; otherwise every normal price shows string 10130010.
            if (_recoverTime[1] != 0)
            {
                normalTime.text = Language.GetLanguageById(10130004, TimeUtil.FormatTimeToHMS(_recoverTime[1]));

                ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(GameData.GetGameData().itemZhaomuId);
                if (itemInfo != null && itemInfo.m_uiCount > 0)
                {
                    normalPrice.text = itemInfo.m_uiCount.ToString();
                    GameResData grdZhaomu = new GameResData
                    {
                        eGameResType = EGameResType.ITEM,
                        subId = itemInfo.data.itemId
                    };
                    normalSprite.atlas = GameResUtil.GetGameResAtlas(grdZhaomu);
                    normalSprite.spriteName = GameResUtil.GetGameResIcon(grdZhaomu);

                    c2OnePrice.text = itemInfo.m_uiCount.ToString();
                    c2OnePriceSprite.atlas = GameResUtil.GetGameResAtlas(grdZhaomu);
                    c2OnePriceSprite.spriteName = GameResUtil.GetGameResIcon(grdZhaomu);
                }
                else
                {
                    normalPrice.text = _gameInfo.data.normalLotteryOnePrice.ToString();
                    c2OnePrice.text = _gameInfo.data.normalLotteryOnePrice.ToString();
                    s2OnePrice.text = _gameInfo.data.normalLotteryOnePrice.ToString();
                    normalSprite.atlas = GameResUtil.GetGameResAtlas(diamondGrd);
                    normalSprite.spriteName = GameResUtil.GetGameResIcon(diamondGrd);

                    c2OnePriceSprite.atlas = GameResUtil.GetGameResAtlas(diamondGrd);
                    c2OnePriceSprite.spriteName = GameResUtil.GetGameResIcon(diamondGrd);
                }
            }
            else
            {
                normalTime.text = string.Empty;
                normalPrice.text = Language.GetLanguageById(10130010);

                c2OnePrice.text = Language.GetLanguageById(10130010);
                s2OnePrice.text = Language.GetLanguageById(10130010);
            }
        }

        /// <summary>
        /// Returns the LotteryTemplate of the clone at key, or null when no clone has that index.
        /// </summary>
        public LotteryTemplate GetDictTemplate(int key)
        {
            GameObject value = null;
            _dictClone.TryGetValue(key, out value);
            if (null != value)
            {
                return value.GetComponent<LotteryTemplate>();
            }
            return null;
        }

        /// <summary>
        /// 显示模型界面
        /// </summary>
        public void ShowModelInterface(uint id, int index, bool isNew, GameResData reward)
        {
            _iIndex = index;
            // Stays disabled until OnTransformLabelModel, so the background takes no clicks during
            // the intro.
            boxShowModelBg.enabled = false;
            HeroInfo hi = new HeroInfo(id);
            HeroData hd = HeroData.GetHeroData(id);
            labelModelName.text = Language.GetLanguageById(hd.heroNameWordsId);

            for (int i = 0, count = spriteStars.Length; i < count; i++)
            {
                // With baseStar 3 and five sprites, sprites 0 to 2 are shown and sprites 3 and 4
                // are hidden.
                if (i + 1 <= hd.baseStar)
                {
                    spriteStars[i].gameObject.SetActive(true);
                }
                else
                {
                    spriteStars[i].gameObject.SetActive(false);
                }
            }
            tableStars.repositionNow = true;

            labelModelDes.text = Language.GetLanguageById(hd.heroDescWordsId);

            goFxRecruitHero.SetActive(true);

            TransformUtil.ClearChildren(goModel.transform, true);
            SoldierInstance soldierModel = SoldierInstance.CreateSoldierInstance(hi, "show");
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            soldierModel.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(panel.sortingOrder + 1);
            soldierModel.transform.SetParent(goModel.transform, false);
            
            ParticleSystemScaler.SetParticleSystemScale(goModel, 0.4f);

            TransformUtil.SetLayerRecursion(soldierModel.transform, LayerMask.NameToLayer("NGUI"));
            
            SoldierInstance soldier = goModel.transform.GetChild(0).GetComponent<SoldierInstance>();
            goModel.transform.localPosition = new Vector3(0, -149, -5);
            // Starts the delayed chain now. The hides at the end of this method still run first,
            // because the coroutine waits 0.5 s.
            OnFinishModelMove();

            TransformUtil.ClearChildren(m_textureHeroBGRoot, true);

            if (isNew)
            {
                labelTransform.text = string.Empty;
            }
            else
            {
                // Only item rewards get text here; for other reward types labelTransform keeps its
                // previous content.
                if (reward.eGameResType == EGameResType.ITEM)
                {
                    ItemData itemData = ItemData.GetItemData(reward.subId);
                    string itemName = Language.GetLanguageById(itemData.nameUiWordsId);
                    itemName = UIUtil.FormatBBCodeString(GameUtil.GetColorByQuality(itemData.quality), itemName);
                    labelTransform.text = Language.GetLanguageById(139000501, reward.count, itemName);
                }
            }

            if (!goShowModel.activeInHierarchy)
            {
                goShowModel.SetActive(true);
            }

            //播放第二段动画
            soldier.PlayAni("win");

            SoundMgr.PlayEff(soldierModel.gameObject, hi.data.soundShow);
            
            // These are hidden here and then revealed in sequence by the coroutine and tweens.
            goDes.SetActive(false);
            goModelTrans.SetActive(false);
            goModelCloseBtn.SetActive(false);
        }

        #region model tween
        /// <summary>
        /// Started by name so that OnDesModelMove can stop it.
        /// </summary>
        private void OnFinishModelMove()
        {
            StartCoroutine("ShowModelDes");
        }

        /// <summary>
        /// A TweenScale is added here on every show; OnClickCloseHeroModelHandler destroys it when
        /// the view is closed through that handler.
        /// </summary>
        private void OnDesModelMove()
        {
            StopCoroutine("ShowModelDes");

            goModelTrans.SetActive(true);
            goModelTrans.AddComponent<TweenScale>();
            TweenScale tweenScale = goModelTrans.GetComponent<TweenScale>();
            tweenScale.from = new Vector3(0f, 0f, 0f);
            tweenScale.to = new Vector3(1f, 1f, 1f);
            tweenScale.duration = 0.1f;

            // Runs OnTransformLabelModel by name once the scale tween finishes.
            EventDelegate onFinished = new EventDelegate(this, "OnTransformLabelModel");
            tweenScale.onFinished.Add(onFinished);
        }

        private void OnTransformLabelModel()
        {
            goModelCloseBtn.SetActive(true);
            goModelCloseBtn.AddComponent<TweenScale>();
            TweenScale tweenScale = goModelCloseBtn.GetComponent<TweenScale>();
            tweenScale.from = new Vector3(0f, 0f, 0f);
            tweenScale.to = new Vector3(1f, 1f, 1f);
            tweenScale.duration = 0.1f;

            // Last step of the intro: the background accepts clicks again.
            boxShowModelBg.enabled = true;
        }
        #endregion

        /// <summary>
        /// Hides the model view, and calls SetTweenEvent on the clone the hero came from if that
        /// clone still exists. It then removes the model and resets _iIndex to -1.
        /// </summary>
        public void CloseModelInterface()
        {
            if (goShowModel.activeInHierarchy)
            {
                goShowModel.SetActive(false);
            }

            GameObject value = null;

            _dictClone.TryGetValue(_iIndex, out value);
            if (null != value)
            {
                LotteryTemplate lt = value.GetComponent<LotteryTemplate>();
                lt.SetTweenEvent();
            }

            TransformUtil.ClearChildren(goModel.transform, true);

            _iIndex = -1;
        }

        /// <summary>
        /// Removes the tween components from the model view parts before closing, so the next intro
        /// works with the tweens it adds itself.
        /// </summary>
        public void OnClickCloseHeroModelHandler()
        {
            Destroy(goModel.GetComponent<TweenPosition>());
            Destroy(goDes.GetComponent<TweenPosition>());
            Destroy(goModelTrans.GetComponent<TweenScale>());
            Destroy(goModelCloseBtn.GetComponent<TweenScale>());

            CloseModelInterface();
            Observers.Facade.Instance.SendNotification("NEW_HAND_LOTTERY_OPEN_PANEL_4");
        }

        /// <summary>
        /// 预览界面关闭回调
        /// </summary>
        public void OnRecruitPreviewClose()
        {
            Invoke("GenerateNewShowHero", 5f);
        }

        /// <summary>
        /// 改变幸运抽取时间
        /// </summary>
        private void OnChangeRecoverTimeHandler()
        {
            this.RecoverTime = LotteryProxy.instance.RecoverTime;
            easyReminder.gameObject.SetActive(LotteryUtil.CheckEasyRecruit());
            normalReminder.gameObject.SetActive(LotteryUtil.CheckNormalRecruit());
        }

        /// <summary>
        /// 改变剩余免费次数
        /// </summary>
        private void OnChangeEasyLotteryTimesHandler()
        {
            this.EasyLotteryTimes = LotteryProxy.instance.EasyLotteryTimes;
            easyReminder.gameObject.SetActive(LotteryUtil.CheckEasyRecruit());
            RefreshTimesText();
        }

        /// <summary>
        /// 抽取成功
        /// </summary>
        private void LotterySuccessHandler()
        {
            ShowLotteryRemainTimes(false);
            showLotteryEquipRemainTimes(false);
        }

        // 化羽重组，神兵预call界面橙装入口刷新次数
        private void showLotteryEquipRemainTimes(bool showS1Label)
        {
            uint remainCount = LotteryController.instance.NextRareEquipRemainCount;
            if (remainCount == 0)
            {
                c1Des.text = Language.GetLanguageById(10130006);
                s1nextRareCountLabel.gameObject.SetActive(false);
            }
            else
            {
                s1nextRareCountLabel.gameObject.SetActive(showS1Label);
                
                c1Des.text = Language.GetLanguageById(139001004, remainCount);
                s1nextRareCountLabel.text = Language.GetLanguageById(139001004, remainCount);
            }
        }

        // 幸运抽取界面橙装入口刷新次数
        private void ShowLotteryRemainTimes(bool showS2Label)
        {
            uint remainCount = LotteryController.instance.NextRareRemainCount;
            if (remainCount == 0)
            {
                c2Des.text = Language.GetLanguageById(10130007);
                s2nextRareCountLabel.gameObject.SetActive(false);
            }
            else
            {
                s2nextRareCountLabel.gameObject.SetActive(showS2Label);
                
                c2Des.text = Language.GetLanguageById(139001001, remainCount);
                s2nextRareCountLabel.text = Language.GetLanguageById(139001001, remainCount);
            }
        }

        /// <summary>
        /// Runs for the view's whole lifetime, calling RefreshTimeText every 0.5 s. The countdown
        /// values come from the proxy through OnChangeRecoverTimeHandler.
        /// </summary>
        private IEnumerator ShowRecoverTime()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.5f);
                RefreshTimeText();
            }
        }
        /// <summary>
        /// Shows the description half a second after the model appears, then continues the intro
        /// chain.
        /// </summary>
        private IEnumerator ShowModelDes()
        {
            yield return new WaitForSeconds(0.5f);
            goDes.SetActive(true);
            OnDesModelMove();
        }
    }
}
