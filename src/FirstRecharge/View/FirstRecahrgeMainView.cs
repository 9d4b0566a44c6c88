/*
 * Window for the first-recharge offer. On start it selects one of the four influence toggles at
 * random, and a toggle switching on reloads that influence's data through InitInfluenceData.
 * InitInfluenceData rebuilds one reward row per charge stall from FirstRechargeProxy and fills the
 * hero slots from the last stall's hero rewards. The pay button closes the window and sends the
 * loaded influence index to FirstRechargeController. While open, the window blocks main UI guide
 * checking and schedules the guide finger after a configured delay; RealClose lifts the block.
 */
using System.Collections.Generic;
using Zenlavio.Battle.Soldier;
using Zenlavio.FirstRecharge.Controller;
using Zenlavio.FirstRecharge.Model;
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.Game.Model;
using GameBase.Language;
using GameBase.ResMgr;
using System;
using RechargeShop.View;
using GameBase;
using Zenlavio.Hero;
namespace Zenlavio.FirstRecharge.View
{
    public class FirstRecahrgeMainView : BaseView
    {
        public UILabel m_lbTitle;

        public UILabel m_lbCombinSkill;

        public Transform [ ] m_lbCamp;

        public UITexture [ ] m_texturesHero;

        public UILabel [ ] m_lbHeroName;

        public RechargeTempView rechargeTempView;

        public UIGrid m_gridReward;

        public List < UIToggle > m_btnInfluence;

        public UILabel m_lbComboSkill;

        public UILabel m_lbRecharge;

        public UILabel m_lbTip;

        public UITexture [ ] m_textrueCamp;

        public UILabel m_labelTypeTips;

        public static string PrefabPath = "ui/first_recharge/first_recharge_main_view";

        public UISprite [ ] m_influeceBgs;

        /// <summary>
        /// Influence index most recently loaded by InitInfluenceData. ClickPayBtn sends it.
        /// </summary>
        int _index;

        /// <summary>
        /// Position of the toggle last clicked, or -1 when the toggle is not in m_btnInfluence.
        /// </summary>
        int _currentIndex;

        int _influenceIndex ;

        /// <summary>
        /// Texture names in the same order as the m_textrueCamp slots, so slot i loads name i.
        /// </summary>
        List < string > nameStr;

        public Transform countryLabelTWei;
        public Transform countryLabelTShu;
        public Transform countryLabelTWu;
        public Transform countryLabelTQun;

        public FirstRecahrgeMainView ( )
        {
            // Stays -1 until OnStartProc picks an influence.
            _influenceIndex = -1;

            List < string > list = new List < string > ( );



            list.Add ( "chongzhi_wei_m" );
            list.Add ( "chongzhi_shu_m" );
            list.Add ( "chongzhi_wu_m" );
            list.Add ( "chongzhi_qun_m" );

            nameStr = list;
        }

        protected override void InitFixedObjects ( )
        {
            rechargeTempView.gameObject.SetActive ( false );

            // The group number is assigned only when exactly four toggles exist. Sharing one group
            // lets a single toggle be on at a time.
            if ( m_btnInfluence.Count == 4 )
            {
                int groupIndex = UIMgr.ToggleGroupIndex;
                m_btnInfluence [ 0 ].group = groupIndex;
                m_btnInfluence [ 1 ].group = groupIndex;
                m_btnInfluence [ 2 ].group = groupIndex;
                m_btnInfluence [ 3 ].group = groupIndex;
            }

        }

        protected override void RegisterDelegates ( )
        { }

        protected override void UnregisterDelegates ( )
        { }

        public override void RealClose ( )
        {
            UIMgr.instance.Close ( PrefabPath );

            // Undoes the block set in OnStartProc.
            GameController.instance.ShouldBlockMainUIGuideChecking = false;
        }

        protected override void OnStartProc ( )
        {
            base.OnStartProc ( );

            Util.UIUtil.SetText( countryLabelTWei , GameUtil.GetHeroCampName(ECountry.Wei));
            Util.UIUtil.SetText( countryLabelTShu , GameUtil.GetHeroCampName(ECountry.Shu));
            Util.UIUtil.SetText( countryLabelTWu , GameUtil.GetHeroCampName(ECountry.Wu));
            Util.UIUtil.SetText( countryLabelTQun , GameUtil.GetHeroCampName(ECountry.QunXiong));

            // The integer overload of Random.Range excludes the maximum, so the result is 0 to 3.
            _influenceIndex = UnityEngine.Random.Range ( 0 , 4 );


            // ClickInfluenceBtn loads data only if this toggle is already on. The Set(true) that
            // follows marks it selected.
            ClickInfluenceBtn ( m_btnInfluence [ _influenceIndex ] );

            m_btnInfluence [ _influenceIndex ].Set ( true );


            // Invoke calls the method by name after the configured number of seconds.
            Invoke ( "ShowGuideFinger" , GameData.GetGameData ( ).showRechargeFingerWatiTime );
            GameController.instance.ShouldBlockMainUIGuideChecking = true;
        }

