/*
 * Draws one equipment button for the recycle screen: an icon for the equipment, grey when not
 * owned, and a count label. SetInfo must run first, since it stores the data SetCont reads and
 * creates the icon view, which is reused on later calls.
 */
using UnityEngine;
using Zenlavio.Game.Model;
using GameBase;
using Zenlavio.Item.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.Lottery.View;
using Zenlavio.Hero.Model;
using Zenlavio.UI.Component;
using Zenlavio.Game;
using Zenlavio.Util;

namespace Zenlavio.Recycle.View
{
    public class EquipNewButtonView : MonoBehaviour
    {
        public UILabel compoundCount;

        private EquipNewData _equipNewData;

        public EquipNewData EquipNewData
        {
            get { return this._equipNewData; }
        }

        private GameResBigView resView;
        public Transform iconRoot;

        public void SetInfo(EquipNewData data, bool isAlreadyHave)
        {
            this._equipNewData = data;

            GameResData gameResData = new GameResData();
            gameResData.eGameResType = EGameResType.EQUIP;
            //GameResData 中的id其实是subId
            gameResData.subId = data.newEquipID;
            gameResData.count = 1;

            // Created once with scale 120 and names shown; later calls only swap its data.
            if (null == resView)
            {
                resView = GameResUtil.GetBaseResBigView(iconRoot);
                resView.Scale = 120;
                resView.isShowName = true;
            }
            resView.GameResData = gameResData;
            if (!isAlreadyHave)
            {
                resView.SetGray();
            }
            else
            {
                resView.SetNormal();
            }

            SetCont(data);

        }

        public void SetCont(EquipNewData data)
        {
            // Green quality, horse and jewel equipment show no count. These checks use the
            // argument, while the item ids come from the stored _equipNewData.
            if (data.quality != EQuality.Green && data.partType != EEquipNewType.Horse
                    && data.partType != EEquipNewType.Jewel)
            {
                ItemInfo equipInfo = ItemProxy.instance.GetItemInfo(_equipNewData.equipmentId);
                ItemData equipData = ItemData.GetItemData(_equipNewData.equipmentId);
                // A missing item or item record counts as 0, so holding 3 of a needed 10 shows
                // 3/10, and nothing known shows 0/0.
                uint equipCount = equipInfo != null ? equipInfo.m_uiCount : 0;
                uint equipCompoundCount = equipData != null ? equipData.pointComItemVal : 0;
                compoundCount.text = equipCount + "/" + equipCompoundCount;
            }
            else
            {
                compoundCount.text = string.Empty;
            }
        }

    }
}
