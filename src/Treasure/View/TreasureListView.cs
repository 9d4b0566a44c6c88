/*
 * Lists players that can be robbed for the debris given by debrisId, together with an energy
 * readout and a countdown label. Start fills the static labels, subscribes to proxy handlers,
 * shows the current energy, starts the countdown and requests the list. Rows are built each time
 * the proxy invokes AddPlayerRobToList, each as a copy of a hidden TreasurePlayerTempletView, and
 * the first row built is exposed through TutorialFirstTarget. OnDestroy removes the same five
 * handlers that RegisterDelegates adds, so the two lists must be kept matching.
 */
namespace Zenlavio.Treasure.View
{
    using UnityEngine;
    using System.Collections;
    using GameBase;
    using System.Collections.Generic;
    using Treasure.Model;
    using Zenlavio.Util;

    public class TreasureListView : MonoBehaviour
    {
        public const string PrefabPath = "ui/treasure/treasure_list_view";

        public GameObject core;
        public UILabel m_lbFreeWarTimes;
        public UILabel m_lbRefreshBtn;
        public UIGrid m_playerGrid;
        public UIScrollView m_scrollView;
        public TreasurePlayerTempletView m_playerTempletView;
        public UILabel m_lbCurrEnergy;
        public UILabel m_lbConsumeEnergy;
        public UILabel m_lbDebrisName;

        /// <summary>
        /// This is the countdown prefix. It is loaded once in Start and placed before the proxy's
        /// time string on every tick.
        /// </summary>
        private string _avoidTimeTitleStr;

        public uint debrisId { get; set; }

        /// <summary>
        /// Holds the first row of the latest rebuild and is cleared in OnDestroy.
        /// </summary>
        private TreasurePlayerTempletView _tutorialFirstTarget;

        public TreasurePlayerTempletView TutorialFirstTarget
        {
            get
            {
                return _tutorialFirstTarget;
            }
        }

        void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            _avoidTimeTitleStr = GameBase.Language.Language.GetLanguageById(14600202);
            InitUI();
            RegisterDelegates();
            // This call passes zero values only to fill the energy label once. The handler reads
            // both numbers from PlayerInfo, not from its arguments.
            UpdateEnergyHandler(Zenlavio.Game.EBaseResType.JingLi, 0, 0);
            StartAvoidTimeHandler();
            // InitUI and this request both read debrisId, so it has to be assigned before Start
            // runs.
            ClickRefreshHanlder();
        }

        void StartAvoidTimeHandler()
        {
            m_lbFreeWarTimes.gameObject.SetActive(true);
            // The coroutine is started by name so that EndAvoidTimeHandler can stop it with
            // StopCoroutine using the same name.
            StartCoroutine("StartAvoidTime");
        }

        void EndAvoidTimeHandler()
        {
            m_lbFreeWarTimes.gameObject.SetActive(false);
            StopCoroutine("StartAvoidTime");
        }


        IEnumerator StartAvoidTime()
        {
            // One WaitForSeconds is reused for every one-second tick. The loop runs until the
            // coroutine is stopped or the object is destroyed.
            WaitForSeconds waitForSeconds = new WaitForSeconds(1);
            while (true)
            {
                string avoidTime = Model.TreasureProxy.instance.GetAvoidTime();
                m_lbFreeWarTimes.text = _avoidTimeTitleStr + avoidTime;
                yield return waitForSeconds;
            }
        }

        void OnDestroy()
        {
            _tutorialFirstTarget = null;
            DestroyDelegates();
        }

        void RegisterDelegates()
        {
            Model.TreasureProxy.instance.addPlayerRobToListHandler += AddPlayerRobToList;
            Model.TreasureProxy.instance.startAvoidTimeHandler += StartAvoidTimeHandler;
            Model.TreasureProxy.instance.endAvoidTimeHandler += EndAvoidTimeHandler;
            Game.Model.GameProxy.instance.setBaseResHandler += UpdateEnergyHandler;
            Model.TreasureProxy.instance.closePlayerListHandler += ClickCloseHandler;
        }

