/*
 * Panel for recycling heroes and recruit tokens, built on RecycleResBase with the same Awake,
 * Start and OnDestroy lifecycle as the equipment panel. effectList runs parallel to soltList, and
 * Init hides every effect. When the proxy reports items gained for this type, each occupied slot's
 * effect restarts before SetState clears the slots and shows the awards. A button opens the
 * recruit preview view.
 */
namespace Zenlavio.Recycle.View
{
    using System.Collections.Generic;
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.UI;
    using Zenlavio.Recycle.Model;
    using UnityEngine;
    using Zenlavio.Lottery.View;

    public class RecycleResViewHeroAndRecruitToken : RecycleResBase
    {
        public UILabel resolveLabel;

        public UILabel autoAddLabel;

        public UILabel helpDesc;
        public UILabel heroPreview;

        public List<GameObject> effectList;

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
            // Effects start hidden; null entries in effectList are skipped here and in
            // RecycleGetItem.
            for (int i = 0; i < effectList.Count; i++)
            {
                if (effectList[i] == null)
                {
                    continue;
                }
                effectList[i].gameObject.SetActive(false);
            }
            isInit = true;
            InitUIWords();
            base.Init();
        }

        public override void InitUIWords()
        {
            resolveLabel.text = GameBase.Language.Language.GetLanguageById(10710004);
            autoAddLabel.text = GameBase.Language.Language.GetLanguageById(10710005);
            helpDesc.text = GameBase.Language.Language.GetLanguageById(10710013);
            heroPreview.text = GameBase.Language.Language.GetLanguageById(139000001);
        }

        protected override void RecycleGetItem(ERecycleType recycleType, List<GameResData> resGetList)
        {
            if (this.recycleType == recycleType)
            {
                // effectList is read with the slot index, so it needs at least as many entries as
                // there are slots.
                for (int i = 0; i < soltList.Count; i++)
                {
                    if (soltList[i].resData == null)
                    {
                        continue;
                    }
                    if (effectList[i] == null)
                    {
                        continue;
                    }
                    // Turning an active effect off first makes the following SetActive(true)
                    // restart it.
                    if (effectList[i].activeSelf)
                    {
                        effectList[i].gameObject.SetActive(false);
                    }
                    effectList[i].gameObject.SetActive(true);
                }

                // The slots are still filled at this point; SetState clears them only after its
                // first 0.2 s wait.
                StartCoroutine("SetState", resGetList);
            }
        }

        protected override void UpdateSelectRes(ERecycleType type, Dictionary<uint, RecycleResData> recycleResDic)
        {
            base.UpdateSelectRes(type, recycleResDic);
        }

        public void ClickHeroPreviewHandler()
        {
            UIMgr.instance.Open<RecruitPreviewView>("ui/lottery/recruit_preview_view");
        }
    }
}
