/*
 * Draws one equipment slot of the master-goal view. Init resets the slot to its empty state: from
 * the slot index and the tab kind it picks the part type the view matches items against, and it
 * marks the slot HaveBag when the bag holds an item for that part. SetInfo then shows an equipped
 * item: its icon view, its name and its progress toward the next goal. It also sets the slot state
 * to Have or HaveBagPerfect, which the view uses to decide what a click does. Init must run before
 * SetInfo, because SetInfo reads the equipType that Init sets.
 */
namespace Zenlavio.EquipNew.View
{
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.Util;
    using UnityEngine;
    using System;
    using GameBase.Language;
    using Zenlavio.Item.Model;
    using Zenlavio.ResSystemTips;
    using Zenlavio.EquipNew.Controller;
    using Zenlavio.Hero.Model;
    using Zenlavio.UI;
    using Zenlavio.Effect;
    using Zenlavio.EquipNew.Model;
    using Zenlavio.Recycle.Model;
    using Zenlavio.Recycle.View;
    using Zenlavio.UI.Component;


    public class EquipNewSystemTemplate : MonoBehaviour
    {
        public const string EQUIP_ARMOUR = "zhuangbei_kuijia";
        public const string EQUIP_WEAPON = "zhuangbei_wuqi";
        public const string EQUIP_HELM = "zhuangbei_toukui";
        public const string EQUIP_BOOTS = "zhuangbei_xiezi";
        public const string EQUIP_HORSE = "zhuangbei_ma";
        public const string EQUIP_JEWEL = "zhuangbei_shipin";

        public UILabel equipName;

        public UILabel progressValue;
        public UISlider slider;
        public UISprite solt;
        public UISprite add;
        public UILabel tip;
        public UISprite refineIcon;
        public EquipNewInfo _equip;
        public EEquipNewType equipType;
        public EEquipSoltType soltState;

        GameResBigView resBigView;

        public Transform iconRoot;

        /// <summary>
        /// equipType is set only for indexes 0 to 3 on equipment tabs and 0 to 1 on treasure tabs.
        /// Any other index keeps the previous part type.
        /// </summary>
        public void Init(bool isStreng, int index)
        {
            progressValue.color = new Color32(255, 255, 255, 255);
            solt.gameObject.SetActive(true);
            solt.atlas = UIMgr.instance.GetAtlas("equipslot");
            add.gameObject.SetActive(false);
            iconRoot.gameObject.SetActive(false);

            refineIcon.gameObject.SetActive(false);

            if (isStreng)
            {
                switch (index)
                {
                    case 0:
                        solt.spriteName = EQUIP_WEAPON;
                        equipType = EEquipNewType.Weapon;
                        break;
                    case 1:
                        solt.spriteName = EQUIP_HELM;
                        equipType = EEquipNewType.Helmet;
                        break;
                    case 2:
                        solt.spriteName = EQUIP_ARMOUR;
                        equipType = EEquipNewType.Armor;
                        break;
                    case 3:
                        solt.spriteName = EQUIP_BOOTS;
                        equipType = EEquipNewType.Boot;
                        break;
                }
            }
            else
            {
                switch (index)
                {
                    case 0:
                        solt.spriteName = EQUIP_HORSE;
                        equipType = EEquipNewType.Horse;
                        break;
                    case 1:
                        solt.spriteName = EQUIP_JEWEL;
                        equipType = EEquipNewType.Jewel;
                        break;
                }
            }

            // Whatever sprite the switch chose, the slot ends with a generic frame by tab kind,
            // "shoushi_0" for treasure or "zhuangbei_0" for equipment. SetInfo later changes the
            // treasure frame to match item quality.
            if (equipType == EEquipNewType.Horse || equipType == EEquipNewType.Jewel)
            {
                solt.spriteName = "shoushi_" + 0;
            }
            else if (equipType == EEquipNewType.Boot ||
                equipType == EEquipNewType.Armor || equipType == EEquipNewType.Helmet || equipType == EEquipNewType.Weapon)
            {
                solt.spriteName = "zhuangbei_" + 0;
            }


            tip.text = Language.GetLanguageById(10100580);
            tip.gameObject.SetActive(true);

            // soltState is set to HaveBag when a bag item exists for this part. Otherwise it is
            // the empty state.
            _equip = null;
            soltState = EEquipSoltType.Null;
            if (EquipNewUtil.IsHaveEquip(equipType))
            {
                add.gameObject.SetActive(true);
                tip.gameObject.SetActive(false);
                soltState = EEquipSoltType.HaveBag;
            }

            // The empty slot shows a zero-of-zero progress text and an empty slider.
            progressValue.text = Language.GetLanguageById(10100569, Language.GetLanguageById(10100537, 0, 0));
            slider.value = 0;
            equipName.text = string.Empty;
        }

