/*
 * Builds the pay-gift list for an activity, one ActivityPayGiftOnlyTemplate per entry of
 * data.values, ordered as follows: claimable rows first, rows still waiting next, and rows whose
 * claims are used up last. Start sets the go-button text, loads the background and character, and
 * hides the template object. SetData clears the grid, sorts the rows into two lists, instantiates
 * the rows under m_transform, and resets the grid and its scroll view. ClickCharge opens the
 * recharge shop only while the recharge function is open.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Protocol;
using Zenlavio.Hero;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Activity.Model;
using Zenlavio.RechargeShop.View;
using Zenlavio.Game.Model;
using Zenlavio.Activity.Controller;
using Zenlavio.Game;

using GameBase.Language;
using GameBase.ResMgr;


namespace Zenlavio.Activity.View
{
    public class ActivityPayGiftOnlyView : ActivityBaseView
    {
        private const string TEXTURE_BG = "huodongbeijing";
        public const string m_strPrefabPath = "ui/activity/paygift_only_view";
        public GameObject m_Template;
        public Transform m_transform;
        public UIGrid m_grid;
        public UITexture texture_character;
        public UITexture texture_bg;
        public UILabel lbGoBtn;
        void Start()
        {
            lbGoBtn.text = Language.GetLanguageById(137000133);
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/huodongbeijing");
            m_Template.gameObject.SetActive(false);
            texture_character.material = HeroUtil.LoadHeroBodyMat("body_mayunlu");
        }

        public override void SetData(ClientActivity data)
        {
            base.SetData(data);
            var temp = new List<ClientData>();
            var temp2 = new List<ClientData>();
            m_grid.transform.ClearChildren(true);
            for (int i = 0, imax = data.values.Count; i < imax; ++i)
            {
                // rewardGot may be shorter than values; missing entries count as 0. getTimes is
                // indexed without a guard, so it needs at least values.Count entries.
                var got = i >= data.rewardGot.Count ? 0 : data.rewardGot[i];
                var item = new ClientData(data, i);

                // Claimable rows are inserted at the front, which reverses their order: claimable
                // rows 1 and 3 end up as 3, 1.
                if (item.curTime > 0 && got != data.getTimes[i])
                {
                    temp.Insert(0, item);
                }
                else if(got == data.getTimes[i])
                {
                    temp2.Add(item);
                }
                else
                {
                    // All remaining rows keep index order after the claimable ones.
                    temp.Add(item);
                }
            }
            // Used-up rows follow all other rows.
            temp.AddRange(temp2);
            for (int i = 0, imax = temp.Count; i < imax; ++i)
            {
                var item = temp[i];
                GameObject go = Instantiate(m_Template.gameObject) as GameObject;

                go.SetActive(true);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // The parent is set with worldPositionStays false, so the zero position and unit
                // scale set above are kept as local values.
                go.transform.SetParent(m_transform, false);

                var template = go.GetComponent<ActivityPayGiftOnlyTemplate>();

                // The activity type is passed along so the row can choose between the choice view
                // and a direct claim.
                template.SetData(item, (EActivityType)data.actype);
            }

            m_grid.Reposition();
            // Needs a UIScrollView on an ancestor of the grid; it resets the scroll position after
            // the rebuild.
            m_grid.GetComponentInParent<UIScrollView>().ResetPosition();
        }

        public void ClickCharge()
        {
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge))
            {
                UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
            }
        }
    }
}
