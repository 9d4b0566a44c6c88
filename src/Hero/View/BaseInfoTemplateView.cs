/*
 * Fills a hero's base-info panel. SetInfo shows the half-body image and the stat labels, and
 * SetSkillInfo sorts the hero's skills into normal, unique and combo slots. Stat types and which
 * stats show as percentages come from GameData. Each slot gets its list of SkillData through
 * SkillDescribe.SetInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using GameBase;
using Language = GameBase.Language;

namespace Zenlavio.Hero.View
{
    public class BaseInfoTemplateView : TemplateView
    {
        public List<UILabel> heroPropertyList;

        public Transform root;
        public Transform offset;

        public List<SkillDescribe> skillDescList;
        public GameObject combineObj;

        public List<GameObject> propertyDescList;

        public List<UILabel> propertyLabelList;

        /// <summary>
        /// Hides the skill desc.
        /// </summary>
        public void HideSkillDesc()
        {
            for (int i = 0, length = skillDescList.Count; i < length; ++i)
            {
                skillDescList[i].gameObject.SetActive(false);
            }
        }

        private void SetPropertyDesc()
        {
            // The list needs at least four labels once it is non-empty.
            if (propertyLabelList != null && propertyLabelList.Count > 0)
            {
                propertyLabelList[0].text = Language.Language.GetLanguageById(10013004u);//力量
                propertyLabelList[1].text = Language.Language.GetLanguageById(10013005u);//智力
                propertyLabelList[2].text = Language.Language.GetLanguageById(10013007u);//统御
                propertyLabelList[3].text = Language.Language.GetLanguageById(10013008u);//出手
            }
        }

        /// <summary>
        /// Hides the property desc.
        /// </summary>
        public void HidePropertyDesc()
        {
            if (propertyDescList != null && propertyDescList.Count > 0)
            {
                for (int i = 0, length = propertyDescList.Count; i < length; ++i)
                {
                    propertyDescList[i].gameObject.SetActive(false);
                }

            }
        }

        #region init
        /// <summary>
        /// Sets the info.
        /// </summary>
        /// <param name="heroInfo">Hero info.</param>
        public void SetInfo(HeroInfo heroInfo)
        {
            SetPropertyDesc();

            //set body
            var body = HeroUtil.LoadHeroBodyB2(heroInfo.data.halfBody);
            body.transform.SetParent(root, false);
            TransformUtil.SetLayerRecursion(body.transform, root.gameObject.layer);
            UITexture ut = body.GetComponent<UITexture>();
            ut.depth = 2;
            ut.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            ut.height = 160;
            // Halves only the left edge of the UV rect and keeps its width, which shifts the
            // sampled region of the half-body texture.
            ut.uvRect = new Rect(ut.uvRect.xMin / 2, ut.uvRect.yMin, ut.uvRect.width, ut.uvRect.height);

            var propertyTypeList = new List<uint>(GameData.GetGameData().propertyArr);
            PropertyData pd = heroInfo.HeroPD;

            //init data
            int i, l;
            var length = propertyTypeList.Count;
            // Every label is cleared first, so the += below leaves exactly one value in each label
            // used.
            for (i = 0; i < heroPropertyList.Count; ++i)
            {
                heroPropertyList[i].text = string.Empty;
            }
            for (i = 0, l = length; i < l; ++i)
            {

                //从策划文件中获取
                if (heroPropertyList.Count > i)
                {
                    //计算数据后添加到Label上
                    EPropertyType type = (EPropertyType)(int)propertyTypeList[i];

                    float value = 0;
                    if (type == EPropertyType.Force || type == EPropertyType.Intelligence || type == EPropertyType.Command)
                    {
                        // Force, Intelligence and Command are calculated for the maze sortie type
                        // instead of being read from HeroPD.
                        value = Battle.BattleUtil.GetHeroBaseAttributeCal(type, heroInfo, ESortieHeroType.maze);
                    }
                    else
                    {
                        // The cast to uint drops any fraction, so 12.7 is shown as 12.
                        value = (uint)pd.GetProperty(type);
                    }

                    if (GameData.GetGameData().propertyPercentShowList.Contains((uint)type))
                    {
                        // Types in the percent list are formatted through language entry 10100590.
                        heroPropertyList[i].text += Language.Language.GetLanguageById(10100590u,value);
                    }
                    else
                    {
                        heroPropertyList[i].text += value;
                    }

                }

            }
        }
        #endregion


        /// <summary>
        /// Sets the skill info.
        /// </summary>
        /// <param name="heroInfo">Hero info.</param>
        public void SetSkillInfo(HeroInfo heroInfo)
        {

            var arr = new List<uint>(heroInfo.data.skillIdArr);
            var arrCombo = new List<uint>(heroInfo.data.combosSkillIDArr);

            var normalSkillList = new List<SkillData>();
            var uniqueSkilllList = new List<SkillData>();
            var comboSkillList = new List<SkillData>();

            for (int i = 0, length = arr.Count; i < length; ++i)
            {
                var skillData = SkillData.GetSkillData(arr[i]);
                // Skips ids with no row, as well as Break and Null skills; only Normal and Unique
                // are collected below.
                if (null == skillData || skillData.uiSkillType == UiSkillType.Break || skillData.uiSkillType == UiSkillType.Null) continue;
                if (skillData.uiSkillType == UiSkillType.Normal)
                {
                    normalSkillList.Add(skillData);
                }
                if (skillData.uiSkillType == UiSkillType.Unique)
                {
                    uniqueSkilllList.Add(skillData);
                }
            }

            for (int i = 0, length = arrCombo.Count; i < length; ++i)
            {
                var comboData = ComboSkillData.GetComboSkillData(arrCombo[i]);
                var skillData = SkillData.GetSkillData(comboData.skillID);
                comboSkillList.Add(skillData);
            }

            // A slot whose list is empty is not updated and keeps whatever it showed before.
            if (normalSkillList.Count > 0)
            {
                skillDescList[0].SetInfo(normalSkillList);
            }
            if (uniqueSkilllList.Count > 0)
            {
                skillDescList[1].SetInfo(uniqueSkilllList);
            }
            // The combo slot's container is shown only when at least one combo skill exists.
            if (comboSkillList.Count > 0)
            {
                combineObj.SetActive(true);
                skillDescList[2].SetInfo(comboSkillList);
            }
            else
            {
                combineObj.SetActive(false);
            }
        }
    }
}
