/*
 * Fills one recharge reward tier: the paid amount and a title go into two localized labels, then
 * the grid is rebuilt with one reward icon per entry and laid out again.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using Zenlavio.Lottery.Model;
using Zenlavio.Util;

namespace RechargeShop.View
{
    public class RechargeTempView : MonoBehaviour
    {
        public UILabel m_lbPayCount, m_lbTitle;
        public UIGrid m_grid;
        public void SetData(uint money, List<GameResData> rewards)
        {
            this.m_lbPayCount.text = Language.GetLanguageById(137000112,money);
            this.m_lbTitle.text = Language.GetLanguageById(137000113);
            
            // Old icons are removed first so repeated calls don't stack icons; an empty reward
            // list leaves the grid empty.
            m_grid.transform.ClearChildren();
            for (int i = 0, size = rewards.Count; i < size; i++)
            {
                GameResBigView gResView = GameResUtil.GetBaseResBigView(m_grid.transform,false);
                gResView.isShowName = true;
                gResView.isShowCount = true;
                gResView.isShowTip = true;
                gResView.isEnabledCollider = true;
                gResView.Scale = 70;
                gResView.GameResData = rewards[i];
            }
            // Reposition runs once all icons exist, so the grid places them in a single pass.
            m_grid.Reposition();
        }
    }
}
