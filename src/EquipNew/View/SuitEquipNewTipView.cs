/*
 * Shows a tappable equipment icon built from equipment config data. The icon view is created under
 * iconRoot on the first call, and its scale, collider, tip setting and data are reapplied on every
 * SetInfo.
 */
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using UnityEngine;


namespace Zenlavio.EquipNew.View
{
    public class SuitEquipNewTipView : MonoBehaviour
    {
        public Transform iconRoot;
        private GameResBigView resBigView;

        public void SetInfo(Zenlavio.EquipNew.Model.EquipNewData data)
        {
            if (resBigView == null)
            {
                resBigView = GameResUtil.GetBaseResBigView(iconRoot, true);
            }
            RecycleResData resData = new RecycleResData();
            resData.subId = data.newEquipID;
            resData.eGameResType = EGameResType.EQUIP;
            resData.guid = 0;
            resData.count = 1;
            resBigView.Scale = 50;
            resBigView.isEnabledCollider = true;
            resBigView.isShowTip = true;
            resBigView.GameResData = resData;
        }
    }
}
