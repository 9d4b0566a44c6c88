/*
 * Fills the tip panel for a piece of equipment with its icon, name and required hero level. When a
 * hero is given, the level text is also coloured by comparing the requirement with that hero's
 * level.
 */
using Zenlavio.Hero.Model;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Equip.Model;
using GameBase;

namespace Zenlavio.Tips.View
{
    public class EquipTipsView : MonoBehaviour
    {
        EquipData m_EquipData;
        HeroInfo m_HeroInfo;
        //图标
        public UISprite m_spIcon;
        //名字
        public UILabel m_lbName;
        //等级
        public UILabel m_lbLevel;
        //属性
        public UILabel m_lbAttribute;
        //描述
        public UILabel m_lbDescribe;
        //获取方式
        public UILabel m_lbJoke;

        //icon
        /// <summary>
        /// 需要传入英雄的装备 计算等级要求是否满足  因为穿戴装备有等级限制 而宝具没有
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="hi"></param>
        public void SetTempletValue(EquipData ed,  HeroInfo hi = null)
        {
            m_EquipData = ed;
            m_HeroInfo = hi;
            // The inputs are stored before the null check, so a null equipment clears m_EquipData
            // but leaves the labels unchanged.
            if (m_EquipData == null)
            {
                return;
            }
            // The icon atlas is picked from the equipment's collectiveDrawings value and the
            // sprite from its equipIcon name.
            m_spIcon.atlas = UIMgr.instance.GetAtlas(m_EquipData.collectiveDrawings);
            m_spIcon.spriteName = m_EquipData.equipIcon;
            m_lbName.text = Language.GetLanguageById(m_EquipData.equipNameWordsId);
            //命中等级显示颜色
            m_lbLevel.text = Language.GetLanguageById(10180001,m_EquipData.needHeroLv);
            if (m_HeroInfo!=null)
            {
                // ChangeResUILabelColor picks between the yellow-green and the red colour by
                // comparing the required level with the hero's level.
                UIUtil.ChangeResUILabelColor(m_lbLevel, m_EquipData.needHeroLv, (uint)m_HeroInfo.level, new Color(0.7f,0.8f,0,1),Color.red);
            }
        }
    }
}
