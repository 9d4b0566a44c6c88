/*
 * Runs the search-dragon screen. It shows resource counters, switches between a chapter map and
 * three sub-panels (player encounter, trap, boss), and reacts to progress updates pushed by
 * SearchDragonGetGoldProxy. Awake subscribes to resource and progress events and OnDestroy
 * unsubscribes them, so the handlers are attached only while the view exists. Start fills the
 * static labels and calls Init once, which opens the chapter map. On a progress update a coroutine
 * plays the advance animation or the event path and hands any dropped rewards to the award
 * controller. UpdateProgressAndEventHandler then reloads xlData and xled and picks the panel for
 * the current event type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.UI;
using GameBase.ResMgr;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Map.Model;
using Zenlavio.Game;
using Zenlavio.Mgr;
using Zenlavio.SearchDragonGetGold.Model;
using Zenlavio.Protocol;

namespace Zenlavio.SearchDragonGetGold.View
{
    public class SearchDragonGetGoldView : MonoBehaviour
    {

        /// <summary>
        /// RealClose passes this path to UIMgr.instance.Close to close this view.
        /// </summary>
        public const string PrefabPath = "ui/search_dragon_get_gold/search_dragon_get_gold_view";
        /// <summary>
        /// Texture name under "texture/" that is used for the background when no chapter-step row
        /// is loaded.
        /// </summary>
        private const string DefaultIconName = "panjun_bg";

        /// <summary>
        /// Root object that ClickClose hands to UIUtil.PlayCloseViewAni for the close animation.
        /// </summary>
        public GameObject core;

        public UILabel shop;
        public UILabel actionPoint;
        public UILabel fightPoint;
        public UILabel bravePoint;
        public UISlider progressSlider;
        public UILabel progressValueTitile;
        public UILabel nameAndLevle;


        //戰鬥獎勵
        public UILabel rewardLabel;
        //boss
        public UILabel bossLable;

        public UILabel title;

        public UILabel next;

        public UISprite bossSprite;

        public UITexture bgMain;
        public UITexture bgHuaWen;

        public GameObject nextBtnGo;

        public GameObject topSliderBarGo;

        public GameObject taskGo;

        public GameObject bossGo;

        public SearchDragonMainView mainView;

        public SearchDragonPlayerView playerView;

        public SearchDragonGearView gearView;

        public SearchGragonBossView bossView;

        /// <summary>
        /// Event row for the proxy's current event. It is refreshed in
        /// UpdateProgressAndEventHandler and passed to the trap panel by OpenGear, and it stays
        /// null until the first refresh.
        /// </summary>
        private XunLongEventData xled;

        /// <summary>
        /// Chapter-step row set by SetChapterProgress. It is null before the first refresh or when
        /// no row matches. Its total gates the boss button, and its mapicon_1 picks the background.
        /// </summary>
        private XunLongData xlData;

        /// <summary>
        /// When true, OnDestroy loads the home scene, unless GameController reports a battle entry
        /// is pending.
        /// </summary>
        [HideInInspector]
        public bool whenExitLoadHome = false;

        /// <summary>
        /// Rewards from the latest progress update, read by the coroutines after their animation
        /// delays.
        /// </summary>
        List<GameResData> resListDrop = null;

        /// <summary>
        /// Animator on the main background, fetched in Awake; PlayNextAnimation fires its
        /// playTrigger.
        /// </summary>
        Animator ani;

        /// <summary>
        /// Guards Init so the counters are filled and the chapter map is opened only once per
        /// instance.
        /// </summary>
        private bool isInit;

        private void Awake()
        {
            // Paired with UnRegister in OnDestroy, so the proxies stop calling this view once it
            // is destroyed.
            Register();
            ani = bgMain.GetComponent<Animator>();
        }

        void OnDestroy()
        {
            UnRegister();
            
            if (whenExitLoadHome && !GameController.instance.WaitingEnterBattle)
            {
                GameController.instance.LoadHome();
            }
            // Home background music is restored whenever this view is destroyed, whether or not
            // the home scene is loaded.
            SoundMgr.PlayBG(GameData.GetGameData().soundBgHome, true);
        }

        private void Start()
        {
            bgHuaWen.mainTexture = ResMgr.instance.Load<Texture>("texture/main_diban_huawen1");
            InitUIWords();
            Init();
        }

        void InitUIWords()
        {
            title.text = Language.GetLanguageById(14900001);
            shop.text = Language.GetLanguageById(14900004);
            next.text = Language.GetLanguageById(14900005);
            rewardLabel.text = Language.GetLanguageById(14900020);
            bossLable.text = Language.GetLanguageById(14900003);
        }

        /// <summary>
        /// Public but guarded by isInit, so a later call leaves the current panel and counters as
        /// they are.
        /// </summary>
        public void Init()
        {
            if (isInit == false)
            {
                isInit = true;
                
                bravePoint.text = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Courage).ToString();
                // Fight and move points are shown against their caps tombFightPoint and
                // tombMovePoint through format texts 10171004 and 14900019.
                fightPoint.text = Language.GetLanguageById(10171004, GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.SearchDragonFightPoint), GameData.GetGameData().tombFightPoint);
                actionPoint.text = Language.GetLanguageById(14900019, GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.SearchDragonMovePoint), GameData.GetGameData().tombMovePoint);

                OpenMain();
            }
        }

        /// <summary>
        /// Chapter-map mode hides every sub-panel along with the Next, progress, task and boss
        /// widgets, and resets the background to panjun_bg.
        /// </summary>
        void OpenMain()
        {
            mainView.gameObject.SetActive(true);
            playerView.gameObject.SetActive(false);
            gearView.gameObject.SetActive(false);
            bossView.gameObject.SetActive(false);

            nextBtnGo.gameObject.SetActive(false);
            topSliderBarGo.gameObject.SetActive(false);
            taskGo.SetActive(false);
            bossGo.SetActive(false);
            bgMain.mainTexture = ResMgr.instance.Load<Texture>("texture/panjun_bg");
            mainView.Init();
        }

        /// <summary>
        /// Each of OpenPlayer, OpenGear and OpenBoss shows one sub-panel together with the Next,
        /// progress, task and boss widgets. It then initialises that panel: the player panel with
        /// the proxy's Enemy.
        /// </summary>
        void OpenPlayer()
        {
            mainView.gameObject.SetActive(false);
            playerView.gameObject.SetActive(true);
            gearView.gameObject.SetActive(false);
            bossView.gameObject.SetActive(false);

            nextBtnGo.gameObject.SetActive(true);
            topSliderBarGo.gameObject.SetActive(true);
            taskGo.SetActive(true);
            bossGo.SetActive(true);
            playerView.Init(SearchDragonGetGoldProxy.instance.Enemy);
        }

        void OpenGear()
        {
            mainView.gameObject.SetActive(false);
            playerView.gameObject.SetActive(false);
            gearView.gameObject.SetActive(true);
            bossView.gameObject.SetActive(false);

            nextBtnGo.gameObject.SetActive(true);
            topSliderBarGo.gameObject.SetActive(true);
            taskGo.SetActive(true);
            bossGo.SetActive(true);
            // The trap panel gets the event row loaded by the last UpdateProgressAndEventHandler.
            gearView.Init(xled);
        }

        void OpenBoss()
        {
            mainView.gameObject.SetActive(false);
            playerView.gameObject.SetActive(false);
            gearView.gameObject.SetActive(false);
            bossView.gameObject.SetActive(true);
            nextBtnGo.gameObject.SetActive(true);
            topSliderBarGo.gameObject.SetActive(true);
            taskGo.SetActive(true);
            bossGo.SetActive(true);

            // The boss panel gets the chapter-step row; it does nothing if that row is null.
            bossView.Init(xlData);
        }

        private void Register()
        {
            GameProxy.instance.setBaseResHandler += SetBaseResHandler;
            SearchDragonGetGoldProxy.instance.updateProgressHandler += ClickNextCallBackHandler;
        }

        private void UnRegister()
        {
            SearchDragonGetGoldProxy.instance.updateProgressHandler -= ClickNextCallBackHandler;
            GameProxy.instance.setBaseResHandler -= SetBaseResHandler;
        }

        /// <summary>
        /// Each branch re-reads the amount from PlayerInfo instead of using newValue; other
        /// resource types are ignored.
        /// </summary>
        private void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            if (eBaseResType == EBaseResType.Courage)
            {
                bravePoint.text = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Courage).ToString();
            }
            if (eBaseResType == EBaseResType.SearchDragonFightPoint)
            {
                fightPoint.text = Language.GetLanguageById(10171004, GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.SearchDragonFightPoint), GameData.GetGameData().tombFightPoint);
            }
            if (eBaseResType == EBaseResType.SearchDragonMovePoint)
            {
                actionPoint.text = Language.GetLanguageById(14900019, GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.SearchDragonMovePoint), GameData.GetGameData().tombMovePoint);
            }
        }

        /// <summary>
        /// Raised by the proxy's updateProgressHandler. When isGO is true every sub-panel is hidden
        /// before the advance animation runs; otherwise only the reward-and-refresh path runs.
        /// </summary>
        private void ClickNextCallBackHandler(List<GameResData> resList, bool isGO)
        {
            resListDrop = new List<GameResData>();
            resListDrop = resList;
            Debug.LogWarning(resList);
            if(null != resList)
            {
                Debug.LogWarning(resList.Count);
            }
            if (isGO)//进度改变，播新动画
            {
                mainView.gameObject.SetActive(false);
                playerView.gameObject.SetActive(false);
                gearView.gameObject.SetActive(false);
                bossView.gameObject.SetActive(false);
                // Stopping the named coroutine first keeps two updates in a row from running two
                // copies at once.
                StopCoroutine("PlayNextAnimation");
                StartCoroutine("PlayNextAnimation");
            }
            else//事件，播事件动画
            {
                StopCoroutine("PlayEvent");
                StartCoroutine("PlayEvent");
            }
        }

        /// <summary>
        /// Fires the background trigger twice, 1.2 s apart, each with nextSound. Rewards, if any,
        /// appear 2.5 s in and hold for 1.5 s, so a step with drops refreshes after about 4 s, and
        /// one without after 2.5 s.
        /// </summary>
        IEnumerator PlayNextAnimation()
        {
            ani.SetTrigger("playTrigger");
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().nextSound);
            yield return new WaitForSeconds(1.2f);
            ani.SetTrigger("playTrigger");
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().nextSound);
            yield return new WaitForSeconds(1.3f);

            if (null != resListDrop && resListDrop.Count > 0)
            {
                GetReward();
                yield return new WaitForSeconds(1.5f);
            }
            UpdateProgressAndEventHandler();
        }

        /// <summary>
        /// With no drops there is no yield, so the refresh runs at once inside StartCoroutine.
        /// </summary>
        IEnumerator PlayEvent()
        {
            if (null != resListDrop && resListDrop.Count > 0)
            {
                GetReward();
                yield return new WaitForSeconds(1.5f);
            }
            UpdateProgressAndEventHandler();
        }

        /// <summary>
        /// Hands the dropped rewards to GetAwardController; a null or empty list is skipped.
        /// </summary>
        private void GetReward()
        {
            if (null != resListDrop && resListDrop.Count > 0)
            {
                Zenlavio.GetAward.Controller.GetAwardController.instance.SetAwardList(resListDrop);
            }
        }

        /// <summary>
        /// Order matters: SetChapterProgress must reload xlData before the boss check and the
        /// background below read it.
        /// </summary>
        public void UpdateProgressAndEventHandler()
        {
            xled = XunLongEventData.GetXunLongEventData(SearchDragonGetGoldProxy.instance.CurrEvent);//CurrEvent类型
            SetChapterProgress();//刷新进度条

            bravePoint.text = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Courage).ToString();

            // The boss is unlocked once progress reaches the row's total. For example, with a
            // total of 10, progress 10 shows normal colours and progress 9 shows gray.
            if(null != xlData && SearchDragonGetGoldProxy.instance.CurrSearchDragonProgress >= xlData.total )
            {
                bossSprite.color = UIUtil.NormalColor;
                bossLable.color = UIUtil.NormalColor;
            }
            else
            {
                bossSprite.color = UIUtil.GrayColor;
                bossSprite.color = UIUtil.GrayColor;
            }

            // Without chapter data the default background is shown.
            bgMain.mainTexture = ResMgr.instance.Load<Texture>("texture/" + (null != xlData ? xlData.mapicon_1 : DefaultIconName));

            // Without an event row the type stays Null, which gives the plain exploration layout
            // with the Next button.
            ESearchDragonEventType type = ESearchDragonEventType.Null;

            if (null != xled)
            {
                type = xled.eventType;
                if(type != ESearchDragonEventType.Null)
                {
                    // The event's sound plays only for a real event type.
                    SoundMgr.PlayEff(UIMgr.instance.gameObject, xled.effect);
                }
            }

            switch (type)
            {
                case ESearchDragonEventType.Null:
                    mainView.gameObject.SetActive(false);
                    playerView.gameObject.SetActive(false);
                    gearView.gameObject.SetActive(false);
                    bossView.gameObject.SetActive(false);
                    nextBtnGo.gameObject.SetActive(true);
                    topSliderBarGo.gameObject.SetActive(true);
                    taskGo.SetActive(true);
                    bossGo.SetActive(true);
                    break;
                // Resource events leave panel visibility unchanged; their drops were already shown
                // through GetReward.
                case ESearchDragonEventType.Resourse:
                    break;
                case ESearchDragonEventType.Player:
                    OpenPlayer();
                    break;
                case ESearchDragonEventType.Trap:
                    OpenGear();
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 進度條
        /// </summary>
        private void SetChapterProgress()
        {
            // The row is looked up by current chapter ID and step. Without a row, maxProgress
            // stays 0 and the slider shows 0 instead of dividing by zero. Example: progress 3 with
            // a total of 12 gives 0.25, and 25 goes into text 14900002.
            uint cid = SearchDragonGetGoldProxy.instance.CurrSearchDragonID;
            XunLongData progressData = XunLongData.GetXunLongData(cid, SearchDragonGetGoldProxy.instance.CurrSearchDragonStep);
            xlData = progressData;
            int maxProgress = 0;
            if (null != xlData)
            {
                maxProgress = (int)xlData.total;
                
            }
            uint progress = SearchDragonGetGoldProxy.instance.CurrSearchDragonProgress;
            float curValueProgress = maxProgress > 0 ? progress * 1f / (maxProgress * 1f) : 0f;
            progressSlider.value = curValueProgress;

            progressValueTitile.text = Language.GetLanguageById(14900002, curValueProgress * 100.0f);
            if (null != xlData)
            {
                // Without a row, the chapter name label keeps its previous text.
                nameAndLevle.text = Language.GetLanguageById(14900006, Language.GetLanguageById(xlData.nameWordId), SearchDragonGetGoldProxy.instance.CurrSearchDragonStep);
            }
        }

        /// <summary>
        /// Only the current chapter can be entered; earlier chapters and later chapters each get
        /// their own error text.
        /// </summary>
        public void ClickChapterHandler(uint chapterId)
        {
            if (chapterId == SearchDragonGetGoldProxy.instance.CurrSearchDragonID)
            {
                UpdateProgressAndEventHandler();
                // Runs after the refresh, so xlData belongs to the current chapter and step.
                SoundMgr.PlayBG(xlData.bgm, true);
            }
            else if (chapterId < SearchDragonGetGoldProxy.instance.CurrSearchDragonID)
            {
                Alert.FlyWordErr(Language.GetLanguageById(14900017));
            }
            else if (chapterId > SearchDragonGetGoldProxy.instance.CurrSearchDragonID)
            {
                Alert.FlyWordErr(Language.GetLanguageById(14900016));
            }
        }

        /// <summary>
        /// Uses the same unlock test as the boss colouring in UpdateProgressAndEventHandler.
        /// </summary>
        public void ClickBossHandler()
        {
            if (null != xlData &&  SearchDragonGetGoldProxy.instance.CurrSearchDragonProgress >= xlData.total)
            {
                OpenBoss();
            }
            else
            {
                Alert.FlyWordErr(Language.GetLanguageById(14900018));
            }
        }

        public void ClickRewardHandler()
        {
        }

        /// <summary>
        /// Only forwards the request to the controller; nothing on screen changes here.
        /// </summary>
        public void NextHandler()
        {
            Zenlavio.SearchDragonGetGold.Controller.SearchDragonGetGoldController.instance.DoGetSearchNextInfo();
        }

        public void ClickClose()
        {
            // RealClose is passed by name as a string, so this string and the method name must
            // stay in step.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        public void ClickShop()
        {
            GameProxy.instance.OpenFunctionWindow(FunctionType.SearchDragonShop, 0);
        }

        void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }

}
