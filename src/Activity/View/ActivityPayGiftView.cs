/*
 * Builds the pay-gift list for an activity, one ActivityPayGiftTemplate per entry of data.values.
 * Rows whose threshold is reached and still unclaimed come first, rows not yet reached follow in
 * index order, and rows marked claimed come last. Start hides the template object, loads the
 * background and character, and sets the recharge label. SetData clears the grid, sorts and
 * instantiates the rows under m_transform, then resets the layout and the scroll. ClickCharge
 * opens the recharge shop only while the recharge function is open.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Protocol;
using Zenlavio.Hero;
using Zenlavio.Util;
using Zenlavio.Activity.Model;
using Zenlavio.RechargeShop.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.UI;

namespace Zenlavio.Activity.View
{
    public class ActivityPayGiftView : ActivityBaseView
    {
        private const string TEXTURE_BG = "huodongbeijing";
        public const string m_strPrefabPath = "ui/activity/paygift_view";
        public GameObject m_Template;
        public Transform m_transform;
        public UIGrid m_grid;
        public UITexture texture_character;
        public UITexture texture_bg;
        public UILabel rechargeGo;
        void Start()
        {
            m_Template.gameObject.SetActive(false);
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/huodongbeijing");
            texture_character.material = HeroUtil.LoadHeroBodyMat("body_xiaoqiao");
            rechargeGo.text = Language.GetLanguageById(10610003);
        }

        public override void SetData(ClientActivity data)
        {
            base.SetData(data);
            var temp = new List<ClientData>();
            var temp2 = new List<ClientData>();
            m_grid.transform.ClearChildren(true);
            for (int i = 0, imax = data.values.Count; i < imax; ++i)
            {
                // A missing rewardGot entry counts as unclaimed (0).
                var got = i >= data.rewardGot.Count ? 0 : data.rewardGot[i];
                var maxValue = i >= data.values.Count ? 0 : data.values[i];
                var item = new ClientData(data, i);

                // Example: value 500, thresholds 100/300/600 with got 0/1/0 give the order 100,
                // 600, 300.
                if (data.value >= maxValue && got == 0)
                {
                    temp.Insert(0, item);
                }
                else if (got == 1)
                {
                    temp2.Add(item);
                }
                else
                {
                    temp.Add(item);
                }
            }
            // Claimed rows are appended after all other rows.
            temp.AddRange(temp2);
            for (int i = 0, imax = temp.Count; i < imax; ++i)
            {
                var item = temp[i];
                var go = Instantiate(m_Template.gameObject) as GameObject;

                go.SetActive(true);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // worldPositionStays false keeps the local position and scale set just above.
                go.transform.SetParent(m_transform, false);

                var template = go.GetComponent<ActivityPayGiftTemplate>();

                template.SetData(item);
            }

            m_grid.Reposition();
            // Needs a UIScrollView on an ancestor; it resets the scroll after the rebuild.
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
