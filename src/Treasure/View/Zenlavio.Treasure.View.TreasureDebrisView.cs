/*
 * Shows one treasure's big icon with its debris items placed on a circle around it. SetDebrisData
 * clears the old debris icons and adds one icon for each debris entry. Each icon shows the
 * player's owned count and is grayed out at zero. Clicking an owned debris shows its item tips;
 * clicking one the player lacks opens the treasure player list for that debris, with the
 * treasure's jingLi cost.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.Treasure.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Treasure.View
{
    public class TreasureDebrisView : MonoBehaviour
    {
        // 宝物的icon大图
        private GameResBigView m_treasureResBigView;

        public GameObject m_debrisContainer;

        // UI顶层，用于显示引导特效
        public GameObject uiEffectGO;       

        /// <summary>
        /// Starting angle in degrees for a given debris count; a count missing here starts at 0.
        /// </summary>
        private Dictionary<uint, float> _iconPointDic;

        public Transform resRoot1;

        public GameObject TutorialTopChipBtn
        {
            get
            {
                return _topChipBtn;
            }
        }

        private GameObject _topChipBtn;

        public bool ShowUIEffect
        {
            set
            {
                if (uiEffectGO != null)
                {
                    uiEffectGO.SetActive(value);
                }
            }
        }

        void Awake()
        {
            _iconPointDic = new Dictionary<uint, float>();
            _iconPointDic.Add(3, 330);
            _iconPointDic.Add(4, 405);
            _iconPointDic.Add(5, 18);
            _iconPointDic.Add(6, 0);

            // Keeps the guide effect hidden until it is turned on; the setter does nothing while
            // uiEffectGO is missing.
            ShowUIEffect = false;
        }

        public void SetDebrisData(TreasureData treasureData)
        {
            // A new big icon is made under resRoot1 on each call and shows the treasure's first
            // entry.
            m_treasureResBigView = GameResUtil.GetBaseResBigView(resRoot1.transform);
            m_treasureResBigView.isShowName = true;
            m_treasureResBigView.isShowCount = true;
            m_treasureResBigView.nameLabel.fontSize = 24;
            m_treasureResBigView.nameYOffset = -86;
            m_treasureResBigView.GameResData = treasureData.treasure[0];
                   

            int debrisCount = treasureData.debris.Length;
            float iconAngle = 0;

            _iconPointDic.TryGetValue((uint)debrisCount, out iconAngle);
            TransformUtil.ClearChildren(m_debrisContainer.transform);

            for (int i = 0; i < debrisCount; i++)
            {

                // The step comes from integer division of 360 by the debris count. Example: five
                // debris start at 18 and step 72, giving 18, 90, 162, 234 and 306 degrees. Four
                // debris start at 405, the same as 45, and land at 45, 135, 225 and 315.
                double iconRadian = (iconAngle + 360 / treasureData.debris.Length * i) * Math.PI / 180.0;

                // Radius 180 around the debris container's origin.
                float x = (float)(180 * Math.Cos(iconRadian));
                float y = (float)(180 * Math.Sin(iconRadian));

                AddDebrisIcon(i, treasureData.debris[i], x, y);
            }
        }

        /// <summary>
        /// 添加碎片, rewardX, rewardY 进行移动和动画播放
        /// </summary>
        public void AddDebrisIcon(int index, GameResData resData, float debrisX, float debrisY)
        {
            ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(resData.subId);

            GameResData debrisResData = new GameResData();
            debrisResData.subId = resData.subId;
            debrisResData.eGameResType = resData.eGameResType;
            // A debris with no item record counts as zero owned.
            debrisResData.count = itemInfo == null ? 0 : itemInfo.m_uiCount;

            GameResBigView gameResBigView = GameResUtil.GetBaseResBigView(m_debrisContainer.transform, false);
            gameResBigView.isShowName = true;
            gameResBigView.IsShowBgFrame = true;
            gameResBigView.Scale = 80;
            gameResBigView.nameYOffset = -75;
            gameResBigView.IsNameScale = false;
            gameResBigView.nameLabel.fontSize = 20;

            gameResBigView.GameResData = debrisResData;
            gameResBigView.transform.localPosition = new Vector3(debrisX, debrisY);

            gameResBigView.isEnabledCollider = true;
            gameResBigView.onClickAction1 = ClickIcon;

            // 有道具时icon有背景框，无道具时无背景框只显示道具的灰色图片
            if (itemInfo != null && itemInfo.m_uiCount > 0)
            {
                gameResBigView.SetNormal();
            }
            else
            {
                gameResBigView.SetGray();
            }

            // The second icon (index 1) is exposed through TutorialTopChipBtn; with fewer than two
            // debris that field is not updated.
            if (index == 1)
            {
                _topChipBtn = gameResBigView.gameObject;
            }
        }

        public void ClickIcon(GameResBigView resView)
        {
            // Ownership is read again at click time, so the choice between tips and the player
            // list follows the current count, not the count when the icon was built.
            ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(resView.GameResData.subId);

            // 如果有该道具弹出Tips第二种模式
            if (itemInfo != null && itemInfo.m_uiCount > 0)
            {
                ResSystemTips.ResSystemTips.ShowResTips(resView.GameResData.eGameResType, resView.GameResData.subId, ResTipsType.Normal);
            }
            else
            {
                OpenPlayerList(resView);
            }
        }

        private void OpenPlayerList(GameResBigView resView)
        {
            // The player list gets the debris id and the jingLi value of the treasure that this
            // debris belongs to.
            TreasureListView treasureListView = UIMgr.instance.Open<TreasureListView>("ui/treasure/treasure_list_view");
            treasureListView.debrisId = resView.GameResData.subId;
            TreasureData treasureData = TreasureProxy.instance.GetTreasureDataByDebrisId(resView.GameResData.subId);
            uint needEnergy = treasureData.jingLi;
            treasureListView.SetNeedEnergy(needEnergy);
        }

        public void ClickFreeWarBtn()
        {
            UIMgr.instance.Open<UseFreeWarView>("ui/treasure/use_free_war_view");
        }
    }
}