        /// <summary>
        /// Equipment parts hide the frame sprite, while treasure parts pick a frame by quality
        /// minus one, so quality 3 gives "shoushi_2".
        /// </summary>
        public void SetInfo(EquipNewInfo equip, EquipNewGoalData nextGoal, EEquipNewGoalType type)
        {
            if (equipType == EEquipNewType.Boot ||
               equipType == EEquipNewType.Armor || equipType == EEquipNewType.Helmet || equipType == EEquipNewType.Weapon)
            {
                solt.gameObject.SetActive(false);
            }
            else
            {
                solt.spriteName = "shoushi_" + ((int)(equip.Data.quality) - 1);
            }

            iconRoot.gameObject.SetActive(true);
            add.gameObject.SetActive(false);
            tip.gameObject.SetActive(false);
            _equip = equip;

            // The icon view is created once under iconRoot and reused on later calls.
            if (resBigView == null)
            {
                resBigView = GameResUtil.GetBaseResBigView(iconRoot, true);
            }

            // Describes this one item, by its equipment ID and guid with a count of 1, so the icon
            // view can show its details.
            RecycleResData data = new RecycleResData();
            data.subId = equip.Data.newEquipID;
            data.eGameResType = EGameResType.EQUIP;
            data.guid = equip.Guid;
            data.count = 1;
            resBigView.IsShowDetail = true;
            resBigView.isShowName = false;
            resBigView.equip = equip;
            resBigView.GameResData = data;

            equipName.text = Language.GetLanguageById(_equip.Data.equipName);
            uint currValue = 0;
            // Strengthen tabs read the strengthen level and refine tabs read the refine level,
            // also showing the refine icon. A Null type leaves the value at 0.
            switch (type)
            {
                case EEquipNewGoalType.Null:
                    break;
                case EEquipNewGoalType.EquipStrengthen:
                    currValue = _equip.EquipStrengthenLevel;
                    break;
                case EEquipNewGoalType.EquipRefine:
                    currValue = _equip.EquipRefine;
                    refineIcon.gameObject.SetActive(true);
                    break;
                case EEquipNewGoalType.TreasureStrengthen:
                    currValue = _equip.EquipStrengthenLevel;
                    break;
                case EEquipNewGoalType.TreasureRefine:
                    currValue = _equip.EquipRefine;
                    refineIcon.gameObject.SetActive(true);
                    break;
            }

            // With no next goal the text shows the current value against itself and the slider is
            // full.
            if (nextGoal == null)
            {
                progressValue.text = Language.GetLanguageById(10100569, Language.GetLanguageById(10100537, currValue, currValue));
                slider.value = 1;
            }
            else
            {
                // The text differs depending on whether the target is still ahead or already
                // reached. The slider is the clamped ratio: a value of 7 against a goal of 10
                // gives 0.7, and a value of 12 gives 1.
                if (currValue < nextGoal.goalVal)
                {
                    progressValue.text = Language.GetLanguageById(10100570, Language.GetLanguageById(10100568, currValue), nextGoal.goalVal);
                }
                else
                {
                    progressValue.text = Language.GetLanguageById(10100569, Language.GetLanguageById(10100537, currValue, nextGoal.goalVal));
                }
                slider.value = Mathf.Clamp01(((float)currValue) / (nextGoal.goalVal * 1.0f));
            }


            // A slot with an item is Have, unless EquipNewUtil reports a better item for the part.
            // In that case a red point shows and the state becomes HaveBagPerfect.
            soltState = EEquipSoltType.Have;
            if (EquipNewUtil.IsHavePerfect(equipType, _equip))
            {
                resBigView.IsShowRedPoint = true;
                soltState = EEquipSoltType.HaveBagPerfect;
            }
            else
            {
                resBigView.IsShowRedPoint = false;
            }
        }

    }
}
