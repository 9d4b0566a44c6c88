/*
 * Fills an equipment detail window with the item's icon, its name and strengthen level, up to two
 * strengthen and two refine property lines, the suit block and the refine skills. It also provides
 * buttons to recycle the item or to show where it drops. Awake collects the two strengthen labels
 * and the two refine labels into lists. SetEquip is the entry point: it stores the equipment in
 * m_equipNewInfo and then calls SuitInfo and EquipNewRefineSkillInfo, which both read that field.
 * The two click handlers act on whatever equipment SetEquip stored last.
 */
using Zenlavio.EquipNew.Model;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.EquipNew.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.UI.Component;
using System;
using GameBase;
using Language = GameBase.Language;
using Zenlavio.Recycle.View;
using Zenlavio.Util;
namespace Zenlavio.Item.View
{
    public class EquipInfoWinView : MonoBehaviour
    {
        /// <summary>
        /// 装备名字
        /// </summary>
        public UILabel equipName;
        /// <summary>
        /// 强化属性
        /// </summary>
        public UILabel strengPropertyTitle1;
        ///强化属性
        public UILabel strengPropertyTitle2;
        /// <summary>
        /// 精炼1属性
        /// </summary>
        public UILabel refineProperty_1;
        ///精炼1属性
        public UILabel refineProperty_2;
        /// 套装1（1件）
        public UILabel suitTitle;
        /// <summary>
        /// Icon slots for the suit members; slot i shows the equipment found at suitArr[i] of the
        /// suit config.
        /// </summary>
        public List<SuitEquipNewTipView> suitList;
        /// 套装2（2件）
        public UILabel suitTitle_2;
        /// 套装3（4件）
        public UILabel suitTitle_4;
        /// 套装4（6件）
        public UILabel suitTitle_6;
        /// <summary>
        /// 回收标签
        /// </summary>
        public UILabel btnSellLabel;
        public UILabel btnGetLabel;
        public UIButton btnSell;
        public GameObject suitIcons;
        /// <summary>
        /// 装备的精炼技能标题
        /// </summary>
        public UILabel refineSkillTitle;
        /// <summary>
        /// 装备的精炼技能scrollView
        /// </summary>
        public UIScrollView refineSkillScrollView;
        /// <summary>
        /// 装备的精炼技能Table
        /// </summary>
        public UITable refineSkillTable;
        /// <summary>
        /// 装备的精炼技能描述
        /// </summary>
        public UILabel refineSkillDesc;

        public GameObject suitGo;

        /// <summary>
        /// The equipment being shown. SetEquip sets it, and SuitInfo, EquipNewRefineSkillInfo and
        /// both click handlers read it.
        /// </summary>
        private EquipNewInfo m_equipNewInfo;

        public Transform iconRoot;

        /// <summary>
        /// Created lazily on the first SetEquip and reused for later equipment.
        /// </summary>
        private GameResBigView resBigView = null;

