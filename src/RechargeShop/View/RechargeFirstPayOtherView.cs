/*
 * Shows a first-recharge offer where the player picks one of four camps with toggles. Choosing a
 * camp rebuilds the reward rows, one per pay tier, from that camp's FirstRechargeData, and fills
 * the hero portraits from the hero rewards of the last tier only. On start a camp is chosen at
 * random, a guide finger is scheduled after a delay read from game data, and main UI guide
 * checking is blocked until RealClose clears the flag. Paying sends the loaded camp, 1-based, to
 * the recharge shop controller and then closes the view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Mgr;
using Zenlavio.UI.Component;
using Zenlavio.Item.Model;
using RechargeShop.Model;
using RechargeShop.View;
using Zenlavio.RechargeShop.Model;

namespace Zenlavio.RechargeShop.View
{
    public class RechargeFirstPayOtherView : BaseView
    {
        public static string PrefabPath = "ui/recharge_shop/recharge_first_pay_other";

        private int _index;
        private int _currentIndex;
        /// <summary>
        /// Set to a random value from 0 to 3 in OnStartProc.
        /// </summary>
        private int _influenceIndex = -1;
        /// <summary>
        /// Texture names are matched by position to m_textrueCamp, so that array can have at most
        /// four entries.
        /// </summary>
        private List<string> nameStr = new List<string>() { "chongzhi_wei_m", "chongzhi_shu_m", "chongzhi_wu_m", "chongzhi_qun_m" };

        public UILabel m_lbTitle;

        public UILabel m_lbCombinSkill;

        public Transform[] m_lbCamp;

        public UITexture[] m_texturesHero;

        public UILabel[] m_lbHeroName;

        public Transform countryLabelTWei;
        public Transform countryLabelTShu;
        public Transform countryLabelTWu;
        public Transform countryLabelTQun;

        public RechargeTempView rechargeTempView;

        public UIGrid m_gridReward;

        public List<UIToggle> m_btnInfluence;

        public UILabel m_lbComboSkill;

        public UILabel m_lbRecharge;

        public UILabel m_lbTip;

        public UITexture[] m_textrueCamp;

        /// <summary>
        /// The first activation, which is the random default, plays no sound; every later toggle
        /// click does.
        /// </summary>
        bool _hasChosenDefaultTab = false;

        protected override void InitFixedObjects()
        {
            // The hidden template is only used as the source of the copies made in
            // InitInfluenceData.
            rechargeTempView.gameObject.SetActive(false);

            // With exactly four toggles, all get the same NGUI group number, so switching one on
            // switches the others off.
            if (m_btnInfluence.Count == 4)
            {
                int Index = UIMgr.ToggleGroupIndex;
                m_btnInfluence[0].group = Index;
                m_btnInfluence[1].group = Index;
                m_btnInfluence[2].group = Index;
                m_btnInfluence[3].group = Index;
            }
        }

        protected override void RegisterDelegates()
        {
        }

        protected override void UnregisterDelegates()
        {
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
            // Undoes the block set in OnStartProc.
            GameController.instance.ShouldBlockMainUIGuideChecking = false;
        }

        protected override void OnStartProc()
        {
            base.OnStartProc();

            UIUtil.SetText(countryLabelTWei, GameUtil.GetHeroCampName(ECountry.Wei));
            UIUtil.SetText(countryLabelTShu, GameUtil.GetHeroCampName(ECountry.Shu));
            UIUtil.SetText(countryLabelTWu, GameUtil.GetHeroCampName(ECountry.Wu));
            UIUtil.SetText(countryLabelTQun, GameUtil.GetHeroCampName(ECountry.QunXiong));
            
            // The integer Random.Range excludes its upper bound, so the result is 0 to 3 and needs
            // four toggles.
            _influenceIndex = UnityEngine.Random.Range(0, 4);
            // ClickInfluenceBtn does nothing unless this toggle's value is already true; Set(true)
            // then turns the toggle on.
            ClickInfluenceBtn(m_btnInfluence[_influenceIndex]);
            m_btnInfluence[_influenceIndex].Set(true);

            // Invoke calls ShowGuideFinger by name after the configured number of seconds,
            // pointing the finger at the recharge label.
            Invoke("ShowGuideFinger", GameData.GetGameData().showRechargeFingerWatiTime);
            GameController.instance.ShouldBlockMainUIGuideChecking = true;
        }

        void ShowGuideFinger()
        {
            SetFigureObject(m_lbRecharge.gameObject);
            ShowFinger();
        }

        /// <summary>
        /// 初始化阵营效果数据
        /// </summary>
        /// <param name="index">阵营从0 ~ 3</param>
        void InitInfluenceData(uint index)
        {
            // Stored 0-based; ClickPayBtn sends _index + 1.
            _index = (int)index;

            for (int i = 0, length = m_textrueCamp.Length; i < length; i++)
            {
                m_textrueCamp[i].material = GameBase.ResMgr.ResMgr.instance.Load<Material>("texture/" + nameStr[i]);
            }

            // Removes the rows built for the previously chosen camp.
            TransformUtil.ClearChildren(m_gridReward.transform, true);

            uint[] paySums = GameData.GetGameData().firstPaySums;

            // The data is keyed 1-based, so toggle 0 loads influence 1.
            FirstRechargeData firstRechargeData = FirstRechargeData.GetFirstRechargeByInfluence(index + 1);

            ComboSkillData comboSkillData = ComboSkillData.GetComboSkillData(firstRechargeData.comboskill);
            string comboSkillName = Language.GetLanguageById(comboSkillData.nameWordID);
            // The combo skill name is inserted into the localized format text.
            m_lbComboSkill.text = Language.GetLanguageById(137000115, comboSkillName);
            m_lbTitle.text = Language.GetLanguageById(137000114);
            m_lbRecharge.text = Language.GetLanguageById(137000116);
            m_lbTip.text = Language.GetLanguageById(137000117);

            // Counts the hero rewards placed so far; the hero texture, name and camp arrays need a
            // slot for each hero reward in the last tier.
            uint heroIndex = 0;
            // Row i shows paySums[i] with the rewards for pay count i + 1; with three sums, the
            // rows use counts 1, 2 and 3, and heroes come only from count 3.
            for (int i = 0, length = paySums.Length; i < length; i++)
            {
                List<GameResData> gameResList = firstRechargeData.GetRewardsByPayCount((uint)(i + 1));

                GameObject go = Instantiate(rechargeTempView.gameObject) as GameObject;
                go.SetActive(true);
                go.transform.SetParent(m_gridReward.transform, false);
                go.GetComponent<RechargeTempView>().SetData(paySums[i], gameResList);

                if ((i + 1) == length)
                {
                    for (int j = 0, jLenght = gameResList.Count; j < jLenght; j++)
                    {
                        if (gameResList[j].eGameResType == EGameResType.HERO)
                        {
                            HeroData heroData = HeroData.GetHeroData(gameResList[j].subId);

                            m_texturesHero[heroIndex].material = HeroUtil.LoadHeroBodyMat(heroData.halfBody);
                            m_lbHeroName[heroIndex].text = GameResUtil.GetGameResName(gameResList[j]);
                            UIUtil.SetText(m_lbCamp[heroIndex], GameUtil.GetHeroCampName(heroData.eCountry));
                            heroIndex++;
                        }
                    }
                }
            }

            // Lays out the newly added rows in the grid.
            m_gridReward.Reposition();
        }

        public void ClickPayBtn()
        {
            RechargeShop.Controller.RechargeShopController.instance.CanSelectCamp((uint)(_index+ 1));

            RealClose();
        }

        public void ClickInfluenceBtn(UIToggle toggle)
        {
            // Toggles also report being switched off; only the one switched on is handled.
            if (!toggle.value)
            {
                return;
            }

            if (!_hasChosenDefaultTab)
            {
                _hasChosenDefaultTab = true;
            }
            else
            {
                SoundMgr.PlayUI(this.gameObject, Zenlavio.UI.Component.EUISoundType.On);
            }

            int index = m_btnInfluence.IndexOf(toggle);

            if (index != -1)
            {
                InitInfluenceData((uint)index);
            }
            // Re-asserts the toggle as on after its data is loaded.
            _currentIndex = index;
            m_btnInfluence[_currentIndex].value = true;
        }
    }
}
