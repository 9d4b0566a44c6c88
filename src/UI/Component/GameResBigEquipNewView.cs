/*
 * Draws strengthen and refine marks on an equipment icon in one of two layouts chosen by isSwitch.
 * With isSwitch set, the top star and the strengthen label appear only for non-zero levels, and
 * their EquipNewEffect components are switched on to match. Both effects go to managerCurr only
 * when both levels are non-zero. With isSwitch cleared, the bottom star and refine label are used
 * and the effects are left untouched.
 */
using Zenlavio.EquipNew;
using Zenlavio.EquipNew.Model;
using UnityEngine;

namespace Zenlavio.UI.Component
{
    public class GameResBigEquipNewView : MonoBehaviour
    {
        /// <summary>
        /// 星星
        /// </summary>
        public UISprite starIconSprite;
        /// <summary>
        /// 强化等级
        /// </summary>
        public UILabel strengLevel;
        /// <summary>
        /// 精炼等级
        /// </summary>
        public UILabel refineLevel;
        /// <summary>
        /// 在强化状态下的精炼星星
        /// </summary>
        public UISprite starIconBottom;
        /// <summary>
        /// 在强化状态下的精炼等级
        /// </summary>
        public UILabel refineLevelBottom;

        public EquipNewEffectManager managerCurr;

        [HideInInspector]
        public bool isSwitch = true;

        public void SetInfo(EquipNewInfo _equip)
        {
            // Only one star sprite is active at a time, and the top one may still be hidden below
            // when refine is 0.
            starIconBottom.gameObject.SetActive(!isSwitch);
            starIconSprite.gameObject.SetActive(isSwitch);
            if (isSwitch)
            {
                var starIconEffect = starIconSprite.gameObject.GetComponent<EquipNewEffect>();
                starIconEffect.isOpen = false;
                var effect = strengLevel.gameObject.GetComponent<EquipNewEffect>();
                effect.isOpen = false;
                if (_equip.EquipStrengthenLevel == 0)
                {
                    effect.isOpen = false;
                    strengLevel.gameObject.SetActive(false);
                }
                else
                {
                    effect.isOpen = true;
                    strengLevel.gameObject.SetActive(true);
                    strengLevel.text = "+" + _equip.EquipStrengthenLevel.ToString();
                }
                if (_equip.EquipRefine == 0)
                {
                    starIconEffect.isOpen = false;
                    starIconSprite.gameObject.SetActive(false);
                }
                else
                {
                    starIconEffect.isOpen = true;
                    starIconSprite.gameObject.SetActive(true);
                    refineLevel.text = _equip.EquipRefine.ToString();
                }
                // Example: strengthen 5 with refine 0 shows "+5" without a star and registers
                // nothing with managerCurr, while strengthen 5 with refine 2 registers both
                // effects.
                if (starIconEffect.isOpen && effect.isOpen)
                {
                    managerCurr.AddItem(effect);
                    managerCurr.AddItem(starIconEffect);
                }
            }
            else
            {
                if (_equip.EquipStrengthenLevel == 0)
                {
                    strengLevel.text = string.Empty;
                }
                else
                {
                    strengLevel.text = "+" + _equip.EquipStrengthenLevel.ToString();
                }
                if (_equip.EquipRefine == 0)
                {
                    starIconBottom.gameObject.SetActive(false);
                }
                else
                {
                    starIconBottom.gameObject.SetActive(true);
                }
                // This is set even at refine 0, where it reads "0" while its star is hidden.
                refineLevelBottom.text = _equip.EquipRefine.ToString();
            }
        }
    }
}
