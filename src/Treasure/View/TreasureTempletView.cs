/*
 * Shows one treasure list entry: an icon for the first resource in the TreasureData, a dot when
 * TreasureProxy reports it can be combined, and up to two strengthening-property lines for the
 * equipment that resource points to. Awake hides the labels and the selection sprite and collects
 * the labels, so it must run before SetData. SetSelected and ClickGameResBigView are driven from
 * outside.
 */
using System.Collections.Generic;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Treasure.Model;
using UnityEngine;
using Zenlavio.UI.Component;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;

namespace Zenlavio.Treasure.View
{
    public class TreasureTempletView : MonoBehaviour
    {
        /// <summary>
        /// Awake fills this with the two property labels in order, and its count caps how many
        /// properties SetData can show.
        /// </summary>
        List<UILabel> strengthenLabelList = new List<UILabel>();
        GameResBigView m_tempView;

        public TreasureData treasureDataTmp;
        public UILabel m_lbProperty1;
        public UILabel m_lbProperty2;
        public UISprite m_spSelected;
        public UISprite m_spDot;
        public Transform root;

        void Awake()
        {
            m_lbProperty1.gameObject.SetActive( false );
            m_lbProperty2.gameObject.SetActive( false );
            strengthenLabelList.Add( m_lbProperty1 );
            strengthenLabelList.Add( m_lbProperty2 );
            m_spSelected.gameObject.SetActive( false );
        }

        public void SetData( TreasureData treasureData )
        {
            treasureDataTmp = treasureData;
            // Precondition: treasure holds at least one element; only the first is displayed and
            // used for the property lines.
            var g = treasureData.treasure[0];
            // The icon view is created and styled only on the first call, so later SetData calls
            // reuse it and only swap its GameResData.
            if( m_tempView == null )
            {
                m_tempView = GameResUtil.GetBaseResBigView(root, true );
                m_tempView.isShowName = true;
                m_tempView.nameLabel.pivot = UIWidget.Pivot.Left;
                m_tempView.nameXOffset = 80;
                m_tempView.nameYOffset = 33;
                m_tempView.nameLabel.fontSize = 24;
                m_tempView.Scale = 70;
            }
            m_tempView.GameResData = g;
            bool showDot = Treasure.Model.TreasureProxy.instance.CanCombineByTreasureData(treasureData);
            m_spDot.gameObject.SetActive( showDot );
            // The properties come from the equipment whose id is the resource's subId, and each
            // list keeps only non-zero entries.
            var equip = new EquipNewInfo(g.subId);
            List<string> properName;
            List<string> properValues;
            var baseValue = equip.ProperStrengAdd.GetPropertiesNotZero();
            var addValue = equip.Data.strengAddValue.GetPropertiesNotZero();
            var basePercent = equip.ProperStrengPercent.GetPropertiesNotZero();
            var addPercent = equip.Data.strengAddPercent.GetPropertiesNotZero();
            // The arguments go in this order: base value, base percent, strengthen add value, then
            // add percent.
            UIUtil.GetPropertyValue(baseValue, 
                basePercent, 
                addValue, 
                addPercent, 
                out properName, out properValues, false );
            for( int i = 0, imax = properName.Count; i < imax; ++i )
            {
                // With three or more properties, only the first two get labels and the rest are
                // skipped.
                if( i < strengthenLabelList.Count )
                {
                    strengthenLabelList[i].gameObject.SetActive( true );
                    strengthenLabelList[i].text = GameBase.Language.Language.GetLanguageById(10410035,properName[i],properValues[i]);
                }
            }
        }

        public void ClickGameResBigView( GameResBigView resView)
        {
            ResSystemTips.ResSystemTips.ShowResTips(resView.GameResData.eGameResType, resView.GameResData.subId, ResTipsType.Normal);
        }

        public void SetSelected( bool bSelected)
        {
            m_spSelected.gameObject.SetActive(bSelected);
        }
    }
}
