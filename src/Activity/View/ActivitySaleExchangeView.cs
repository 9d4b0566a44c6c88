/*
 * An activity page for exchange offers. It loads a background texture and a hero body material.
 * SetData clones the hidden template once per entry in data.values2, not data.values, and each
 * clone's ActivityExchangeTemplate fills itself from a ClientData for that index. It then
 * repositions the grid and resets the enclosing scroll view.
 */
using GameBase.ResMgr;
using Zenlavio.Hero;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using Component = UnityEngine.Component;

namespace Zenlavio.Activity.View
{
    public class ActivitySaleExchangeView:
        ActivityBaseView
    {
        private const string TEXTURE_BG = "huodongbeijing";
        public const string m_strPrefabPath = "ui/activity/sale_exchange";
        public GameObject m_template;
        public UIGrid m_grid;
        public Transform m_transform;
        public UITexture texture_character;
        public UITexture texture_bg;

        private void Start()
        {
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            texture_character.material = HeroUtil.LoadHeroBodyMat("body_machao");
            // Hides the template so that only the clones made in SetData appear.
            m_template.gameObject.SetActive(false);
        }

        public override void SetData(Protocol.ClientActivity data)
        {
            base.SetData(data);
            // Clears the previous rows before rebuilding, so a refresh replaces the list instead
            // of adding to it.
            TransformUtil.ClearChildren(m_transform, true);
            for (int i = 0, iMax = data.values2.Count; i < iMax; i++)
            {
                GameObject obj = Instantiate(m_template.gameObject) as GameObject;
                obj.SetActive(true);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // With worldPositionStays false, the local position and scale set above survive
                // the reparenting.
                obj.transform.SetParent(m_transform, false);

                ActivityExchangeTemplate template = obj.GetComponent<ActivityExchangeTemplate>();

                Model.ClientData clientData = new Model.ClientData(data, i);
                template.SetData(clientData);
            }

            m_grid.Reposition();
            // Scrolls back to the start once the rows have been rebuilt.
            m_grid.GetComponentInParent<UIScrollView>().ResetPosition();
        }
    }
}
