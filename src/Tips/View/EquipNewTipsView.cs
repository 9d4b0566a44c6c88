/*
 * Fills the tip panel for an equipment piece with its icon, name, description, strengthen
 * properties, up to two refinement properties and its set bonuses. SetTempletValue reads all
 * values from one EquipNewData and turns each property group into text through UIUtil helpers. The
 * set section is hidden, and the background made shorter, when the equipment belongs to no set.
 * The icon view is created on the first call and reused on later calls.
 */
using System.Collections.Generic;
using Zenlavio.Game.Model;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;
using GameBase;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.UI.Component;

namespace Zenlavio.Tips.View
{
    public class EquipNewTipsView : MonoBehaviour
    {
        /// <summary>
        /// Equipment shown by the last successful SetTempletValue call.
        /// </summary>
        EquipNewData m_EquipData;

        //icon
        public Transform equipIconRoot;
        //名字
        public UILabel equipName;
        //描述
        public UILabel equipDesc;

        //强化属性
        public UILabel strengPropertyTitle;

        //精练的标题
        public UILabel refineTitle;
        //精练属性1
        public UILabel refineProperty_1;
        //精练属性2
        public UILabel refineProperty_2;

        //装备组合
        public UILabel suitName;
        //两件
        public UILabel suitTitle_2;
        //四件
        public UILabel suitTitle_4;
        //六件
        public UILabel suitTitle_6;

        //装备组合容器的
        public GameObject base_suit;

        /// <summary>
        /// Panel background whose height is set in SetTempletValue to fit whether the set section
        /// is shown.
        /// </summary>
        public UISprite spriteBg;

        /// <summary>
        /// 精炼属性容器
        /// </summary>
        List<UILabel> refineLabelList = new List<UILabel>();

        /// <summary>
        /// The two refinement labels start blank and are kept in display order, so the panel shows
        /// at most two refinement properties.
        /// </summary>
        void Awake()
        {
            refineProperty_1.text = string.Empty;
            refineLabelList.Add(refineProperty_1);
            refineProperty_2.text = string.Empty;
            refineLabelList.Add(refineProperty_2);
        }


        /// <summary>
        /// Icon view created on the first call and then reused, so repeated calls do not add more
        /// icons.
        /// </summary>
        GameResBigView bigView;

