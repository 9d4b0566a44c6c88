/*
 * One skill row in a hero panel. HeroInfo must be assigned before SkillInfo, because the SkillInfo
 * setter compares the hero's StrengthenLevel with the skill's required level and fills the row
 * right away. At or above that level the enabled group shows the skill level and its gold upgrade
 * cost; below it the disabled group shows a text built from the quality that GameUtil derives from
 * the required level. Pressing m_btn toggles a TipsView for the skill, and OnDestroy clears the
 * press delegates and closes any tip still open.
 */
using System;
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using GameBase.Language;
using Zenlavio.Battle;
using Zenlavio.Tips.View;
using Zenlavio.UI;

namespace Zenlavio.Hero.View
{
    public class HeroViewSkillItem : MonoBehaviour
    {
        public UILabel skillLevelLabel;
        public UISprite costIcon;
        public UILabel costLabel;
        public UIButton plusButton;
        public UILabel descLabel;
        public GameObject enableGo;
        public GameObject disableGo;

        private HeroInfo _heroInfo;
        public HeroInfo HeroInfo
        {
            get { return _heroInfo; }
            set { _heroInfo = value; }
        }
        private SkillInfo _skillInfo;
        public SkillInfo SkillInfo
        {
            get { return _skillInfo; }
            set 
            { 
                if(_heroInfo == null)
                {
                    // Throws instead of reading a null hero, enforcing that HeroInfo is set first.
                    throw new Exception("please set heroInfo first");
                }
                _skillInfo = value;
                // The comparison is >=, so a hero exactly at the required level sees the enabled
                // row.
                if (_heroInfo.StrengthenLevel >= _skillInfo.data.needHeroStrengthenLv)
                {
                    enableGo.SetActive(true);
                    disableGo.SetActive(false);
                    skillLevelLabel.text = Language.GetLanguageById(10100101u, _skillInfo.level);
                    costIcon.spriteName = GameResUtil.GetBaseResIcon(EBaseResType.Gold, false);
                    costLabel.text = _skillInfo.LevelUpCost.ToString();
                    UIUtil.ChangeResUILabelColor(costLabel, _skillInfo.LevelUpCost, EBaseResType.Gold);
                }
                else
                {
                    enableGo.SetActive(false);
                    disableGo.SetActive(true);
                    EQuality quality;ushort star;
                    // The required strengthen level is turned into a quality and star; only the
                    // quality is used in the text.
                    GameUtil.GetQualityByLevel(_skillInfo.data.needHeroStrengthenLv, out quality, out star);
                    descLabel.text = Language.GetLanguageById(10100103u, GameUtil.GetColorStringByQuality(quality), GameUtil.GetColorNameByQuality(quality));
                }               
            }
        }

        public UIButton m_btn;
        public Transform m_tranTipsPos;

        private TipsView m_TipsView;

        void Start()
        {
            if (null != m_btn)
            {
                // The delegate finds its method by the name string, so renaming OpenCloseTip would
                // detach it without a compile error.
                EventDelegate del = new EventDelegate();
                del.target = this;
                del.methodName = "OpenCloseTip";
                // Clearing first leaves this delegate as the only press handler on the button.
                m_btn.onPress.Clear();
                m_btn.onPress.Add(del);
            }

            m_TipsView = null;
        }

        void OnDestroy()
        {
            if (null != m_btn)
            {
                m_btn.onPress.Clear();
            }

            if (null != m_TipsView)
            {
                m_TipsView.CloseTips();
                m_TipsView = null;
            }
        }

        void OpenCloseTip()
        {
            // m_TipsView doubles as the open flag: null opens a new tip, anything else closes it
            // and clears the reference.
            if (null == m_TipsView)
            {
                m_TipsView = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                m_TipsView.SetTips(SkillInfo, m_tranTipsPos, true);
            }
            else
            {
                m_TipsView.CloseTips();
                m_TipsView = null;
            }
        }
    }
}
