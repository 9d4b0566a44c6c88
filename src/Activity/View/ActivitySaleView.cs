/*
 * The main sale activity page. Start sets the button label, background texture, hero body material
 * and hides the template. SetData makes one ActivitySaleTemplate row per entry in data.values,
 * fills each from a ClientData for that index, then lays out the grid and resets the scroll.
 * ClickCharge opens the recharge shop.
 */
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using Component = UnityEngine.Component;
using Zenlavio.RechargeShop.View;
using GameBase.Language;

namespace Zenlavio.Activity.View
{
    public class ActivitySaleView:ActivityBaseView
    {
        private const string TEXTURE_BG = "huodongbeijing";
        public const string m_strPrefabPath = "ui/activity/sale_view";

        public GameObject m_template;
        public UIGrid m_grid;
        public Transform m_transform;
        public UITexture texture_character;
        public UITexture texture_bg;
        public UILabel lbGoBtn;

        private void Start()
        {
            lbGoBtn.text = Language.GetLanguageById(137000133);
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            texture_character.material = HeroUtil.LoadHeroBodyMat("body_taishici");
            // Hides the template so that only cloned rows appear.
            m_template.gameObject.SetActive(false);
        }

        public override void SetData(Protocol.ClientActivity data)
        {
            base.SetData(data);
            // Removes the old rows first, so a refresh does not duplicate them.
            TransformUtil.ClearChildren(m_transform, true);
            for (int i = 0, iMax = data.values.Count; i < iMax; i++)
            {
                GameObject obj = Instantiate(m_template.gameObject) as GameObject;
                obj.SetActive(true);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // The false argument keeps the local position and scale set just above.
                obj.transform.SetParent(m_transform, false);

                ActivitySaleTemplate template = obj.GetComponent<ActivitySaleTemplate>();

                Model.ClientData clientData = new Model.ClientData(data, i);
                template.SetData(clientData);
            }

            m_grid.Reposition();
            // Scrolls back to the top after the rebuild.
            m_grid.GetComponentInParent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Opens the recharge shop only when the Recharge function is open; otherwise the click
        /// does nothing.
        /// </summary>
        public void ClickCharge()
        {
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge))
            {
                UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
            }
        }
    }
}
