/*
 * An activity page that lists choose-reward packs. SetData clones the hidden template once per
 * entry in data.values and wraps each index in a ClientData, which the row uses to fill itself. It
 * then lays out the grid and scrolls back to the top.
 */
using System.Collections.Generic;
using GameBase.ResMgr;
using Zenlavio.Hero;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Activity.View
{
    public class ActivitySaleChooseView:ActivityBaseView
    {
        private const string TEXTURE_BG = "huodongbeijing";
        public const string m_strPrefabPath = "ui/activity/sale_choose_view";
        public GameObject m_template;
        public UIGrid m_grid;
        public Transform m_transform;
        public UITexture texture_bg;

        private void Start()
        {
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            // The template stays hidden and acts only as the source for clones.
            m_template.gameObject.SetActive(false);
        }

        public override void SetData(ClientActivity data)
        {
            base.SetData(data);
            // Clears earlier rows so that repeated SetData calls do not stack duplicates.
            TransformUtil.ClearChildren(m_transform, true);
            for (int i = 0, iMax = data.values.Count; i < iMax; i++)
            {
                GameObject obj = Instantiate(m_template.gameObject) as GameObject;
                obj.SetActive(true);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // Passing false keeps the zeroed local position and unit scale set just above
                // under the new parent.
                obj.transform.SetParent(m_transform, false);

                ActivitySaleChooseTemplate template = obj.GetComponent<ActivitySaleChooseTemplate>();

                List<ClientSource> source = new List<ClientSource>();
                if (i < data.rewards.Count)
                {
                    source.AddRange(data.rewards[i].source);
                }

                Model.ClientData clientData = new Model.ClientData(data, i);
                template.SetData(clientData);
            }

            m_grid.Reposition();
            // Resets the scroll view after the row count changes, so the list starts from its
            // first row.
            m_grid.GetComponentInParent<UIScrollView>().ResetPosition();
        }
    }
}