        void ShowGuideFinger ( )
        {
            SetFigureObject ( m_lbRecharge.gameObject );
            ShowFinger ( );
        }

        /// <summary>
        /// index serves both as the skill position and as the prize slot in FirstRechargeProxy.
        /// </summary>
        void InitInfluenceData ( uint index )
        {
            _index = ( int ) index;

            for ( int i = 0 , length = m_textrueCamp.Length ; i < length ; i++ )
            {
                m_textrueCamp [ i ].material = ResMgr.instance.Load<Material> ( "texture/" + nameStr [ i ] );
            }

            // Removes the previous influence's rows before new ones are added.
            TransformUtil.ClearChildren ( m_gridReward.transform , true );

            var stalls = FirstRechargeProxy.instance.GetChargeStalls ( );

            var comboSkillData = ComboSkillData.GetComboSkillData ( FirstRechargeProxy.instance.GetSkillNameByIndex ( index ) );
            string comboSkillName;
            if ( comboSkillData != null )
            {
                comboSkillName = GameBase.Language.Language.GetLanguageById ( comboSkillData.nameWordID );

                m_lbComboSkill.text = GameBase.Language.Language.GetLanguageById ( 137000115 , comboSkillName );
            }
            else
                m_lbComboSkill.text = string.Empty;

            m_lbTitle.text = GameBase.Language.Language.GetLanguageById ( 137000114 );

            m_lbRecharge.text = GameBase.Language.Language.GetLanguageById ( 137000116 );



            m_labelTypeTips.text = FirstRechargeProxy.instance.GetTypeName ( );

            // Only the two hero slots are reset, so switching influence does not leave the
            // previous heroes visible.
            for ( int i = 0 , length = 2 ; i < length ; i++ )
            {
                m_texturesHero [ i ].gameObject.SetActive ( false );
                m_lbHeroName [ i ].gameObject.SetActive ( false );
                m_lbCamp [ i ].gameObject.SetActive ( false );
                m_influeceBgs [ i ].gameObject.SetActive ( false );
            }

            m_lbTip.text = GameBase.Language.Language.GetLanguageById ( 137000117 );

            uint heroIndex = 0;
            // Row i pairs stall value i with the reward list at position i in this influence's
            // prize slot.
            for ( int i = 0 , length = stalls.Count ; i < length ; i++ )
            {
                var listGameRes = FirstRechargeProxy.instance.GetRewardsByIndex ( index , ( uint ) i );

                var go = Instantiate ( rechargeTempView.gameObject ) as GameObject;
                go.SetActive ( true );
                go.transform.SetParent ( m_gridReward.transform , false );
                go.GetComponent<RechargeTempView> ( ).SetData ( stalls [ i ] , listGameRes );

                //如果是最后一个,则显示英雄
                if ( i + 1 == length )
                {
                    // Heroes fill the slots in reward order. For example, rewards of item, hero,
                    // hero put the two heroes into slots 0 and 1.
                    for ( int j = 0 , jLength = listGameRes.Count ; j < jLength ; j++ )
                    {
                        if ( listGameRes [ j ].eGameResType == EGameResType.HERO )
                        {
                            var heroData = HeroData.GetHeroData ( listGameRes [ j ].subId );
                            m_texturesHero [ heroIndex ].material = HeroUtil.LoadHeroBodyMat ( heroData.halfBody );
                            m_lbHeroName [ heroIndex ].text = GameResUtil.GetGameResName ( listGameRes [ j ] );
                            Util.UIUtil.SetText ( m_lbCamp [ heroIndex ] , GameUtil.GetHeroCampName ( heroData.eCountry ) );
                            m_texturesHero [ heroIndex ].gameObject.SetActive ( true );
                            m_lbHeroName [ heroIndex ].gameObject.SetActive ( true );
                            m_lbCamp [ heroIndex ].gameObject.SetActive ( true );
                            m_influeceBgs [ heroIndex ].gameObject.SetActive ( true );
                            heroIndex++;
                        }
                    }
                }

            }

            // The grid is laid out again after the rows are added.
            m_gridReward.Reposition ( );
        }

        public void ClickPayBtn ( )
        {
            // Closes the window, which also lifts the guide block, before sending the request with
            // the loaded influence index.
            RealClose ( );
            FirstRechargeController.instance.RequestChoose ( ( uint ) _index );
        }

        public void ClickInfluenceBtn ( UIToggle toggle )
        {
            // Returns when the toggle is off, so only a toggle switching on reloads the data.
            if ( !toggle.value )
            {
                return;
            }

            int IndexInList = m_btnInfluence.IndexOf ( toggle );
            if ( IndexInList != -1 )
            {
                InitInfluenceData ( ( uint ) IndexInList );
            }

            _currentIndex = IndexInList;

            // Keeps the chosen toggle marked as on.
            m_btnInfluence [ _currentIndex ].value = true;
        }
    }
}
