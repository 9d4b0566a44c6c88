/*
 * Shows a one-time exchange: the cost items from values2[0] sit in a grid with a label after each,
 * and the last label reads "=". The result item from rewards[0] is shown at resRoot, along with
 * the remaining global stock and the player's remaining exchange count. SetData stores the
 * activity id, which ClickExchange later sends with reward index 0, so SetData must run first.
 */
using Zenlavio.Activity.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;
using Language = GameBase.Language.Language;

namespace Zenlavio.Activity.View
{
    //This view is using for single exchange reward (For once use)
    public class ActivitySingleExchangeView : ActivityBaseView
    {
        private const string TEXTURE_ACTIVITY_BG = "huodongbeijing";
        public const string m_strPrefabPath = "ui/activity/single_exchange_view";
        private const string TEXTURE_BG = "huodong_bg_baowu";

        public UITexture heroTexture;

        public UILabel btnLabel;

        ///活动标题
        public UILabel titleLabel;
        ///活动描述
        public UILabel descLabel;

        ///全局库存
        public UILabel stockRemainLabel;
        ///个人剩余兑换次数
        public UILabel playerRemainLabel;
        ///奖励
        public UITable tableRewards;
        public UIGrid m_gridReward;
        public UILabel m_listOperationLabel;
        public UIGrid m_gridLabel;
        public UITexture textureBg;
        public UITexture texture_bg;
        /// <summary>
        /// Activity id saved by SetData for the exchange request.
        /// </summary>
        private uint _id;
        public Transform resRoot;

        private void Start()
        {
            this.texture_bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_ACTIVITY_BG);
            textureBg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            heroTexture.material = HeroUtil.LoadHeroBodyMat("body_daqiao");
            btnLabel.text = Language.GetLanguageById(137000104);
        }

        public override void SetData(Protocol.ClientActivity ca)
        {
            base.SetData(ca);
            _id = ca.id;

            // Uses an empty description when the activity has no child description.
            descLabel.text = ca.childDesc_l.Count > 0 ? Language.GetLanguageFromI18N(ca.childDesc_l[0]) : string.Empty;
            titleLabel.text = Language.GetLanguageFromI18N(ca.name_l);

            // Remaining stock is limit minus got (limit 100, got 30 gives 70); this reads entry 0,
            // so globalItemLimit and playerItemLimit must each hold at least one entry.
            stockRemainLabel.text = Language.GetLanguageById(137000105, ca.globalItemLimit[0].limit - ca.globalItemLimit[0].got);
            // Passes the player's remaining count and total; limit 3 with got 1 passes 2 and 3.
            playerRemainLabel.text = Language.GetLanguageById(137000106, ca.playerItemLimit[0].limit - ca.playerItemLimit[0].got, ca.playerItemLimit[0].limit);
            List<Protocol.ClientSource> list_a = new List<Protocol.ClientSource>();
            if (ca.rewards.Count > 0)
            {
                list_a.AddRange(ca.rewards[0].source);
            }

            List<Protocol.ClientSource> list_b = new List<Protocol.ClientSource>();
            if (ca.values2.Count > 0)
            {
                list_b.AddRange(ca.values2[0].source);
            }
            // The operator label template is switched on briefly so that its clones start active;
            // it is hidden again after the loop.
            m_listOperationLabel.gameObject.SetActive(true);
            TransformUtil.ClearChildren(m_gridReward.transform);
            TransformUtil.ClearChildren(m_gridLabel.transform);
            // For each cost item, adds an icon with its name, count and tip, and a "+" label clone
            // in the label grid.
            for (int i = 0, length = list_b.Count; i < length; i++)
            {
                GameResData d = new GameResData();
                d.SetGameResData(list_b[i]);

                GameResBigView frame = GameResUtil.GetBaseResBigView(m_gridReward.transform);
                frame.isShowTip = true;
                frame.isEnabledCollider = true;
                frame.Scale = 80;
                frame.isShowName = true;
                frame.isShowCount = true;
                frame.isShowCount = true;
                frame.GameResData = d;
                //Label operation2
                GameObject go2 = Object.Instantiate(m_listOperationLabel.gameObject) as GameObject;
                go2.transform.SetParent(m_gridLabel.transform, false);
                UILabel label2 = go2.GetComponent<UILabel>();
                label2.text = "+";
            }
            m_gridReward.Reposition();

            GameResData gd = new GameResData();
            // Reads list_a[0], so the activity must have at least one reward entry with at least
            // one source.
            gd.SetGameResData(list_a[0]);

            TransformUtil.ClearChildren(this.resRoot);
            GameResBigView gb = GameResUtil.GetBaseResBigView(this.resRoot);
            gb.isShowTip = true;
            gb.isEnabledCollider = true;
            gb.Scale = 80;
            gb.isShowName = true;
            gb.isShowCount = true;
            gb.GameResData = gd;

            // Rewrites the last operator label as "="; with three cost items the labels read "+",
            // "+", "=".
            if (m_gridLabel.transform.childCount > 0)
            {
                UILabel label1 = m_gridLabel.transform.GetChild(m_gridLabel.transform.childCount - 1).GetComponent<UILabel>();
                label1.transform.SetParent(m_gridLabel.transform, false);
                label1.text = "=";
            }
            // Hides the template so that only the clones remain visible.
            m_listOperationLabel.gameObject.SetActive(false);
            m_gridReward.Reposition();
            m_gridLabel.Reposition();

        }

        public void ClickExchange()
        {
            ActivityController.instance.RequestActivityReward(_id, 0);
        }
    }
}
