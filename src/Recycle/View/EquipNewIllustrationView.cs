/*
 * Shows a popup for one piece of equipment with tabbed panels: an info panel, an access-way panel
 * listing where the item can be obtained, and a fate panel. Assigning EqiupNewData runs Init,
 * which feeds the info view, builds an EQUIP GameResData for the access-way view, and shows the
 * fate tab only for non-green, non-blue items that carry fate entries. Toggles switch panels by
 * matching index, and closing plays an animation that then calls RealClose by name to release the
 * prefab.
 */
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.AccessWay.View;
using Zenlavio.AccessWay.Model;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.Mgr;
using Zenlavio.Protocol;
using Zenlavio.ResSystemTips;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Language = GameBase.Language;

namespace Zenlavio.Recycle.View
{

    public class EquipNewIllustrationView : MonoBehaviour
    {

        public const string PrefabPath = "ui/recycle/equip_new_illustration_view";

        [SerializeField]
        public GameObject core;

        private EquipNewData _eqiupNewData;

        public List<UIToggle> toggleList;
        public List<GameObject> panelList;

        public UILabel labelInfo;
        public UILabel labelFate;
        public UILabel labelDropoutWay;
        public EquipNewInfoPreviewView infoView;
        public EquipNewFatePreviewView fateView;

        //获取方式
        public AccessWayView accessWayView;

        public EquipNewData EqiupNewData
        {
            set
            {
                _eqiupNewData = value;
                // Every assignment rebuilds all panels, so ClickSuitEquipNewSuitHandler can switch
                // the popup to another item in place.
                Init();
            }
        }

        void Start()
        {
            labelInfo.text = Language.Language.GetLanguageById(139000101);
            labelFate.text = Language.Language.GetLanguageById(139000104);
            labelDropoutWay.text = Language.Language.GetLanguageById(10140013);
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
        }

        private void Init()
        {
            infoView.EquipNewData = _eqiupNewData;

            //获取方式
            var gameResData = new GameResData();
            gameResData.eGameResType = EGameResType.EQUIP;
            gameResData.subId = _eqiupNewData.newEquipID;

            // Access ways are looked up by the item's newEquipID under the EQUIP resource type.
            var accessWayData = AccessWayData.GetAccessWayData(gameResData.subId, gameResData.eGameResType);

            accessWayView.SetDataInstantly(gameResData, accessWayData);
            accessWayView.title = Language.Language.GetLanguageById(136000001);
            accessWayView.grbvLocalPosition = new Vector3(-152.0f, 154.0f, 0.0f);

            ////绿色和蓝色不显示缘
            if (_eqiupNewData.quality == EQuality.Green ||
                _eqiupNewData.quality == EQuality.Blue ||
                _eqiupNewData.equipFateArray == null ||
                _eqiupNewData.equipFateArray.Length == 0)
            {
                // Scaling the third toggle to zero hides the fate tab but keeps it in toggleList,
                // so indexes used by RefreshPanels still line up; in this branch the fate view
                // gets no data.
                toggleList[2].transform.localScale = Vector3.zero;
            }
            else
            {
                toggleList[2].transform.localScale = Vector3.one;
                fateView.EquipNewData = _eqiupNewData;
            }

        }

        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        void RefreshPanels()
        {
            // Panel i is shown exactly when toggle i is on, so panelList must hold at least as
            // many entries as toggleList.
            for (int i = 0, iMax = toggleList.Count; i < iMax; i++)
            {
                panelList[i].SetActive(toggleList[i].value);
            }
        }

        public void ClickTag(UIToggle toggle)
        {
            // The handler also fires for the toggle being switched off; only the one turning on
            // triggers a refresh.
            if (toggle.value)
            {
                RefreshPanels();
            }
        }

        public void ClickClose()
        {
            // RealClose is invoked through its name string after the close animation, so renaming
            // that method stops the view from closing.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void ClickSuitEquipNewSuitHandler(EquipNewData suitEquip, uint id)
        {
            if (suitEquip != null)
            {
                EqiupNewData = suitEquip;
            }
            else
            {
                // With no data for the suit member, a Lack resource tip for id is shown and the
                // current item stays displayed.
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.EQUIP, id, ResTipsType.Lack, null);
            }
        }

    }
}
