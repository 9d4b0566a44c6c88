/*
 * Lists the recharge rows for an activity, one ActivityPayTemplate per entry of data.values. Rows
 * that are reached and unclaimed move to the front, and all others stay in index order. The header
 * shows the activity's current value. Start loads the background and character material and hides
 * the template object. SetData clears the grid, orders and instantiates the rows under
 * m_transform, then repositions the grid and resets the scroll view on its ancestor.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Platform.Sdk;
using GameBase.Language;
using GameBase.ResMgr;

namespace Zenlavio.Activity.View
{
    public class ActivityPayView : ActivityBaseView
    {
        private const string TEXTURE_BG = "huodongbeijing";
        public const string TEXTURE_CHARACTER = "body_xuchu";
        public const string m_strPrefabPath = "ui/activity/pay_view";
        public UIGrid m_grid;
        public GameObject m_template;
        public Transform m_transform;
        public UIScrollView m_scrollView;
        public UITexture texture_character;
        public UILabel m_labelCurValue;
        public UITexture texture_bg;

        void Start()
        {
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/huodongbeijing");
            texture_character.material = Hero.HeroUtil.LoadHeroBodyMat("body_xiahoudun");
            m_template.gameObject.SetActive(false);
        }

        public override void SetData(ClientActivity data)
        {
            base.SetData(data);
            var temp = new List<ClientData>();

            m_grid.transform.ClearChildren(true);
            for (int i = 0, imax = data.values.Count; i < imax; ++i)
            {
                // A missing rewardGot entry counts as unclaimed.
                var got = i >= data.rewardGot.Count ? 0 : data.rewardGot[i];
                var maxValue = i >= data.values.Count ? 0 : data.values[i];
                var item = new ClientData(data, i);

                // Example: value 250, thresholds 100/200/500 all unclaimed; front inserts give
                // 200, 100, 500.
                if (data.value >= maxValue && got == 0)
                {
                    temp.Insert(0, item);
                }
                else
                {
                    temp.Add(item);
                }
            }

            // The activity's current total value goes into the language text for the header.
            m_labelCurValue.text = Language.GetLanguageById(137000120, data.value);
            for (int i = 0, imax = temp.Count; i < imax; ++i)
            {

                var item = temp[i];

                var go = Instantiate(m_template.gameObject) as GameObject;
                go.SetActive(true);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // With worldPositionStays false the local position and scale set above survive
                // reparenting.
                go.transform.SetParent(m_transform, false);

                var template = go.GetComponent<ActivityPayTemplate>();
                // The activity type decides later whether the row claims directly or opens the
                // choice view.
                template.SetData(item, (EActivityType)data.actype);
            }

            m_grid.Reposition();
            // Uses the UIScrollView found above the grid, not a stored reference.
            m_grid.GetComponentInParent<UIScrollView>().ResetPosition();
        }
    }
}
