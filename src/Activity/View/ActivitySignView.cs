/*
 * Builds a sign-in activity panel that holds up to three sign-in activities (normal, rich, share).
 * Each activity gets a tab with a red-dot marker and a scrolling list of reward entries. The
 * caller first runs InitData to clear old tabs and take a fresh toggle group. It then calls
 * SetNomalData, SetSuperData and SetShareData in the order the tabs should appear, and finally
 * RefreshView. Each setter with non-null data appends to listCA and, through CreateToggleBtn, to
 * m_toggleBtnList at the same time, so tab position i names the same activity in both lists.
 * ClickToggle and ShowSign later use that position to decide which activity's entries are visible.
 */
using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Hero;
using Zenlavio.Protocol;
using Zenlavio.UI;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Activity.View
{
    /// <summary>
    /// 签到活动界面
    /// </summary>
    public class ActivitySignView : ActivityBaseView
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
        public const string m_strPrefabPath = "ui/activity/sign_view";

        #region 普通累计登陆7
        /// <summary>
        /// 实例化位置
        /// </summary>
        public UIGrid m_grid;
        /// <summary>
        /// 模版
        /// </summary>
        public GameObject m_template;
        /// <summary>
        /// 实例化位置的tranform
        /// </summary>
        public Transform m_transform;
        /// <summary>
        /// 显示签到的总数
        /// </summary>
        public UILabel m_labelSignNormal;

        public UIScrollView m_scrollView;
        #endregion

        #region 富豪累计登陆14
        /// <summary>
        /// 实例btn
        /// </summary>
        public GameObject m_toggleBtnTemplate;
        /// <summary>
        /// 实例化位置
        /// </summary>
        public Transform m_toggleTransform;

        public UIGrid m_toggleGrid;
        /// <summary>
        /// 跳转充值按钮
        /// </summary>
        public GameObject m_goChargeBtn;
        #endregion

        /// <summary>
        /// toggle集合
        /// </summary>
        private List<UIToggle> m_toggleBtnList = new List<UIToggle>();

        /// <summary>
        /// NGUI toggle group number shared by every tab, so only one tab can be on at a time; a
        /// fresh number is taken from UIMgr.ToggleGroupIndex in InitData.
        /// </summary>
        private int m_toggleGroup;

        /// <summary>
        /// 普通累计签到7天
        /// </summary>
        private ClientActivity m_data1;
        /// <summary>
        /// 富豪累计签到14天
        /// </summary>
        private ClientActivity m_data2;
        /// <summary>
        /// 分享签到7天
        /// </summary>
        private ClientActivity m_data3;
        /// <summary>
        /// 签到模版实例化集合
        /// </summary>
        private List<GameObject> m_listNormal = new List<GameObject>();
        /// <summary>
        /// 富豪签到模版实例化集合
        /// </summary>
        private List<GameObject> m_listRich = new List<GameObject>();

        /// <summary>
        /// Entry objects for the share sign-in activity, filled by CreateData3.
        /// </summary>
        private List<GameObject> m_listShare = new List<GameObject>();

        /// <summary>
        /// 当前选择的index
        /// </summary>
        private int m_index;

        /// <summary>
        /// Activities in tab order; listCA[i] is the activity behind m_toggleBtnList[i], and
        /// m_index indexes both.
        /// </summary>
        private List<ClientActivity> listCA = new List<ClientActivity>();

        private void Start()
        {
            this.texture_bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            this.texture_character.material = HeroUtil.LoadHeroBodyMat("body_huangyueying");
            this.m_goChargeBtn.GetComponentInChildren<UILabel>().text = GameBase.Language.Language.GetLanguageById(137000010);
            // The templates stay hidden so that only clones that are switched on explicitly show
            // up.
            this.m_toggleBtnTemplate.gameObject.SetActive(false);
            m_template.gameObject.SetActive(false);
            // Starts on the first tab; RefreshView and CreateSingTemplate read listCA[m_index], so
            // at least one tab must exist by then.
            m_index = 0;
        }

        private void onDestroy()
        {
            for (int i = 0, length = m_listNormal.Count; i < length; i++)
            {
                Object.Destroy(m_listNormal[i]);
            }

            for (int i = 0, length = m_listRich.Count; i < length; i++)
            {
                Object.Destroy(m_listRich[i]);
            }
            m_listNormal.Clear();
            m_listRich.Clear();
            Util.TransformUtil.ClearChildren(m_transform);
        }

        /// <summary>
        /// Clones the hidden tab template under m_toggleTransform, sets its caption, puts it in the
        /// current toggle group and appends its UIToggle, so tab order follows call order.
        /// </summary>
        private GameObject CreateToggleBtn(string title, bool showReminder)
        {
            GameObject go = Object.Instantiate(m_toggleBtnTemplate.gameObject) as GameObject;
            go.SetActive(true);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // worldPositionStays is false, so the zero position and unit scale set above stay as
            // local values under the new parent.
            go.transform.SetParent(m_toggleTransform, false);
            //label
            go.GetComponentInChildren<UILabel>().text = title;
            UIToggle toggle = go.GetComponent<UIToggle>();
            toggle.group = m_toggleGroup;
            m_toggleBtnList.Add(toggle);
            return go;
        }

        /// <summary>
        /// 根据服务器数据创建签到模版
        /// </summary>
        /// <param name="data1">服务器数据</param>
        /// <param name="list">需要放置模版的集合</param>
        /// <param name="activityType">签到类型</param>
        private void CreateTemplateWithData(ClientActivity data1, List<GameObject> list, ActivityShareTemplate.ActivityType activityType)
        {
            // Reorders entries: claimable entries go first, then ones not yet reached, then
            // claimed ones. For example, with values [1,3,7], value 3 and rewardGot [1,0], entry 0
            // is claimed and goes to alreadyGet, entry 1 (3 ≤ 3, unclaimed) is inserted at the
            // front, and entry 2 (7 > 3) is appended, giving [1,2,0]. Because claimable entries
            // use Insert(0), a later claimable entry ends up before an earlier one.
            List<ClientData> list1 = new List<ClientData>();
            List<ClientData> alreadyGet = new List<ClientData>();

            uint reward;
            uint curTime;

            for (int i = 0, length = data1.values.Count; i < length; i++)
            {
                // rewardGot can be shorter than values; a missing flag counts as 0, meaning not
                // claimed.
                reward = i < data1.rewardGot.Count ? data1.rewardGot[i] : 0;
                curTime = i < data1.values.Count ? data1.values[i] : 0;

                ClientData cd = new ClientData(data1, i);

                //重排mib数据，能领的从前面排,领过的排后面
                if (data1.value >= curTime && reward == 0)
                {
                    list1.Insert(0, cd);
                }
                else if (reward == 1)
                {
                    alreadyGet.Add(cd);
                }
                else
                {
                    list1.Add(cd);
                }
            }

            list1.AddRange(alreadyGet);

            for (int i = 0, length = list1.Count; i < length; i++)
            {
                ClientData cd = list1[i];

                CreateSingTemplate(data1, list, activityType, cd);
            }
            // Lays out the grid again after the clones are added and moves the scroll view back to
            // its start.
            m_grid.Reposition();
            m_scrollView.ResetPosition();
        }
        /// <summary>
        /// Clones the entry template under m_transform. The clone starts inactive, because the
        /// template was hidden in Start. It is switched on here only when its activity is the
        /// selected tab; the other clones wait for ShowSign.
        /// </summary>
        private void CreateSingTemplate(ClientActivity data1, List<GameObject> list, ActivityShareTemplate.ActivityType activityType, ClientData cd)
        {
            GameObject go = Object.Instantiate(m_template.gameObject) as GameObject;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.SetParent(m_transform, false);
            ActivitySignTemplate template = go.GetComponent<ActivitySignTemplate>();
            if (listCA[m_index].id == data1.id)
            {
                go.gameObject.SetActive(true);
            }

            template.SetData(cd, activityType);
            list.Add(go);
        }

        #region boby
        /// <summary>
        /// 初始化各个活动界面
        /// </summary>
        public void InitData()
        {
            // Passing the UIToggle to DestroyImmediate removes only the component; the tab
            // GameObjects themselves are removed by the ClearChildren call on m_toggleTransform
            // below.
            listCA.Clear();
            for (int i = 0, length = m_toggleBtnList.Count; i < length; i++)
            {
                DestroyImmediate(m_toggleBtnList[i]);
            }
            m_toggleBtnList.Clear();
            Util.TransformUtil.ClearChildren(m_transform);
            Util.TransformUtil.ClearChildren(m_toggleTransform);
            // Each rebuild uses a new group number, so the new tabs do not share a group with tabs
            // from an earlier build.
            int group = m_toggleGroup = UIMgr.ToggleGroupIndex;
            for (int i = 0, length = m_toggleBtnList.Count; i < length; i++)
            {
                m_toggleBtnList[i].group = group;
            }
        }

        /// <summary>
        /// Destroys entries from a previous call. When data is null, no tab is added and m_data1
        /// stays null, so RefreshView skips this activity.
        /// </summary>
        public void SetNomalData(ClientActivity data)
        {
            m_data1 = data;
            for (int i = 0, length = m_listNormal.Count; i < length; i++)
            {
                DestroyImmediate(m_listNormal[i]);
            }
            m_listNormal.Clear();

            if (null != m_data1)
            {
                GameObject go = CreateToggleBtn(GameBase.Language.Language.GetLanguageById(137000021), false);
                UISprite[] arr = go.GetComponentsInChildren<UISprite>();
                // The red dot is taken as the third UISprite under the tab, so this depends on the
                // sprite order in the tab prefab; it is lit when ActivityProxy reports a claimable
                // reward.
                arr[2].gameObject.SetActive(ActivityProxy.instance.CanGetReward(m_data1.id));
                listCA.Add(m_data1);
            }
        }

        /// <summary>
        /// Same flow as SetNomalData for the rich sign-in activity, using caption text 137000022.
        /// </summary>
        public void SetSuperData(ClientActivity data)
        {
            m_data2 = data;
            for (int i = 0, length = m_listRich.Count; i < length; i++)
            {
                DestroyImmediate(m_listRich[i]);
            }
            m_listRich.Clear();

            if (null != m_data2)
            {
                GameObject go = CreateToggleBtn(GameBase.Language.Language.GetLanguageById(137000022), false);
                UISprite[] arr = go.GetComponentsInChildren<UISprite>();
                arr[2].gameObject.SetActive(ActivityProxy.instance.CanGetReward(m_data2.id));
                listCA.Add(m_data2);
            }
        }
        /// <summary>
        /// Same flow as SetNomalData for the share sign-in activity, using caption text 137000071.
        /// </summary>
        public void SetShareData(ClientActivity data)
        {
            m_data3 = data;
            for (int i = 0, length = m_listShare.Count; i < length; i++)
            {
                DestroyImmediate(m_listShare[i]);
            }
            m_listShare.Clear();

            if (null != m_data3)
            {
                GameObject go = CreateToggleBtn(GameBase.Language.Language.GetLanguageById(137000071), false);
                UISprite[] arr = go.GetComponentsInChildren<UISprite>();
                arr[2].gameObject.SetActive(ActivityProxy.instance.CanGetReward(m_data3.id));
                listCA.Add(m_data3);
            }
        }
        /// <summary>
        /// Requires at least one tab and a valid m_index. Entries for the selected activity are
        /// built at once, and the other activities are built 0.5 s later. Those delayed clones stay
        /// hidden because they do not match the selected tab.
        /// </summary>
        public void RefreshView()
        {
            m_toggleGrid.Reposition();

            ClientActivity ca = listCA[m_index];
            if (null != m_data1)
            {
                if (ca.id == m_data1.id)
                {
                    CreateData1();
                }
                else
                {
                    // Invoke finds the method by its name string, so renaming CreateData1,
                    // CreateData2 or CreateData3 would silently stop this delayed build.
                    Invoke("CreateData1", 0.5f);
                }
            }
            if (null != m_data2)
            {
                if (ca.id == m_data2.id)
                {
                    CreateData2();
                }
                else
                {
                    Invoke("CreateData2", 0.5f);
                }
            }
            if (null != m_data3)
            {
                if (ca.id == m_data3.id)
                {
                    CreateData3();
                }
                else
                {
                    Invoke("CreateData3", 0.5f);
                }
            }
            // Turns the current tab on; the shared group turns the other tabs off.
            m_toggleBtnList[m_index].Set(true);
            m_grid.Reposition();
            m_scrollView.ResetPosition();
        }

        private void CreateData1()
        {
            CreateTemplateWithData(m_data1, m_listNormal, ActivityShareTemplate.ActivityType.ActivityNormal);
        }

        private void CreateData2()
        {
            CreateTemplateWithData(m_data2, m_listRich, ActivityShareTemplate.ActivityType.ActivitySuper);
        }

        private void CreateData3()
        {
            CreateTemplateWithData(m_data3, m_listShare, ActivityShareTemplate.ActivityType.ActivityShare);
        }
        #endregion

        #region click
        /// <summary>
        /// The toggle group reports tabs turning off as well, so only the tab being turned on is
        /// handled. Its position in m_toggleBtnList is also its index into listCA.
        /// </summary>
        public void ClickToggle(UIToggle uiToggle)
        {
            if (!uiToggle.value)
            {
                return;
            }
            int index = m_toggleBtnList.IndexOf(uiToggle);

            ShowSign(index);
        }
        /// <summary>
        /// 前往充值界面
        /// </summary>
        public void ClickCharge()
        {
            // Opens the recharge shop only when the Recharge function is open; otherwise the click
            // does nothing.
            if (Game.Model.GameProxy.instance.FunctionIsOpen(Game.FunctionType.Recharge))
            {
                UIMgr.instance.Open<RechargeShop.View.RechargeShopView>(RechargeShop.View.RechargeShopView.PrefabPath);
            }
        }

        /// <summary>
        /// Activities are compared by reference with the stored data fields, so only the entry list
        /// of the chosen activity stays visible.
        /// </summary>
        private void ShowSign(int index)
        {
            m_index = index;
            ClientActivity ca = listCA[index];
            for (int i = 0, length = m_listNormal.Count; i < length; i++)
            {
                m_listNormal[i].gameObject.SetActive(ca == m_data1);
            }
            for (int i = 0, length = m_listRich.Count; i < length; i++)
            {
                m_listRich[i].gameObject.SetActive(ca == m_data2);
            }
            for (int i = 0, length = m_listShare.Count; i < length; i++)
            {
                m_listShare[i].gameObject.SetActive(ca == m_data3);
            }
            SetData(ca);

            // The charge button is tied to tab position 1, which is the rich tab only when both
            // normal and rich data were set; otherwise it is whichever tab came second.
            if (index == 1)
            {
                m_goChargeBtn.SetActive(true);
            }
            else
            {
                m_goChargeBtn.SetActive(false);
            }
            m_grid.Reposition();
            m_scrollView.ResetPosition();

        }
        #endregion
    }
}
