/*
 * Fills the info panel of the equipment preview: a large resource icon, the name coloured by
 * quality, the suit block with its member slots and 2/4/6-piece bonuses, the strengthen and refine
 * property lines, and the fate skill text. Assigning a non-null EquipNewData runs SetInfo, which
 * first builds the fate skill text and then everything else from the suit, skill and property
 * tables. Each call rewrites the labels it owns, so the same view can be reused for another item.
 */
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using Zenlavio.EquipNew.View;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.EquipNew;
using System.Collections.Generic;
using Language = GameBase.Language;

namespace Zenlavio.Recycle.View
{
    public class EquipNewInfoPreviewView : MonoBehaviour
    {

        public Transform equipIconRoot;

        public UILabel equipName;

        public UILabel suitTitle;

        public UILabel suitTitle_2;
        public UILabel suitTitle_4;
        public UILabel suitTitle_6;

        //强化属性
        public UILabel strengPropertyTitle1;
        public UILabel strengPropertyTitle2;

        //精炼属性
        public UILabel refineProperty_1;
        public UILabel refineProperty_2;
        /// <summary>
        /// Both lists are rebuilt on every SetInfo, refineLabelList with the two refine labels and
        /// stringLableList with the two strengthen labels, which caps each section at two lines.
        /// </summary>
        private List<UILabel> refineLabelList = new List<UILabel>();
        private List<UILabel> stringLableList = new List<UILabel>();

        //缘属性
        public UILabel refineSkillTitle;
        public UIScrollView refineSkillScrollView;
        public UITable refineSkillTable;
        public UILabel refineSkillDesc;

        public GameObject suitGO;

        /// <summary>
        /// Slot views filled in order: slot i is filled from suit.suitArr[i].
        /// </summary>
        public List<EquipNewSuitTemplate> suitList;

        private EquipNewData _equipNewData;

        /// <summary>
        /// Created on the first SetInfo under equipIconRoot and reused afterwards; later calls only
        /// replace its GameResData.
        /// </summary>
        private GameResBigView resView;

        public EquipNewData EquipNewData
        {
            set
            {
                _equipNewData = value;
                // A null assignment stores null but redraws nothing, so the labels keep the
                // previous item's text.
                if (value != null) SetInfo();
            }
        }

