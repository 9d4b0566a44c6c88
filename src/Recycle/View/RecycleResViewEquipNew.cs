/*
 * Equipment recycle panel built on RecycleResBase. Awake subscribes to the proxy and runs Init,
 * which sets the labels and then the slots. Start draws the slots from the proxy's current state,
 * and OnDestroy unsubscribes. When the proxy reports items gained for this type, the panel
 * restarts effect2 and runs SetState; a button opens the equipment preview view.
 */
namespace Zenlavio.Recycle.View
{
    using System.Collections.Generic;
    using UnityEngine;
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.UI;
    using Zenlavio.Recycle.Model;

    public class RecycleResViewEquipNew : RecycleResBase
    {
        public UILabel resolveLabel;

        public UILabel autoAddLabel;

        public UILabel helpDesc;
        public UILabel equipNewPreview;

        public GameObject effect2;

        void Awake()
        {
            RegisterListener();
            // Skips Init when it has already run on this instance.
            if (isInit == false)
            {
                Init();
            }
        }

        void Start()
        {
            // Start runs after Awake, so the slots already have their indices when the proxy state
            // is drawn.
            UpdateSelectRes(recycleType, RecycleProxy.instance.GetResDic(recycleType));
        }

        void OnDestroy()
        {
            UnRegisterListener();
        }

        protected override void RegisterListener()
        {
            base.RegisterListener();
        }

        protected override void UnRegisterListener()
        {
            base.UnRegisterListener();
        }

        public override void Init()
        {
            isInit = true;
            InitUIWords();
            base.Init();
        }

        public override void InitUIWords()
        {
            resolveLabel.text = GameBase.Language.Language.GetLanguageById(10710004);
            autoAddLabel.text = GameBase.Language.Language.GetLanguageById(10710005);
            helpDesc.text = GameBase.Language.Language.GetLanguageById(10710006);
            equipNewPreview.text = GameBase.Language.Language.GetLanguageById(10710056);
        }

        protected override void RecycleGetItem(ERecycleType recycleType, List<GameResData> resGetList)
        {
            if (this.recycleType == recycleType)
            {
                // Turning the effect off before on restarts it even when it is still showing from
                // the last recycle.
                effect2.gameObject.SetActive(false);
                effect2.gameObject.SetActive(true);
                StartCoroutine("SetState", resGetList);
            }
        }

        protected override void UpdateSelectRes(ERecycleType type, Dictionary<uint, RecycleResData> recycleResDic)
        {
            base.UpdateSelectRes(type, recycleResDic);
        }

        public void ClickEquipNewPreviewHandler()
        {
            UIMgr.instance.Open<RecruitPreviewEquipNewView>("ui/recycle/recruit_preview_equip_new_view");
        }
    }
}
