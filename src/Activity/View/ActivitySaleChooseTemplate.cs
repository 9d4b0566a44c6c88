/*
 * A list row for a pack whose reward the player chooses. SetData shows the price, the remaining
 * purchase count and the reward icons, and keeps the id, index, cost and sources. ClickBuy opens
 * the choose popup with those values. It leaves showDiamond at its default of true, so the balance
 * check and confirm dialog happen in the popup.
 */
using System.Collections.Generic;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.RechargeShop.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
using Component = UnityEngine.Component;

namespace Zenlavio.Activity.View
{
    public class ActivitySaleChooseTemplate:ActivityCommonListItemTemplate
    {
        public UILabel m_labelDiamond;
        public UILabel m_labelBuy;
        public UILabel m_labelTitle;
        public UILabel m_labelBuyCount;
        private uint m_id;
        private uint m_index;
          private uint m_diamond;
        /// <summary>
        /// Filled by SetData and handed to the popup so it can build one option per source.
        /// </summary>
        private List<ClientSource> m_listSources = new List<ClientSource>();
        public UIGrid grid;

        public bool CheckCondition()
        {
            return true;
        }

        public void SetData(Model.ClientData clientData)
        {
            m_id = clientData.id;
            m_index = clientData.i;
            m_diamond = clientData.maxValue;
            // The count label only appears for packs with a purchase limit (getTime nonzero).
            m_labelBuyCount.gameObject.SetActive(clientData.getTime != 0);
            // Shows remaining over total: getTime 5 and rewardGot 2 give "3/5".
            m_labelBuyCount.text = Language.GetLanguageById(137000128, (clientData.getTime - clientData.rewardGot) + "/" +clientData.getTime);
            m_listSources.AddRange(clientData.sources);
            m_labelBuy.text = Language.GetLanguageById(137000006);
            m_labelDiamond.text = clientData.maxValue.ToString();
             m_labelTitle.text = clientData.childdesc.ToString();
            TransformUtil.ClearChildren(grid.transform, true);
            for (int i = 0, iMax = clientData.sources.Count; i < iMax; i++)
            {
                GameResData gameResData = new GameResData();
                gameResData.SetGameResData(clientData.sources[i]);

                GameResBigView resView = GameResUtil.GetBaseResBigView(grid.transform);
                resView.isShowTip = true;
                resView.isEnabledCollider = true;
                resView.Scale = 80;
                resView.isShowCount = true;
                resView.GameResData = gameResData;
            }
            grid.Reposition();

            // Stat 1 marks a limited pack whose purchases are used up (rewardGot equals a nonzero
            // getTime); otherwise 0.
            int stat = clientData.getTime != 0 && clientData.rewardGot == clientData.getTime ? 1 : 0;
            SetBtnLabelStat(CheckCondition, (uint)stat, false, 137000090, 137000091, 137000026);

        }

        public void ClickBuy()
        {
            // Opens the same prefab path as ActivitySaleChooseSubView.m_strPrefabPath and fills it
            // right away with this row's data.
            ActivitySaleChooseSubView view = UIMgr.instance.Open<ActivitySaleChooseSubView>("ui/activity/choose_reward_view");
            view.SetData(m_id, m_index, m_diamond, m_listSources);

        }

    }
}