        void DestroyDelegates()
        {
            Model.TreasureProxy.instance.addPlayerRobToListHandler -= AddPlayerRobToList;
            Model.TreasureProxy.instance.startAvoidTimeHandler -= StartAvoidTimeHandler;
            Model.TreasureProxy.instance.endAvoidTimeHandler -= EndAvoidTimeHandler;
            Game.Model.GameProxy.instance.setBaseResHandler -= UpdateEnergyHandler;
            Model.TreasureProxy.instance.closePlayerListHandler -= ClickCloseHandler;
        }
        void InitUI()
        {
            m_lbRefreshBtn.text = GameBase.Language.Language.GetLanguageById(14600205);
            m_playerTempletView.gameObject.SetActive(false);

            // A temporary item-type GameResData is built only so the shared helpers can produce
            // the debris name and colour.
            Game.Model.GameResData data = new Game.Model.GameResData();
            data.subId = debrisId;
            data.eGameResType = Game.EGameResType.ITEM;
            m_lbDebrisName.text = Game.GameResUtil.GetGameResName(data);
            m_lbDebrisName.color = Game.GameResUtil.GetGameResColor(data);
        }

        public void SetNeedEnergy(uint energy)
        {
            m_lbConsumeEnergy.text = GameBase.Language.Language.GetLanguageById(14600204, energy);
        }

        void AddPlayerRobToList(Dictionary<ulong, TreasurePlayerInfo> playerDic)
        {
            Util.TransformUtil.ClearChildren(m_playerGrid.transform, true);

            // Keys are copied first and each value is looked up again, so rows are added in the
            // order of the copied keys.
            List<ulong> list = new List<ulong>(playerDic.Keys);

            // This flag is reset on every rebuild. As a result, the first row of each rebuild
            // becomes the tutorial target, and gotTreasureListHandler fires once per non-empty
            // list. An empty dictionary leaves _tutorialFirstTarget unchanged.
            bool gotTutorialTarget = false;
            for (int i = 0, Count = list.Count; i < Count; ++i)
            {
                TreasurePlayerInfo temp = null;
                if (playerDic.TryGetValue(list[i], out temp))
                {
                    AddPlayerTempletToList(ref gotTutorialTarget, temp);
                }
            }
            m_playerGrid.Reposition();
            m_scrollView.ResetPosition();
        }

        void AddPlayerTempletToList(ref bool gotTutorialTarget, TreasurePlayerInfo playerInfo)
        {
            GameObject gameObj = Instantiate(m_playerTempletView.gameObject) as GameObject;
            gameObj.SetActive(true);
            gameObj.transform.SetParent(m_playerGrid.transform, false);
            TreasurePlayerTempletView templetView = gameObj.GetComponent<TreasurePlayerTempletView>();
            templetView.SetData(playerInfo, debrisId);
            if (gotTutorialTarget == false)
            {
                gotTutorialTarget = true;
                _tutorialFirstTarget = templetView;
                // The tutorial handler is invoked only when something is subscribed to it.
                if (Controller.TreasureController.instance.gotTreasureListHandler != null)
                {
                    Controller.TreasureController.instance.gotTreasureListHandler();
                }
            }
        }

        void UpdateEnergyHandler(Game.EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            // Changes to other base resources are ignored. The label shows the current and maximum
            // JingLi taken from PlayerInfo.
            if (eBaseResType == Game.EBaseResType.JingLi)
            {
                Game.Model.PlayerInfo info = Game.Model.GameProxy.instance.PlayerInfo;
                m_lbCurrEnergy.text = GameBase.Language.Language.GetLanguageById(14600203, info.GetBaseRes(Game.EBaseResType.JingLi), info.GetBaseRes(Game.EBaseResType.JingLiMax));
            }
        }

        public void ClickCloseHandler()
        {
            UIUtil.PlayCloseViewAni(core, this.gameObject, "CallClose", UIUtil.EViewAniType.NormalView);
        }

        void CallClose()
        {
            UI.UIMgr.instance.Close(PrefabPath);
        }


        public void ClickRefreshHanlder()
        {
            Controller.TreasureController.instance.RequestGetRobList(debrisId);
        }

        public void ClickFiveWarHandler(ulong charID)
        {
            // Only the five-times battle is gated by FunctionIsOpen. The single battle below is
            // sent without that check.
            if (Game.Model.GameProxy.instance.FunctionIsOpen(Game.FunctionType.RobFive, true))
            {
                Controller.TreasureController.instance.RequestBattleStart(debrisId, charID, Game.eTreasureTimes.Five);
            }
        }

        public void ClickOneWarHandler(ulong charID)
        {
            Controller.TreasureController.instance.RequestBattleStart(debrisId, charID, Game.eTreasureTimes.One);
        }

    }
}
