/*
 * Drives a view with two toggle-switched sub-views that is fed by two activities at once.
 * SetRecommandData gives data2 to the base class and keeps it for ClickConfirm. Each tab's
 * reminder sprite comes from ActivityProxy.CanGetReward, index 0 for data and index 1 for data2.
 * The method builds one progress row per value of data, with reached-and-unclaimed rows first, and
 * shows the first reward entry of data2 in a table. ClickConfirm sends the input text against
 * data2's id with index 0.
 */
using Zenlavio.UI;
using UnityEngine;
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Activity.Model;
using Zenlavio.Activity.Controller;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Hero;
using Zenlavio.Util;
using Zenlavio.Protocol;
using GameBase.Language;
using GameBase.ResMgr;

namespace Zenlavio.Activity.View
{
    public class ActivityRecommandView : ActivityBaseView
    {
        private const string TEXTURE_BG = "huodongbeijing";

        public const string m_strPrefabPath = "ui/activity/recommand_view";
        public GameObject m_template;
        public UIGrid m_grid;
        public Transform m_transform;

        public List<GameObject> m_subView;
        public List<UIToggle> m_listToggle;
        public List<UILabel> m_listToggleLabel;
        public List<UISprite> m_listReminderSpr;
        public uint m_toggleIndex = 0;
        public UILabel m_labelInputCode;
        public UILabel m_labelInputContent;
        public UILabel m_labelConfirm;
        public UILabel m_labelDesc2;
        public UITexture texture_character;
        public UITable rewardsTable;
        public UIScrollView scrollView;
        /// <summary>
        /// Second activity, stored for ClickConfirm; null until SetRecommandData runs.
        /// </summary>
        ClientActivity m_data2;
        public UITexture texture_bg;

        void Start()
        {
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/huodongbeijing");
            texture_character.material = HeroUtil.LoadHeroBodyMat("body_zhurong");
            m_template.gameObject.SetActive(false);
            m_listToggleLabel[0].text = Language.GetLanguageById(137000041);
            m_listToggleLabel[1].text = Language.GetLanguageById(137000042);
            m_labelDesc2.text = Language.GetLanguageById(137000043);
        }

        public void SetRecommandData(ClientActivity data, ClientActivity data2)
        {
            m_data2 = data2;
            // The base view receives data2, not data.
            base.SetData(data2);
            // Reminder sprite 0 follows the first activity and sprite 1 follows the second.
            m_listReminderSpr[0].gameObject.SetActive(ActivityProxy.instance.CanGetReward(data.id));
            m_listReminderSpr[1].gameObject.SetActive(ActivityProxy.instance.CanGetReward(data2.id));
            // Old rows are destroyed before the rebuild so repeated calls do not duplicate them.
            m_transform.ClearChildren(true);
            var temp = new List<ClientData>();
            for (int i = 0, imax = data.values.Count; i < imax; ++i)
            {
                // A missing rewardGot entry counts as unclaimed.
                var got = i >= data.rewardGot.Count ? 0 : data.rewardGot[i];
                var maxValue = i >= data.values.Count ? 0 : data.values[i];
                var item = new ClientData(data, i);

                // Example: value 40, thresholds 10/30/50 all unclaimed give the order 30, 10, 50.
                if (data.value >= maxValue && got == 0)
                {
                    temp.Insert(0, item);
                }
                else
                {
                    temp.Add(item);
                }
            }

            for (int i = 0, imax = temp.Count; i < imax; ++i)
            {
                var item = temp[i];
                var go = Instantiate(m_template.gameObject) as GameObject;

                go.SetActive(true);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.SetParent(m_transform, false);

                var template = go.GetComponent<ActivityRecommandTemplate>();

                // childdesc is passed as the row's content.
                template.SetData(item.id, item.value, item.rewardGot, item.maxValue, item.childdesc, item.sources, item.i);
            }

            m_grid.Reposition();
            scrollView.ResetPosition();

            // Only the first reward entry's sources are shown. Without rewards the table is not
            // cleared and keeps any earlier icons.
            if (data2.rewards.Count > 0)
            {
                rewardsTable.transform.ClearChildren(true);
                for (int i = 0, imax = data2.rewards[0].source.Count; i< imax; ++i)
                {
                    var gameResData = new GameResData();
                    gameResData.SetGameResData(data2.rewards[0].source[i]);
                    var gv = GameResUtil.GetBaseResBigView(rewardsTable.transform, false);
                    gv.isShowTip = true;
                    gv.isEnabledCollider = true;
                    gv.Scale = 80;
                    gv.isShowCount = true;
                    gv.GameResData = gameResData;
                }
                rewardsTable.Reposition();
            }
           
            // The grid is repositioned a second time after the rewards table is built.
            m_grid.Reposition();;
        }

        public void ClickToggle(UIToggle uiToggle)
        {
            // Calls with the toggle off return early, so only a checked toggle switches the views.
            if (!uiToggle.value)
            {
                return;
            }
            // m_listToggle order must match m_subView order. A toggle that is not in the list
            // gives -1, and indexing with it throws.
            int index = m_listToggle.IndexOf(uiToggle);
            // Both sub-views are hidden first, so exactly the selected one stays visible.
            m_subView[0].gameObject.SetActive(false);
            m_subView[1].gameObject.SetActive(false);

            m_subView[index].gameObject.SetActive(true);
        }

        public void ClickConfirm()
        {
            // Claims against the second activity with index 0, using the entered text as the code.
            ActivityController.instance.RequestActivityReward(m_data2.id, 0, m_labelInputContent.text);
        }
    }
}
