/*
 * Shared base for equipment tab views: holds the equipment and hero being shown and draws the
 * equipment's icon under a common root. OpenUI stores both. Subclasses override Equip and
 * SetNeedRes to refresh their own widgets, and call LoadGameResBigView to show either the piece as
 * it is or a preview of a higher awake level.
 */
using UnityEngine;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.UI.Component;

namespace Zenlavio.EquipNew.View
{
    /// <summary>
    /// Base of the tabs of EquipNewStrengthenRefineView (strengthen, refine, evolve, awaken, upgrade).
    /// </summary>
    public abstract class AbstractEquipNewView : MonoBehaviour
    {
        public Transform equipIconRoot;

        /// <summary>
        /// Set by both Equip and OpenUI; LoadGameResBigView reads it, so one of them must run
        /// first.
        /// </summary>
        protected EquipNewInfo _equip;
        protected HeroInfo hero;
        protected GameResBigView resBigView;

        public virtual EquipNewInfo Equip
        {
            set { _equip = value; }
        }

        public virtual void OpenUI(EquipNewInfo equip, HeroInfo _hero)
        {
            _equip = equip;
            hero = _hero;
        }

        public virtual void SetNeedRes()
        {
        }

        /// <summary>
        /// Shows the current equipment in equipIconRoot; a positive awakeOffset previews its icon
        /// that many awake levels above the current one.
        /// </summary>
        protected void LoadGameResBigView(int awakeOffset, bool isShowDetail = false)
        {
            if (resBigView == null)
            {
                // Created on the first call and reused afterwards.
                resBigView = GameResUtil.GetBaseResBigView(equipIconRoot, true);
            }
            resBigView.IsShowDetail = isShowDetail;
            GameResData resData;
            // Preview path: plain data with no guid, and the view gets the raised awake level
            // instead of the equipment object; AwakeLevel 2 with offset 1 shows level 3.
            if (awakeOffset > 0)
            {
                resData = new GameResData();
                resBigView.EquipNewAwakeLevel = _equip.AwakeLevel + (uint)awakeOffset;
            }
            else
            {
                // Current path: the data carries this piece's guid and the view gets the equipment
                // itself.
                RecycleResData recycleResData = new RecycleResData();
                recycleResData.guid = _equip.Guid;
                resData = recycleResData;
                resBigView.equip = _equip;
            }
            // Both paths share these fields, and the view receives the data last, after its equip
            // or awake level has been set.
            resData.count = 1;
            resData.eGameResType = EGameResType.EQUIP;
            resData.subId = _equip.Data.newEquipID;
            resBigView.GameResData = resData;
        }
    }
}