        public void SetInfo()
        {
            // Fate skill text is built first; its early returns leave the rest of SetInfo
            // unaffected.
            EquipNewRefineSkillInfo();

            var resData = new GameResData();
            resData.eGameResType = EGameResType.EQUIP;
            resData.subId = _equipNewData.newEquipID;
            resData.count = 1;

            if (resView == null)
            {
                resView = GameResUtil.GetBaseResBigView(equipIconRoot, true);
            }

            resView.GameResData = resData;

            equipName.text = Language.Language.GetLanguageById(_equipNewData.equipName);
            equipName.color = GameUtil.GetColorByQuality(_equipNewData.quality);

            // A missing suit, or one with no member ids, hides the whole suit block.
            var suit = EquipNewSuitData.GetEquipNewSuitDataDic(_equipNewData.suitID);
            if (suit == null || suit.suitArr == null || suit.suitArr.Length == 0)
            {
                suitGO.gameObject.SetActive(false);
            }
            else
            {
                suitGO.gameObject.SetActive(true);
                // The title is a fixed prefix text followed by the suit's localized name, coloured
                // by the suit's own quality rather than the item's.
                suitTitle.text = Language.Language.GetLanguageById(10410004) + Language.Language.GetLanguageById(suit.suitName);
                suitTitle.color = GameUtil.GetColorByQuality(suit.quality);

                for (int i = 0, iMax = suitList.Count; i < iMax; i++)
                {
                    // This local shadows the _equipNewData field inside the loop, so here it
                    // refers to the suit member, not the item being previewed.
                    var _equipNewData = EquipNewData.GetEquipNewData(suit.suitArr[i]);

                    suitList[i].Init(_equipNewData);

                    // When the hero already has this member, the slot also receives that owned
                    // instance after being initialised with the template data.
                    var equipNew = EquipNewUtil.GetHeroEquipNew(suit.suitArr[i]);
                    if (equipNew != null)
                    {
                        suitList[i].SetInfo(equipNew);
                    }
                }

                // Bonus tiers A, B and C come from entries 0, 1 and 2 of the flat and percent
                // property lists; a null list or a missing entry leaves an empty dictionary, so
                // that tier contributes nothing.
                var suitA_add =  new Dictionary<EPropertyType, float>();

                if (suit._suitAddPropertyData != null && suit._suitAddPropertyData.Count > 0)
                {
                    suitA_add = suit._suitAddPropertyData[0].GetPropertiesNotZero();
                }

                var suitA_pect = new Dictionary<EPropertyType, float>();
                if (suit._suitPercentPropertyData != null && suit._suitPercentPropertyData.Count > 0)
                {
                    suitA_pect = suit._suitPercentPropertyData[0].GetPropertiesNotZero();
                }

                var suitB_add = new Dictionary<EPropertyType, float>();
                if (suit._suitAddPropertyData != null && suit._suitAddPropertyData.Count > 1)
                {
                    suitB_add = suit._suitAddPropertyData[1].GetPropertiesNotZero();
                }

                var suitB_pect = new Dictionary<EPropertyType, float>();
                if (suit._suitPercentPropertyData != null && suit._suitPercentPropertyData.Count > 1)
                {
                    suitB_pect = suit._suitPercentPropertyData[1].GetPropertiesNotZero();
                }

                var suitC_add = new Dictionary<EPropertyType, float>();
                if (suit._suitAddPropertyData != null && suit._suitAddPropertyData.Count > 2)
                {
                    suitC_add = suit._suitAddPropertyData[2].GetPropertiesNotZero();
                }

                var suitC_pect = new Dictionary<EPropertyType, float>();
                if (suit._suitPercentPropertyData != null && suit._suitPercentPropertyData.Count > 2)
                {
                    suitC_pect = suit._suitPercentPropertyData[2].GetPropertiesNotZero();
                }
                // Each tier's flat and percent bonuses are merged into one detail string by
                // UIUtil.GetSuitDetail.
                var suitStr1 = UIUtil.GetSuitDetail(suitA_add, suitA_pect);
                var suitStr2 = UIUtil.GetSuitDetail(suitB_add, suitB_pect);
                var suitStr3 = UIUtil.GetSuitDetail(suitC_add, suitC_pect);

                //2件套
                if (string.IsNullOrEmpty(suitStr1))
                {
                    suitTitle_2.text = string.Empty;
                }
                else
                {
                    suitTitle_2.text = Language.Language.GetLanguageById(10410005) + Language.Language.GetLanguageById(10410047,suitStr1);
                }
                //4件套
                if (string.IsNullOrEmpty(suitStr2))
                {
                    suitTitle_4.text = string.Empty;
                }
                else
                {
                    suitTitle_4.text = Language.Language.GetLanguageById(10410006) + Language.Language.GetLanguageById(10410047,suitStr2);
                }
                //6件套
                if (string.IsNullOrEmpty(suitStr3))
                {
                    suitTitle_6.text = string.Empty;
                }
                else
                {
                    suitTitle_6.text = Language.Language.GetLanguageById(10410007) + Language.Language.GetLanguageById(10410047,suitStr3);
                }
            }

            // Labels are cleared and the two-entry lists rebuilt before filling, so an item with
            // fewer properties than the previous one leaves no stale lines.
            refineProperty_1.text = string.Empty;
            refineProperty_2.text = string.Empty;
            refineLabelList.Clear();
            refineLabelList.Add(refineProperty_1);
            refineLabelList.Add(refineProperty_2);

            strengPropertyTitle1.text = string.Empty;
            strengPropertyTitle2.text = string.Empty;
            stringLableList.Clear();
            stringLableList.Add(strengPropertyTitle1);
            stringLableList.Add(strengPropertyTitle2);

            for (int i = 0, iMax = stringLableList.Count; i < iMax; i++)
            {
                stringLableList[i].text = string.Empty;
            }


            List<string> names;
            List<string> values;
            
            //强化属性
            var baseDic = _equipNewData.strengBaseValue.GetPropertiesNotZero();
            var addDic = _equipNewData.strengAddValue.GetPropertiesNotZero();
            var basePercentDic = _equipNewData.strengBasePercent.GetPropertiesNotZero();
            var addPercentDic = _equipNewData.strengAddPercent.GetPropertiesNotZero();
            UIUtil.GetPropertyValue(baseDic, basePercentDic, addDic, addPercentDic, out names, out values, false);

            // Only the first two strengthen entries are shown; with three names, labels 0 and 1
            // are filled and the third is dropped.
            for (int i = 0, iMax = names.Count; i < iMax; i++)
            {
                if (i < stringLableList.Count)
                {
                    stringLableList[i].text = Language.Language.GetLanguageById(10410042,names[i],values[i]);
                }
            }

            //精炼属性
            names = new List<string>();
            values = new List<string>(); 
            var refineBaseDic = _equipNewData.refineBaseValue.GetPropertiesNotZero();
            var refineAddDic = _equipNewData.refineAddValue.GetPropertiesNotZero();
            var refineBasePercentDic = _equipNewData.refineBasePercent.GetPropertiesNotZero();
            var refineAddPercentDic = _equipNewData.refineAddPercent.GetPropertiesNotZero();
            // Refine properties go through the same merge as strengthen, writing into the fresh
            // names and values lists.
            UIUtil.GetPropertyValue(refineBaseDic, refineBasePercentDic, refineAddDic, refineAddPercentDic, out names, out values, false);

            for (int j = 0; j < refineLabelList.Count; j++)
            {
                refineLabelList[j].text = string.Empty;
            }
           
            for (int j = 0 , jMax = names.Count; j < jMax; j++)
            {
                // Stops at the number of refine labels, so at most two refine lines appear.
                if (j >= refineLabelList.Count) break;

                refineLabelList[j].text = Language.Language.GetLanguageById(10410042, names[j], values[j]);
            }
        }

