
/*
 * Fills the detail panel for one weapon from a GodWeaponInfo: icon, name colored by quality,
 * level, the current bonus text and, below the top level, the next level's costs and bonuses. The
 * costs come from the row returned by GetNextLevelData, so the panel shows what the coming upgrade
 * will take. At the top level the cost and next-bonus fields are emptied and the max-level hint is
 * shown instead.
 */
using GameBase.Language;

using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.GodWeapon.Model;
using Zenlavio.Hero.View;
using Zenlavio.Protocol;
using Zenlavio.UI.Component;
using Zenlavio.Util;

using UnityEngine;

namespace Zenlavio.GodWeapon.View
{
    public class GodWeaponItemDetailSubView : MonoBehaviour
    {
        #region inspector fields

        public Transform spIcon; // 神器图标
        public UILabel lbLevel; // 神器等级

        public UILabel lbName; // 名称

        public UILabel lbCurrentProp; // 当前属性加成

        public UILabel lbNextProp; // 下级属性加成
        public UILabel lbPrice; // 升级价格
        public UISprite spPriceIcon; // 升级价格对应的资源图标
        public UILabel lbCount; // 升级道具需求数量
        public UILabel lbDesc; // 神器描述

        /// <summary>
        /// 升下级时出现
        /// </summary>
        public UILabel lbLevelUpWord;

        /// <summary>
        /// 达到满级时出现
        /// </summary>
        public UILabel lbReachedMaxHint;

        #endregion

        /// <summary>
        /// Created on the first SetInfo call under spIcon and reused afterwards, so later calls
        /// only update its content.
        /// </summary>
        private GameResBigView bigView;

        /// <summary>
        /// Does nothing for a null info; every other call rewrites all labels, so one panel can be
        /// reused for different weapons.
        /// </summary>
        public void SetInfo(GodWeaponInfo info)
        {
            if (info == null)
            {
                return;
            }

            lbReachedMaxHint.text = Language.GetLanguageById(14820200); // "已达到神器满级！"
            lbLevelUpWord.text = Language.GetLanguageById(14820016); // "升下一级"

            // 图标
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(spIcon as Transform, true);
                bigView.Scale = 80;
            }

            bigView.SetResInfo((EQuality)info.Quality, info.AtlasName, info.IconName);

            // 名称
            lbName.text = info.ItemName;
            lbName.color = GameUtil.GetColorByQuality((EQuality)info.Quality);

            // 当前加层数
            lbLevel.text = Language.GetLanguageById(14820013, info.Level);

            // At level 0 the text is the lowest row's description, which GodWeaponInfo.UpdateLevel
            // sets only for level 0; higher levels format the current bonuses instead.
            if (info.Level == 0)
            {
                lbCurrentProp.text = info.BasePropDesc;
            }
            else
            {
                lbCurrentProp.text = Language.GetLanguageById(14820014,
                    UIUtil.GetPropertyDataDescribe(info.PropBaseValue, info.PropBasePercent, false, false));
            }

            // 升级需求及下级属性加成描述
            bool isLvMax = info.HasReachedMaxLevel();
            // Max level means no row exists for level + 1.
            if (isLvMax)
            {
                lbCount.text = string.Empty;
                spPriceIcon.gameObject.SetActive(false);
                lbPrice.text = string.Empty;

                lbLevelUpWord.gameObject.SetActive(false);
                lbNextProp.text = string.Empty;

                lbReachedMaxHint.gameObject.SetActive(true);
            }
            else
            {
                lbReachedMaxHint.gameObject.SetActive(false);
                lbLevelUpWord.gameObject.SetActive(true);

                // The costs come from the next level's row, as the list, the red dot and the
                // request's check read them.
                GodWeaponData data = info.GetNextLevelData();
                // Shows the item name, the owned count and the required count from the first item
                // cost entry.
                if (data != null && data.promoteItemCost != null)
                {
                    lbCount.text = Language.GetLanguageById(14820017, GameResUtil.GetGameResName(data.promoteItemCost[0]),
                        GameResUtil.GetGameResCount(data.promoteItemCost[0], true), data.promoteItemCost[0].count);
                }
                else
                {
                    lbCount.text = string.Empty;
                }

                if (data != null && data.promoteBaseCost != null)
                {
                    spPriceIcon.gameObject.SetActive(true);
                    spPriceIcon.atlas = GameResUtil.GetGameResAtlas(data.promoteBaseCost[0], false);
                    spPriceIcon.spriteName = GameResUtil.GetGameResIcon(data.promoteBaseCost[0], false);

                    lbPrice.text = data.promoteBaseCost[0].count.ToString();
                }
                else
                {
                    // Without a base cost the level-up word is hidden along with the price.
                    lbLevelUpWord.gameObject.SetActive(false);
                    spPriceIcon.gameObject.SetActive(false);
                    lbPrice.text = string.Empty;
                }

                if (data != null)
                {
                    // Shows the next row's own bonuses, not the difference from the current level.
                    lbNextProp.text = Language.GetLanguageById(14820015,
                        UIUtil.GetPropertyDataDescribe(data.pdBaseValue, data.pdBasePercent, false, false));
                }
                else
                {
                    lbNextProp.text = string.Empty;
                }
            }

            // 描述
            lbDesc.text = info.ItemDesc;
        }
    }
}