        //精炼属性显示
        private List<UILabel> refineLabelList = new List<UILabel>();
        //强化属性显示
        private List<UILabel> stringLableList = new List<UILabel>();
        /// <summary>
        /// Order matters here: index 0 of each list receives the first property line produced by
        /// UIUtil.GetPropertyValue, and index 1 receives the second.
        /// </summary>
        void Awake()
        {
            refineLabelList.Add(refineProperty_1);
            refineLabelList.Add(refineProperty_2);

            stringLableList.Add(strengPropertyTitle1);
            stringLableList.Add(strengPropertyTitle2);
        }
        /// <summary>
        /// 设置装备信息
        /// </summary>
        /// <param name="_equip">装备信息</param>
        public void SetEquip(EquipNewInfo _equip)
        {
            // A null equipment logs and returns, which leaves the previous content on screen.
            if (_equip == null)
            {
                MDebug.LogError("equip is null");
                return;
            }

            // Icon data is one EQUIP resource carrying the config id and this item's guid.
            Zenlavio.Game.Model.RecycleResData recgameData = new Zenlavio.Game.Model.RecycleResData();
            recgameData.subId = _equip.Data.newEquipID;
            recgameData.eGameResType = EGameResType.EQUIP;
            recgameData.guid = _equip.Guid;
            recgameData.count = 1;
            
            m_equipNewInfo = _equip;

            if (resBigView == null)
            {
                resBigView = GameResUtil.GetBaseResBigView(iconRoot);
            }

            resBigView.IsShowDetail = true;
            resBigView.Scale = 105;

            resBigView.GameResData = recgameData;
            
            //  名字和强化等级
            equipName.text = Language.Language.GetLanguageById(_equip.Data.equipName) + "+" + _equip.EquipStrengthenLevel;
            // The name above reads like "Name+5" for strengthen level 5, and its color comes from
            // the config quality.
            equipName.color = GameUtil.GetColorByQuality(_equip.Data.quality);

            // Both strengthen labels are cleared first, so a shorter property list leaves the
            // unused label empty instead of showing old text.
            for (int i = 0, iMax = this.stringLableList.Count; i < iMax; i++)
            {
                this.stringLableList[i].text = string.Empty;
            }

            List<string> valueStrList;
            List<string> percentStrList;

            // The current bonuses come from the item's strengthen add and percent, and the
            // per-level upgrade bonuses come from the config. GetPropertiesNotZero keeps only the
            // non-zero properties.
            Dictionary<EPropertyType, float> levelAddData = _equip.ProperStrengAdd.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> upAddData = _equip.Data.strengAddValue.GetPropertiesNotZero();

            Dictionary<EPropertyType, float> levelPercentData = _equip.ProperStrengPercent.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> upPercentData = _equip.Data.strengAddPercent.GetPropertiesNotZero();

            // GetPropertyValue turns the four dictionaries into parallel value and percent
            // strings, and line i pairs valueStrList[i] with percentStrList[i].
            UIUtil.GetPropertyValue(levelAddData, levelPercentData, upAddData, upPercentData, out valueStrList, out percentStrList, false);

            for (int i = 0, iMax = valueStrList.Count; i < iMax; i++)
            {
                // Only as many lines as there are labels are shown; with three properties, the
                // third is dropped.
                if (i < stringLableList.Count)
                {
                    stringLableList[i].text = Language.Language.GetLanguageById(10410042, valueStrList[i], percentStrList[i]);
                }
            }

            // Fresh lists before the refine pass; the out arguments of the next call replace them
            // in any case.
            valueStrList = new List<string>();
            percentStrList = new List<string>();

            // As for strengthening, the current values are the equip's refine add and percent at its
            // refine level. The upgrade values come from the config's per-level add and percent.
            Dictionary<EPropertyType, float> levelRefineAddData = _equip.ProperRefineAdd.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> upRefineAddData = _equip.Data.refineAddValue.GetPropertiesNotZero();

            Dictionary<EPropertyType, float> levelRefinePercentData = _equip.ProperRefinePercent.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> upRefinePercentData = _equip.Data.refineAddPercent.GetPropertiesNotZero();

            UIUtil.GetPropertyValue(levelRefineAddData, levelRefinePercentData, upRefineAddData, upRefinePercentData, out valueStrList, out percentStrList, false);

            // Refine labels are cleared and filled the same way, and the loop breaks once both
            // labels are used.
            for (int i = 0; i < refineLabelList.Count; i++)
            {
                refineLabelList[i].text = string.Empty;
            }
            for (int i = 0, iMax = valueStrList.Count; i < iMax; i++)
            {
                if (i >= refineLabelList.Count)
                {
                    break;
                }
                refineLabelList[i].text = Language.Language.GetLanguageById(10410042, valueStrList[i], percentStrList[i]);
            }

            btnSellLabel.text = Language.Language.GetLanguageById(10140033);
            btnGetLabel.text = Language.Language.GetLanguageById(10140013);

            // The recycle button appears only for equipment whose config allows reclaiming.
            btnSell.gameObject.SetActive(_equip.Data.CanReclaim);

            // Both helpers run after m_equipNewInfo has been set above, because they read it.
            SuitInfo();

            EquipNewRefineSkillInfo();
        }
        /// <summary>
        /// 设置装备套装信息
        /// </summary>
        private void SuitInfo()
        {
            // Looks up the suit by the equipment's suitID. If there is no suit, the whole suit
            // block is hidden, its texts are cleared and every member slot is turned off.
            EquipNewSuitData suitData = EquipNewSuitData.GetEquipNewSuitDataDic(m_equipNewInfo.Data.suitID);

            if (suitData == null)
            {
                suitGo.gameObject.SetActive(false);
                suitTitle.text = string.Empty;
                this.suitTitle_2.text = string.Empty;
                this.suitTitle_4.text = string.Empty;
                this.suitTitle_6.text = string.Empty;
                suitIcons.SetActive(false);
                for (int i = 0, iMax = suitList.Count; i < iMax; i++)
                {
                    this.suitList[i].gameObject.SetActive(false);
                }
                return;
            }

            suitGo.gameObject.SetActive(true);

            // TrimEnd removes trailing whitespace from the prefix before the suit name is
            // appended.
            this.suitTitle.text = Language.Language.GetLanguageById(10410004).TrimEnd() + Language.Language.GetLanguageById(suitData.suitName);
            this.suitTitle.color = GameUtil.GetColorByQuality(suitData.quality);

            this.suitIcons.SetActive(true);

            // Every slot in suitList is filled, so suitArr needs at least suitList.Count entries.
            for (int i = 0, iMax = suitList.Count; i < iMax; i++)
            {
                EquipNewData newEquipData = EquipNewData.GetEquipNewData(suitData.suitArr[i]);
                suitList[i].SetInfo(newEquipData);
                suitList[i].gameObject.SetActive(true);
            }

            // Three bonus tiers are read from indexes 0, 1 and 2 of the add and percent lists, and
            // a missing list or index gives an empty dictionary. For example, with two add entries
            // and one percent entry, tier 2 has only add values and tier 3 has none.
            Dictionary<EPropertyType, float> suit1Value = new Dictionary<EPropertyType, float>();
            if (suitData._suitAddPropertyData != null && suitData._suitAddPropertyData.Count > 0)
            {
                suit1Value = suitData._suitAddPropertyData[0].GetPropertiesNotZero();
            }

            Dictionary<EPropertyType, float> suit1Percent = new Dictionary<EPropertyType, float>();
            if (suitData._suitPercentPropertyData != null && suitData._suitPercentPropertyData.Count > 0)
            {
                suit1Percent = suitData._suitPercentPropertyData[0].GetPropertiesNotZero();
            }

            Dictionary<EPropertyType, float> suit2Value = new Dictionary<EPropertyType, float>();
            if (suitData._suitAddPropertyData != null && suitData._suitAddPropertyData.Count > 1)
            {
                suit2Value = suitData._suitAddPropertyData[1].GetPropertiesNotZero();
            }

            Dictionary<EPropertyType, float> suit2Percent = new Dictionary<EPropertyType, float>();
            if (suitData._suitPercentPropertyData != null && suitData._suitPercentPropertyData.Count > 1)
            {
                suit2Percent = suitData._suitPercentPropertyData[1].GetPropertiesNotZero();
            }

            Dictionary<EPropertyType, float> suit3Value = new Dictionary<EPropertyType, float>();
            if (suitData._suitAddPropertyData != null && suitData._suitAddPropertyData.Count > 2)
            {
                suit3Value = suitData._suitAddPropertyData[2].GetPropertiesNotZero();
            }

            Dictionary<EPropertyType, float> suit3Percent = new Dictionary<EPropertyType, float>();
            if (suitData._suitPercentPropertyData != null && suitData._suitPercentPropertyData.Count > 2)
            {
                suit3Percent = suitData._suitPercentPropertyData[2].GetPropertiesNotZero();
            }

            // GetSuitDetail turns each tier into one string, and an empty result blanks that
            // tier's label.
            string ColorA = UIUtil.GetSuitDetail(suit1Value, suit1Percent);
            string ColorB = UIUtil.GetSuitDetail(suit2Value, suit2Percent);
            string ColorC = UIUtil.GetSuitDetail(suit3Value, suit3Percent);

            // Tier 1 goes to suitTitle_2, tier 2 to suitTitle_4 and tier 3 to suitTitle_6. Each is
            // written as a fixed prefix plus the detail inserted into a shared template.
            if (string.IsNullOrEmpty(ColorA))
            {
                suitTitle_2.text = string.Empty;
            }
            else
            {
                suitTitle_2.text = Language.Language.GetLanguageById(10410005) + Language.Language.GetLanguageById(10410047, ColorA);
            }

            if (string.IsNullOrEmpty(ColorB))
            {
                suitTitle_4.text = string.Empty;
            }
            else
            {
                suitTitle_4.text = Language.Language.GetLanguageById(10410006) + Language.Language.GetLanguageById(10410047, ColorB);
            }

            if (string.IsNullOrEmpty(ColorC))
            {
                suitTitle_6.text = string.Empty;
            }
            else
            {
                suitTitle_6.text = Language.Language.GetLanguageById(10410007) + Language.Language.GetLanguageById(10410047, ColorC);
            }
        }
        /// <summary>
        /// 设置装备精炼等级开放的技能信息
        /// </summary>
        private void EquipNewRefineSkillInfo()
        {
            // The title is set and the description cleared before validation, so invalid config
            // shows the title with an empty description.
            this.refineSkillTitle.text = Language.Language.GetLanguageById(10410094);
            this.refineSkillDesc.text = string.Empty;

            List<UInt32> levelList = m_equipNewInfo.Data.refineLvList;
            List<UInt32> skillList = m_equipNewInfo.Data.refineSkillList;

            // Unlock levels and skills are matched by index, so both lists must exist, be
            // non-empty and have the same length. Otherwise the method returns without
            // repositioning the table.
            if (levelList == null || skillList == null || levelList.Count == 0 || 
                skillList.Count == 0 || levelList.Count != skillList.Count)
            {
                return;
            }
            
            for (int i = 0, iMax = skillList.Count; i < iMax; i++)
            {
                // A skill id with no config row is skipped, and this does not shift the pairing of
                // later entries.
                SkillData skillData = SkillData.GetSkillData(skillList[i]);
                if (skillData == null)
                {
                    continue;
                }
                // For example, refineLvList [3, 6] with EquipRefine 4 uses the reached-level
                // template for the first skill and the other template for the second. Both
                // templates receive the skill name, the trimmed description and the unlock level.
                if (levelList[i] <= this.m_equipNewInfo.EquipRefine)
                {
                    this.refineSkillDesc.text += Language.Language.GetLanguageById(10410092, 
                        Language.Language.GetLanguageById((UInt32)skillData.nameWordsId), 
                        UIUtil.BreakSkillDesc(skillData).Trim(), levelList[i]);
                }
                else
                {
                    this.refineSkillDesc.text += Language.Language.GetLanguageById(10410093,
                        Language.Language.GetLanguageById((UInt32)skillData.nameWordsId),
                        UIUtil.BreakSkillDesc(skillData).Trim(), levelList[i]);
                }
            }
            // The table and scroll view are repositioned after the description text grows, so the
            // layout matches the new content.
            this.refineSkillTable.Reposition();
            this.refineSkillScrollView.ResetPosition();
        }
        /// <summary>
        /// 点击回收装备
        /// </summary>
        public void ClickSellHandler()
        {
            //可以回收
            GameProxy gameProxy = GameProxy.instance;
            // When the Recycle function is not open, the click does nothing.
            if (gameProxy.FunctionIsOpen(FunctionType.Recycle))
            {
                // Builds a one-element recycle list with this equipment's config id and guid, and
                // hands it to a newly opened RecycleGetRewardView in EquipNew mode.
                List<RecycleResData> RecycleResDataList = new List<RecycleResData>();
                Zenlavio.Game.Model.RecycleResData recgameData = new Zenlavio.Game.Model.RecycleResData();
                recgameData.eGameResType = EGameResType.EQUIP;
                recgameData.count = 1;
                recgameData.subId = m_equipNewInfo.Data.newEquipID;
                recgameData.guid = m_equipNewInfo.Guid;
                RecycleResDataList.Add(recgameData);

                RecycleGetRewardView recycleView = Zenlavio.UI.UIMgr.instance.Open<RecycleGetRewardView>(RecycleGetRewardView.PrefabPath);
                recycleView.Open(ERecycleType.EquipNew, RecycleResDataList);
            }
        }

        /// <summary>
        /// 点击掉落方式跳转
        /// </summary>
        public void ClickEquipDropHandler()
        {
            if (m_equipNewInfo != null)
            {
                // Shows the resource tips for this equipment's config id.
                Zenlavio.ResSystemTips.ResSystemTips.ShowResTips(EGameResType.EQUIP, m_equipNewInfo.Data.newEquipID, ResTipsType.Normal);
            }
            else
            {
                MDebug.LogError("ClickSellHandler equipnewinfo is null");
            }
        }
    }
}