        /// <summary>
        /// 装备缘属性
        /// </summary>
        private void EquipNewRefineSkillInfo()
        {
            refineSkillTitle.text = Language.Language.GetLanguageById(10410094);
            refineSkillDesc.text = string.Empty;
            var eSLists = _equipNewData.refineLvList;
            var eClists = _equipNewData.refineSkillList;
            // Missing or empty lists leave the title set and the description empty.
            if (eSLists == null || eClists == null || eSLists.Count == 0 || eClists.Count == 0)
            {
                return;
            }
            var iMax = eClists.Count;
            // Lists of different length cannot be paired by index, so nothing is written; 3 skills
            // and 2 levels show no text.
            if (eSLists.Count != eClists.Count)
            {
                return;
            }
            for (int i = 0; i < iMax; i++)
            {
                var skill = SkillData.GetSkillData(eClists[i]);
                // Skill ids absent from SkillData are skipped while the remaining entries still
                // append.
                if (skill == null)
                {
                    continue;
                }

                // Each entry is formatted through text 10410093 with the skill's localized name,
                // its trimmed description from UIUtil.BreakSkillDesc, and the paired level.
                refineSkillDesc.text += Language.Language.GetLanguageById(10410093, Language.Language.GetLanguageById(skill.nameWordsId), UIUtil.BreakSkillDesc(skill).Trim(),eSLists[i]);
            }

            // Table and scroll view are laid out again only when the lists could be paired; the
            // early returns skip this.
            refineSkillTable.Reposition();
            refineSkillScrollView.ResetPosition();
        }
    }
}
