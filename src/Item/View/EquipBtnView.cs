/*
 * Shows one equipment item as an icon with its name and details, and can mark that icon as
 * selected.
 */
using UnityEngine;

using Zenlavio.EquipNew.Model;
using Zenlavio.UI.Component;
using Zenlavio.Game;
namespace Zenlavio.Item.View
{
    public class EquipBtnView : MonoBehaviour {

        public EquipNewInfo equip;

        public Transform iconRoot;

        private GameResBigView resBigView = null;

        /// <summary>
        /// A null equipment, or one without config data, is ignored, so the previous icon and equip
        /// stay as they were.
        /// </summary>
        public void SetInfo(EquipNewInfo equipInfo)
        {
            if (equipInfo == null || equipInfo.Data == null)
            {
                return;
            }

            this.equip = equipInfo;

            // The icon view is created under iconRoot on the first accepted call and reused
            // afterwards.
            if (resBigView == null)
            {
                resBigView = GameResUtil.GetBaseResBigView(iconRoot);
            }
            Zenlavio.Game.Model.RecycleResData recgameData = new Zenlavio.Game.Model.RecycleResData();
            recgameData.subId = equipInfo.Data.newEquipID;
            recgameData.eGameResType = EGameResType.EQUIP;
            recgameData.guid = equipInfo.Guid;
            recgameData.count = 1;

            resBigView.isShowName = true;
            resBigView.IsShowDetail = true;

            resBigView.GameResData = recgameData;
        }

        public void SetSelected(bool bSelected)
        {
            // Before the first accepted SetInfo there is no icon view, so the selection is
            // ignored.
            if (resBigView)
            {
                resBigView.IsShowSelectFrame = bSelected;
            }
        }
    }
}
