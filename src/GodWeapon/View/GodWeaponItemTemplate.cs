
/*
 * Drives one entry in the weapon list. SetInfo fills icon, level, name, bonus text and the next
 * level's item and price costs, choosing between two texts for each cost by whether the player
 * owns enough. Awake subscribes to GodWeaponController's weapon refresh delegate and OnDestroy
 * removes the subscription, so a destroyed entry is no longer called. When that delegate fires for
 * this entry's weapon, it reloads the info from GodWeaponProxy and redraws.
 */
using GameBase.Language;

using Zenlavio.Game;
using Zenlavio.GodWeapon.Controller;
using Zenlavio.GodWeapon.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;

using UnityEngine;

namespace Zenlavio.GodWeapon.View
{
    public class GodWeaponItemTemplate : MonoBehaviour
    {
        #region inspector fields

        public Transform spIcon; // 神器图标
        public UILabel lbLevel; // 神器等级

        public UILabel lbName; // 名称
        public UILabel lbProp; // 属性加成
        public UILabel lbPrice; // 升级价格
        public UISprite spPriceIcon; // 升级价格对应的资源图标
        public UILabel lbCount; // 升级道具需求数量

        /// <summary>
        /// 达到满级时出现
        /// </summary>
        public UILabel lbReachedMaxHint;

        /// <summary>
        /// 升级按钮
        /// </summary>
        public UILabel lbPromoteBtn;

        #endregion

        private GameResBigView bigView;

        #region prop

        /// <summary>
        /// Set by SetInfo and compared against the id passed to refresh calls.
        /// </summary>
        private GodWeaponInfo _info;

        public GodWeaponInfo Info
        {
            get { return _info; }
        }

        #endregion

        void Awake()
        {
            lbPromoteBtn.text = Language.GetLanguageById(14820100); // 神器升级
            lbReachedMaxHint.text = Language.GetLanguageById(14820200); // 已达到神器满级！

            RegisterDelegates();
        }

        void OnDestroy()
        {
            RemoveDelegates();
        }

        /// <summary>
        /// Paired with RemoveDelegates in OnDestroy; the same method is added and removed.
        /// </summary>
        void RegisterDelegates()
        {
            GodWeaponController.instance.refreshWeaponInfoDelegate += RefreshWeaponInfo;
        }

        void RemoveDelegates()
        {
            GodWeaponController.instance.refreshWeaponInfoDelegate -= RefreshWeaponInfo;
        }

        public void SetInfo(GodWeaponInfo info)
        {
            if (info == null)
            {
                return;
            }

            _info = info;

            // 图标
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(spIcon as Transform, true);
                bigView.Scale = 75;
            }

            bigView.SetResInfo((EQuality)info.Quality, info.AtlasName, info.IconName);

            if (info.Level > 0)
            // 等级(主界面只显示有等级的神器)
            {
                lbLevel.text = info.Level.ToString();
            }
            else
            {
                lbLevel.text = string.Empty;
            }

            // 名称
            lbName.text = info.ItemName;
            lbName.color = GameUtil.GetColorByQuality((EQuality)info.Quality);

            // 属性加成
            // 数值类型：
            // 升级不可继承（选用）
            if (info.BasePropDesc != null)
            {
                // BasePropDesc is set only at level 0, so this shows the lowest row's text for
                // locked weapons while other levels get the formatted bonuses.
                lbProp.text = info.BasePropDesc;
            }
            // 升级继承也跟不可继承属性更新时添加描述的方式
            else
            {
                lbProp.text = UIUtil.GetPropertyDataDescribe(info.PropBaseValue, info.PropBasePercent, true, false);
            }

            // 升级需求
            GodWeaponData data = info.GetNextLevelData();
            // isLvMax and data both come from the level + 1 lookup, so data is null exactly when
            // isLvMax is true.
            bool isLvMax = info.HasReachedMaxLevel();
            if (data != null && data.promoteItemCost != null && !isLvMax)
            {
                // Example: owning 3 of a required 5 picks text 14820022, owning 5 or more picks
                // 14820021; both get the owned and required counts.
                if (GameResUtil.GetGameResCount(data.promoteItemCost[0], true) >= data.promoteItemCost[0].count)
                {
                    lbCount.text = Language.GetLanguageById(14820021, GameResUtil.GetGameResCount(data.promoteItemCost[0], true),
                        data.promoteItemCost[0].count);
                }
                else
                {
                    lbCount.text = Language.GetLanguageById(14820022, GameResUtil.GetGameResCount(data.promoteItemCost[0], true),
                       data.promoteItemCost[0].count);
                }
            }
            else
            {
                // 该神器已满级
                lbCount.text = string.Empty;
            }

            // 升级价格
            if (data != null && data.promoteBaseCost != null && data.promoteBaseCost[0] != null && !isLvMax)
            {
                spPriceIcon.gameObject.SetActive(true);
                spPriceIcon.atlas = GameResUtil.GetGameResAtlas(data.promoteBaseCost[0], false);
                spPriceIcon.spriteName = GameResUtil.GetGameResIcon(data.promoteBaseCost[0], false);
                // Same enough-or-not choice for the price, which shows only the required amount.
                if (GameResUtil.GetGameResCount(data.promoteBaseCost[0], true) >= data.promoteBaseCost[0].count)
                {
                    lbPrice.text = Language.GetLanguageById(14820019, data.promoteBaseCost[0].count);
                }
                else
                {
                    lbPrice.text = Language.GetLanguageById(14820020, data.promoteBaseCost[0].count);
                }
                lbReachedMaxHint.gameObject.SetActive(false);
            }
            else
            {
                // The max-level hint shows whenever the price block is not shown, which includes a
                // next row without a base cost.
                lbReachedMaxHint.gameObject.SetActive(true);
                spPriceIcon.gameObject.SetActive(false);
                lbPrice.text = string.Empty;
            }
        }

        private void RefreshWeaponInfo(uint weaponId)
        {
            // Every entry receives every refresh, so entries for other weapons return here.
            if (_info.WeaponId != weaponId)
            {
                return;
            }

            // If the proxy has no info for the id, SetInfo returns at once and the entry keeps its
            // old content.
            SetInfo(GodWeaponProxy.instance.GetWeaponInfo(weaponId));
        }
    }
}
