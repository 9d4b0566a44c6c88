/*
 * An activity page that lists share rewards in a fixed order. SetData sorts each entry into one of
 * three lists. Entries not yet received but with a share value come first, entries with neither
 * come next, and received entries come last. A row is then cloned and filled for each entry. An
 * index past the end of rewardGot or shareValues counts as 0.
 */
using System.Collections.Generic;
using GameBase.ResMgr;
using Zenlavio.Hero;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using Component = UnityEngine.Component;

namespace Zenlavio.Activity.View
{
    public class ActivityShareView:ActivityBaseView
    {
        private const string TEXTURE_BG = "huodongbeijing";
        public const string m_strPrefabPath = "ui/activity/share_view";
        public UIGrid m_grid;
        public GameObject m_template;
        public Transform m_transform;
        public UITexture texture_character;
        public UITexture texture_bg;

        private void Start()
        {
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            texture_character.material = HeroUtil.LoadHeroBodyMat("body_huangzhong"); ;
            // Hides the template; only clones are shown.
            m_template.gameObject.SetActive(false);
        }

        public override void SetData(Protocol.ClientActivity data)
        {
            base.SetData(data);
            TransformUtil.ClearChildren(m_transform, true);

            List<Model.ClientData> m_listActivityHasntShared = new List<Model.ClientData>();
            List<Model.ClientData> m_listActivityHasShared = new List<Model.ClientData>();
            List<Model.ClientData> m_listActivityHasReceived = new List<Model.ClientData>();

            for (int i = 0, iMax = data.values.Count; i < iMax; i++)
            {
                // A missing rewardGot or shareValues element for this index is treated as 0 rather
                // than read out of range.
                uint rewardGot = (i >= data.rewardGot.Count ? 0: data.rewardGot[i]);
                uint shareValue = (i >= data.shareValues.Count ? 0 : data.shareValues[i]);
                Model.ClientData clientData = new Model.ClientData(data, i);
                // Received entries go last whatever their share value. The other two lists split
                // on shareValue; m_listActivityHasShared ends up holding the entries with neither
                // value. Example: rewardGot [1,0,0] and shareValues [0,0,5] give the display order
                // index 2, then 1, then 0.
                if (rewardGot > 0)
                {
                    m_listActivityHasReceived.Add(clientData); //已领取 
                }else if (shareValue > 0)
                {
                    m_listActivityHasntShared.Add(clientData);//未领取但分享过
                }
                else
                {
                    m_listActivityHasShared.Add(clientData);//未分享
                }
            }
            // The other two lists are appended onto m_listActivityHasntShared, which becomes the
            // full display order.
            m_listActivityHasntShared.AddRange(m_listActivityHasShared); //未分享 显示在后面 但排在分享后面
            m_listActivityHasntShared.AddRange(m_listActivityHasReceived); //已领取 显示在最后
            for (int i = 0, iMax = m_listActivityHasntShared.Count; i < iMax; i++)
            {
                Model.ClientData item = m_listActivityHasntShared[i]; 
                GameObject obj = Instantiate(m_template.gameObject) as GameObject;
                obj.SetActive(true);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(m_transform, false);

                ActivityShareTemplate template = obj.GetComponent<ActivityShareTemplate>();
                // Each row gets its fields unpacked from ClientData rather than the ClientData
                // itself.
                template.SetData(item.id, item.value, item.rewardGot, item.maxValue, item.childdesc, item.sources, item.i, item.shareValue, item.sharedesc);
            }

            m_grid.Reposition();
            // Resets the scroll position after the rows are rebuilt.
            m_grid.GetComponentInParent<UIScrollView>().ResetPosition();
        }
    }
}
