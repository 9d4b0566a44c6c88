/*
 * Fills one row from an equipment record and passes taps up to the nearest EquipNewBagView above
 * it. SetInfo must run before a tap, since ClickSelectHandler hands over the equip field that
 * SetInfo stores. The icon view is created on the first SetInfo and reused when the row is filled
 * again.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;

namespace Zenlavio.EquipNew.View
{
    /// <summary>
    /// One row of EquipNewBagView: icon, name and strengthen level of an unworn piece; tapping it
    /// equips the piece through the bag view.
    /// </summary>
    public class EquipNewBagTemplateView : MonoBehaviour
    {
        public Transform equipIconRoot;
        public UILabel equipName;
        public UILabel equipLevel;

        public EquipNewInfo equip;
        private GameResBigView resBigView;

        public void SetInfo(EquipNewInfo equipInfo)
        {
            equip = equipInfo;
            if (resBigView == null)
            {
                resBigView = GameResUtil.GetBaseResBigView(equipIconRoot, true);
                // The name is hidden on the icon because the row shows it in equipName.
                resBigView.isShowName = false;
            }
            // RecycleResData carries the guid so the icon refers to this piece, not only its
            // template ID.
            RecycleResData data = new RecycleResData();
            data.eGameResType = EGameResType.EQUIP;
            data.subId = equipInfo.Data.newEquipID;
            data.guid = equipInfo.Guid;
            data.count = 1;
            // The equipment is given to the view before its data.
            resBigView.equip = equipInfo;
            resBigView.GameResData = data;

            equipName.text = Language.GetLanguageById(equipInfo.Data.equipName);
            equipName.color = GameUtil.GetColorByQuality(equipInfo.Data.quality);
            equipLevel.text = Language.GetLanguageById(10410049, equipInfo.EquipStrengthenLevel);
        }

        public void ClickSelectHandler()
        {
            // Searches up the hierarchy; a row with no EquipNewBagView above it does nothing on
            // tap.
            EquipNewBagView bagView = NGUITools.FindInParents<EquipNewBagView>(gameObject);
            if (bagView != null)
            {
                bagView.SelectEquipHandler(equip);
            }
        }
    }
}
