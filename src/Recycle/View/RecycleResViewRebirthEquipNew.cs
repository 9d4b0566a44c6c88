/*
 * Equipment rebirth panel on RecycleResBase whose detail line reads only slot 0, showing the
 * strengthen level and refine of the equipment placed there. It hides the info background when
 * slot 0 is empty. The rebirth diamond cost from GameData is shown on a label and checked against
 * the player's diamonds before the base resolve flow runs. effect1 is on while the panel is
 * enabled, effect2 replays when items are gained for this type, and both turn off on disable.
 */
namespace Zenlavio.Recycle.View
{
    using System.Collections.Generic;
    using GameBase.Language;
    using Zenlavio.EquipNew.Model;
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.Recycle.Model;
    using Zenlavio.UI;
    using Zenlavio.Util;
    using UnityEngine;

    public class RecycleResViewRebirthEquipNew : RecycleResBase
    {
        public UILabel resolveLabel;

        public UILabel needResCount;

        public UILabel equipNewBaseInfo;
        public UILabel helpDesc;

        public GameObject effect1;
        public GameObject effect2;
        public GameObject infoBg;

        void Awake()
        {
            RegisterListener();
            if (isInit == false)
            {
                Init();
            }
        }

        void Start()
        {
            UpdateSelectRes(recycleType, RecycleProxy.instance.GetResDic(recycleType));
        }

        void OnDestroy()
        {
            UnRegisterListener();
        }

        public override void InitUIWords()
        {
            base.InitUIWords();
            // The detail line stays empty until UpdateSelectRes finds an item in slot 0.
            equipNewBaseInfo.text = string.Empty;
            resolveLabel.text = Language.GetLanguageById(10710014);
            // The label shows rebirthEquipDiamonds, the same cost ClickResolveHandler checks.
            needResCount.text = GameData.GetGameData().rebirthEquipDiamonds.ToString();
            helpDesc.text = Language.GetLanguageById(10710063);
        }

        protected override void RegisterListener()
        {
            base.RegisterListener();
        }

        protected override void UnRegisterListener()
        {
            base.UnRegisterListener();
        }

        private void OnEnable()
        {
            effect1.gameObject.SetActive(true);
        }
        private void OnDisable()
        {
            effect1.gameObject.SetActive(false);
            effect2.gameObject.SetActive(false);
        }

        public override void Init()
        {
            // Unlike the other panels, the slots are initialised before the labels; isInit is set
            // inside base.Init.
            base.Init();
            InitUIWords();
        }

        protected override void RecycleGetItem(ERecycleType recycleType, List<GameResData> resGetList)
        {
            if (recycleType == this.recycleType)
            {
                effect2.gameObject.SetActive(false);
                effect2.gameObject.SetActive(true);
                StartCoroutine("SetState", resGetList);
            }
        }

        protected override void UpdateSelectRes(ERecycleType type, Dictionary<uint, RecycleResData> recycleResDic)
        {
            base.UpdateSelectRes(type, recycleResDic);
            // recycleResDic must contain key 0, since indexing a missing key throws.
            if (recycleResDic[0] == null)
            {
                equipNewBaseInfo.text = string.Empty;
                infoBg.SetActive(false);
                return;
            }
            // The background stays shown when the equipment lookup below finds nothing, leaving
            // the label empty.
            infoBg.SetActive(true);
            EquipNewInfo info = EquipNew.EquipNewProxy.instance.GetEquipInfo(recycleResDic[0].guid);
            if (info == null)
            {
                equipNewBaseInfo.text = string.Empty;
                return;
            }
            equipNewBaseInfo.text = Language.GetLanguageById(10710065, info.EquipStrengthenLevel, info.EquipRefine);
        }

        public override void ClickResolveHandler()
        {
            // Recycling stops only when the cost is strictly greater than the diamonds held. With
            // a cost of 100, exactly 100 diamonds proceeds to the base handler, which opens the
            // bag instead when nothing is placed.
            if (GameData.GetGameData().rebirthEquipDiamonds > GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond))
            {
                Alert.FlyWordErr(Language.GetLanguageById(10181014));
                return;
            }
            base.ClickResolveHandler();
        }
    }
}