        //icon
        public void SetTempletValue(EquipNewData _equip)
        {
            // A null equipment is logged and ignored, and the panel keeps its previous content.
            if (_equip == null)
            {
                MDebug.LogError("equip is null");
                return;
            }
            m_EquipData = _equip;
            GameResData gameResData = new GameResData();
            gameResData.subId = _equip.newEquipID;
            gameResData.eGameResType = EGameResType.EQUIP;

            if (bigView == null)
            {
                bigView = equipIconRoot.GetBaseResBigView(true);
                bigView.Scale = 80;
            }
            bigView.GameResData = gameResData;

            equipName.text = m_EquipData.NameWithColor;
            equipDesc.text = Language.GetLanguageById(m_EquipData.equipDes);

            refineTitle.text = Language.GetLanguageById(10410017);
            List<string> keyList = new List<string>();
            List<string> valueList = new List<string>();

            Dictionary<EPropertyType, float> strengBaseValue    =      m_EquipData.strengBaseValue.GetPropertiesNotZero();      //强化值
            Dictionary<EPropertyType, float> strengBasePercent    =      m_EquipData.strengBasePercent.GetPropertiesNotZero();     //强化倍率
            // Merges flat and percent strengthen values into parallel lists of property names and
            // value strings.
            UIUtil.GetPropertyValue(strengBaseValue, strengBasePercent, null , null, out keyList, out valueList);
            if (keyList!=null&&keyList.Count>0 && valueList!=null && valueList.Count>0)
            {
                string strengProperty = string.Empty;
                // Entries are joined with two spaces and no trailing separator; names A and B give
                // "A-text  B-text".
                for (int i = 0; i < keyList.Count; i++)
                {
                    if (i < keyList.Count - 1)
                    {
                        strengProperty += Language.GetLanguageById(10410042, keyList[i], valueList[i]) + "  ";
                    }
                    else
                    {
                        strengProperty += Language.GetLanguageById(10410042, keyList[i], valueList[i]);
                    }
                    strengPropertyTitle.text = strengProperty;
                }
            }
            //精炼
            Dictionary<EPropertyType, float> refineBaseValue = m_EquipData.refineBaseValue.GetPropertiesNotZero();    //基础精炼值
            Dictionary<EPropertyType, float> refineAddValue = m_EquipData.refineAddValue.GetPropertiesNotZero();        //精炼累加值
            Dictionary<EPropertyType, float> refineBasePercent = m_EquipData.refineBasePercent.GetPropertiesNotZero();      //精炼倍率值
            Dictionary<EPropertyType, float> refineAddPercent = m_EquipData.refineAddPercent.GetPropertiesNotZero();     //精炼倍率累加值
            // keyList and valueList are reused here and now hold the refinement properties.
            UIUtil.GetPropertyValue(refineBaseValue, refineBasePercent, refineAddValue, refineAddPercent, out keyList, out valueList);
            // Both labels are blanked first, so a piece with fewer refinement properties does not
            // keep text from an earlier piece.
            for (int i = 0; i < refineLabelList.Count; i++)
            {
                refineLabelList[i].text = string.Empty;
            }
            for (int i = 0; i < keyList.Count; i++)
            {
                // Refinement properties beyond the number of labels, which is two, are dropped.
                if (i >= refineLabelList.Count)
                {
                    break;
                }
                refineLabelList[i].text = Language.GetLanguageById(10410042, keyList[i], valueList[i]);
            }

            // A suit id of 0 means the piece belongs to no set.
            if (m_EquipData.suitID == 0)//装备组合为空 不显示组合框
            {
                base_suit.gameObject.SetActive(false);

                spriteBg.height = 238;
            }
            else//显示组合框
            {
                // 394 is the background height with the set section shown, against 238 without it.
                spriteBg.height = 394;
                base_suit.gameObject.SetActive(true);
                EquipNewSuitData suitData = EquipNewSuitData.GetEquipNewSuitDataDic(m_EquipData.suitID);
                suitName.text = Language.GetLanguageById(suitData.suitName);

                // Tiers 1 to 3 come from list indices 0 to 2; a missing index gives an empty
                // dictionary, so every tier still has input.
                Dictionary<EPropertyType, float> tempPropertyValueDic_1 = new Dictionary<EPropertyType, float>();
                if (suitData._suitAddPropertyData != null && suitData._suitAddPropertyData.Count > 0)
                {
                    tempPropertyValueDic_1 = suitData._suitAddPropertyData[0].GetPropertiesNotZero();
                }


                Dictionary<EPropertyType, float> tempPropertyPercentDic_1 = new Dictionary<EPropertyType, float>();
                if (suitData._suitPercentPropertyData != null && suitData._suitPercentPropertyData.Count > 0)
                {
                    tempPropertyPercentDic_1 = suitData._suitPercentPropertyData[0].GetPropertiesNotZero();
                }



                Dictionary<EPropertyType, float> tempPropertyValueDic_2 = new Dictionary<EPropertyType, float>();
                if (suitData._suitAddPropertyData != null && suitData._suitAddPropertyData.Count > 1)
                {
                    tempPropertyValueDic_2 = suitData._suitAddPropertyData[1].GetPropertiesNotZero();
                }

                Dictionary<EPropertyType, float> tempPropertyPercentDic_2 = new Dictionary<EPropertyType, float>();
                if (suitData._suitPercentPropertyData != null && suitData._suitPercentPropertyData.Count > 1)
                {
                    tempPropertyPercentDic_2 = suitData._suitPercentPropertyData[1].GetPropertiesNotZero();
                }


                Dictionary<EPropertyType, float> tempPropertyValueDic_3 = new Dictionary<EPropertyType, float>();
                if (suitData._suitAddPropertyData != null && suitData._suitAddPropertyData.Count > 2)
                {
                    tempPropertyValueDic_3 = suitData._suitAddPropertyData[2].GetPropertiesNotZero();

                }

                Dictionary<EPropertyType, float> tempPropertyPercentDic_3 = new Dictionary<EPropertyType, float>();
                if (suitData._suitPercentPropertyData != null && suitData._suitPercentPropertyData.Count > 2)
                {
                    tempPropertyPercentDic_3 = suitData._suitPercentPropertyData[2].GetPropertiesNotZero();

                }


                string suitdetail_1 = UIUtil.GetSuitDetail(tempPropertyValueDic_1, tempPropertyPercentDic_1);
                string suitdetail_2 = UIUtil.GetSuitDetail(tempPropertyValueDic_2, tempPropertyPercentDic_2);
                string suitdetail_3 = UIUtil.GetSuitDetail(tempPropertyValueDic_3, tempPropertyPercentDic_3);


                // Tiers 1, 2 and 3 fill the 2-piece, 4-piece and 6-piece labels, and a tier with
                // no detail text leaves its label blank.
                if (string.IsNullOrEmpty(suitdetail_1))
                {
                    suitTitle_2.text = string.Empty;
                }
                else
                {
                    suitTitle_2.text = Language.GetLanguageById(10410005) + Language.GetLanguageById(10410047, suitdetail_1);
                }

                if (string.IsNullOrEmpty(suitdetail_2))
                {
                    suitTitle_4.text = string.Empty;
                }
                else
                {
                    suitTitle_4.text = Language.GetLanguageById(10410006) + Language.GetLanguageById(10410047, suitdetail_2);
                }

                if (string.IsNullOrEmpty(suitdetail_3))
                {
                    suitTitle_6.text = string.Empty;
                }
                else
                {
                    suitTitle_6.text = Language.GetLanguageById(10410007) + Language.GetLanguageById(10410047, suitdetail_3);
                }
            }
        }


    }

}
