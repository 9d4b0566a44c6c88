/*
 * Lists the goals of a reach-a-count activity. SetData clears the grid, sorts each goal into
 * claimable, not yet reached or claimed, and clones one ActivityTargetTimesTemplate row per goal
 * in that order. The rows are laid out and the parent scroll view is moved back to its start.
 */
using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Activity.View
{
    public class ActivityTargetTimesView : ActivityBaseView
    {
        /// <summary>
        /// 描述图
        /// </summary>
        public UITexture texture_character;

        /// <summary>
        /// 背景图
        /// </summary>
        public UITexture texture_bg;
        const string TEXTURE_BG = "huodongbeijing";
        public const string m_strPrefabPath = "ui/activity/target_times_view";

        public GameObject m_Template;
        public Transform m_transform;
        public UIGrid m_grid;

        private void Start()
        {
            this.texture_bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            m_Template.gameObject.SetActive(false);
            this.texture_character.material = HeroUtil.LoadHeroBodyMat("body_jiaxu");
        }

        public override void SetData(Protocol.ClientActivity data)
        {
            base.SetData(data);

            List<ClientData> canGetList = new List<ClientData>();
            List<ClientData> alreadyGet = new List<ClientData>();

            // Removes rows from an earlier SetData call before new rows are built.
            TransformUtil.ClearChildren(m_grid.transform);

            uint reward;
            for (int i = 0, length = data.values.Count; i < length; i++)
            {
                // A goal with no rewardGot entry counts as unclaimed.
                reward = i < data.rewardGot.Count ? data.rewardGot[i] : 0;

                ClientData cd = new ClientData(data, i);

                //重排mib数据，能领的从前面排,领过的排后面
                if (cd.curTime >= cd.saleValue && reward == 0)
                {
                    canGetList.Insert(0, cd);
                }
                else if (reward == 1)
                {
                    alreadyGet.Add(cd);
                }
                else
                {
                    canGetList.Add(cd);
                }
            }

            canGetList.AddRange(alreadyGet);

            for (int i = 0, length = canGetList.Count; i < length; i++)
            {
                ClientData cd = canGetList[i];
                GameObject go = Object.Instantiate(m_Template.gameObject) as GameObject;
                go.SetActive(true);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.SetParent(m_transform, false);
                ActivityTargetTimesTemplate template = go.GetComponent<ActivityTargetTimesTemplate>();
                template.SetData(cd);
            }
            m_grid.Reposition();
            // The scroll view is looked up among the grid's parents.
            m_grid.GetComponentInParent<UIScrollView>().ResetPosition();
        }
    }
}
