/*
 * Shows a friend panel in which one of four friend lists fills a shared grid, with rows keyed by
 * character id. From that panel the player can switch tabs, add a friend by id and claim gifts.
 * Awake fills the static labels from the language table. Start subscribes to FriendController
 * events, shows the counters and picks the first tab. Every tab switch destroys all rows and
 * rebuilds them from FriendProxy. Controller events then rebuild the current tab, redraw rows in
 * place or drop a single row. m_gameObjectsDict is the one record of live rows, and every handler
 * is unsubscribed in OnDestroy.
 */
using UnityEngine;
using System;
using Zenlavio.UI;
using Zenlavio.Game.Model;
using Zenlavio.Friend.Model;
using Zenlavio.Friend.Controller;
using Zenlavio.Protocol;
using GameBase;
using Zenlavio.Util;
using Zenlavio.Game;
using System.Collections.Generic;
using Zenlavio.Hero;

namespace Zenlavio.Friend.View
{
    public class FriendView : MonoBehaviour
    {        
        public static string m_strPrefabPath = "ui/friend/friend_view";
        public GameObject core;
        public UILabel m_friendLabel;
        public UILabel m_blackFriendLabel;
        public UILabel m_applyFriendLabel;
        public UILabel m_addFriendLabel;
        public UILabel m_oneKeyGetLabel;
        public UILabel m_leftGetLabel;
        public UILabel m_friendCountLabel;
        public UILabel m_idLabel;
        public UIDragScrollView m_friendDrag;
        public UIDragScrollView m_recommandDrag;
        public UnityEngine.GameObject m_Template;
        public UIButton[] m_button;
        public UISprite[] m_clickSpr;

        public UnityEngine.GameObject m_rootObject;
        public GameObject m_findFriendObject;
        public UILabel m_titleLabel;
        public UILabel m_confimLabel;
        public UILabel m_inputLabel;
        public UIScrollView m_scrollView2;
        public UIGrid m_grid2;
        /// <summary>
        /// Maps charId to its row in m_grid2. If a list holds the same id twice, both entries share
        /// one row, and the later info overwrites the earlier through the ContainsKey branches.
        /// </summary>
        public Dictionary<ulong, GameObject> m_gameObjectsDict = new Dictionary<ulong, GameObject>();
        public UILabel m_recommandLabel;

        public List<UISprite> m_listReminders;    // 0：赠送or接受  1：删除  2：申请  3：找好友

        public GameObject tipsZone1;
        public GameObject tipsZone2;
        public UILabel tips1Label;
        public UITexture npcTexture;

        private int m_tabIndex = 0;
        public int TabIndex
        {
            get { return m_tabIndex; }
            set { m_tabIndex = value; }
        }
        /// <summary>
        /// Both lengths are 4, so every index that passes the range check also passes the grid
        /// check. m_clickSpr must hold at least four sprites.
        /// </summary>
        private static int GRID_TAB_LEN = 4;
        private static int ALL_TAB_LEN = 4;
        private void Awake()
        {
            this.npcTexture.material = HeroUtil.LoadHeroBodyMat("body_nvshen");
            PlayerInfo player = GameProxy.instance.PlayerInfo;
            m_friendLabel.text     = global::GameBase.Language.Language.GetLanguageById(134000001);
            m_blackFriendLabel.text = global::GameBase.Language.Language.GetLanguageById(134000002);
            m_applyFriendLabel.text = global::GameBase.Language.Language.GetLanguageById(134000003);
            m_addFriendLabel.text   = global::GameBase.Language.Language.GetLanguageById(134000004);
            m_oneKeyGetLabel.text   = global::GameBase.Language.Language.GetLanguageById(134000005);
            // Language entry 134000008 is formatted with the player's own charId.
            m_idLabel.text          = global::GameBase.Language.Language.GetLanguageById(134000008, player.charId);
            m_titleLabel.text       = global::GameBase.Language.Language.GetLanguageById(134000011);
            m_confimLabel.text      = global::GameBase.Language.Language.GetLanguageById(134000012);
			m_recommandLabel.text   = global::GameBase.Language.Language.GetLanguageById(134000037);
            m_inputLabel.text       = global::GameBase.Language.Language.GetLanguageById(134000046);
        }

		void Start ()
		{
            RegisterDelegates();
            UIUtil.PlayOpenViewAni(this.core);
            // Hides the template so that the clone source never shows in the panel; CreateItem
            // activates each clone.
            m_Template.gameObject.SetActive(false);
			m_gameObjectsDict.Clear();
            PlayerInfo player = GameProxy.instance.PlayerInfo;
            // The friend cap comes from the player's level, and it is shown with the current count
            // as "current/max".
            uint friendMax = PlayerExpData.GetFriendCount(player.GetBaseRes(EBaseResType.Level));
            SetFriendCountHendler(FriendProxy.instance.GetFriendListCount(EFriendType.Friend), (int)friendMax);
            SetLeftCountHendler(FriendProxy.instance.LeftTimes);
            RefreshFriendViewGridHandle();

            // Opens tab 3 (find friend) when the friend list is empty, and tab 0 otherwise.
            SetTabIndex(FriendProxy.instance.GetFriendListCount(EFriendType.Friend) <= 0 ? 3 : 0);
            ShowReminder();
		}

        void OnDestroy()
        {
            // The controller is reached through a static instance, so handlers left subscribed
            // would keep running against this destroyed view.
            UnregisterDelegates();
			m_gameObjectsDict.Clear();
        }

        private void RegisterDelegates()
        {
            FriendController.instance.DailyRefreshHandler += DailyRefresh;
            FriendController.instance.setFriendCountHandler += SetFriendCountHendler;
            FriendController.instance.setLeftCountHandler += SetLeftCountHendler;
            FriendController.instance.setAddFriendToGridHendler += SetAddFriendToGridHendler;
            FriendController.instance.setRemoveFriendFromGridHandler += SetRemoveFriendFromGridHendler;
            FriendController.instance.refreshFriendEnergyStatHandler += RefreshFriendViewGridHandle;
            FriendController.instance.setRecommandFriendViewRemoveHandler += SetRecommandFriendViewRemove;
            FriendController.instance.setShowSocialReminderHandler += ShowReminder;
        }

        private void UnregisterDelegates()
        {
            FriendController.instance.DailyRefreshHandler -= DailyRefresh;
            FriendController.instance.setFriendCountHandler -= SetFriendCountHendler;
            FriendController.instance.setLeftCountHandler -= SetLeftCountHendler;
            FriendController.instance.setAddFriendToGridHendler -= SetAddFriendToGridHendler;
            FriendController.instance.setRemoveFriendFromGridHandler -= SetRemoveFriendFromGridHendler;
            FriendController.instance.refreshFriendEnergyStatHandler -= RefreshFriendViewGridHandle;
            FriendController.instance.setRecommandFriendViewRemoveHandler -= SetRecommandFriendViewRemove;
            FriendController.instance.setShowSocialReminderHandler -= ShowReminder;
        }

        public void ShowReminder()
        {
            // Reminder 0 lights when either a give or a receive is pending. Slots 1 and 3 are
            // always switched off here.
            m_listReminders[0].gameObject.SetActive(FriendProxy.instance.HasReminerGive || FriendProxy.instance.HasReminerRecv);
            m_listReminders[1].gameObject.SetActive(false);
            m_listReminders[2].gameObject.SetActive(FriendProxy.instance.HasReminerApply);
            m_listReminders[3].gameObject.SetActive(false);
        }

		/// <summary>
		/// Clones the hidden template, activates it and parents it under trans with
		/// worldPositionStays false, which keeps the zeroed local position and unit scale. The
		/// caller must record the returned row in m_gameObjectsDict.
		/// </summary>
		private GameObject CreateItem(Transform trans,ClientFriendInfo info,EFriendType type)
		{
			GameObject go = Instantiate(m_Template.gameObject) as GameObject;
			go.SetActive(true);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
            
			go.transform.SetParent(trans, false);
			FriendInfoTemplate template = go.GetComponent<FriendInfoTemplate>();
			template.SetFriendInfo(info,type);
            return go;
		}
        /// <summary>
        /// Rebuilds the grid for tab index. m_tabIndex and the left-get label are updated before
        /// the range check, so an out-of-range index only logs an error but still changes them.
        /// </summary>
        public void SetTabIndex(int index)
        {
            m_tabIndex = index;
            m_leftGetLabel.gameObject.SetActive(index==0);
            if (index >= 0 && index < ALL_TAB_LEN)
            {
                m_findFriendObject.gameObject.SetActive(index == 3);

                for (int i = 0; i < ALL_TAB_LEN;i++)
                {
                    m_clickSpr[i].gameObject.SetActive(false);
                }
                m_clickSpr[index].gameObject.SetActive(true);
                if (index < GRID_TAB_LEN)
                {

					// Destroy takes effect at the end of the frame. Moving each row under
					// m_rootObject first keeps it out of m_grid2 when Reposition runs below.
					foreach(GameObject item in m_gameObjectsDict.Values)
					{
						item.transform.SetParent(m_rootObject.transform, false);
						Destroy(item);
					}
					// Because the dictionary is cleared here, the reuse branch in the loop below
					// only runs for a charId that repeats within one list.
					m_gameObjectsDict.Clear();
					
					// Tab index maps to list type as index + 1, e.g. tab 0 → (EFriendType)1 and
					// tab 3 → (EFriendType)4.
					EFriendType type = (EFriendType)(index + 1);
					Transform thisTrans = m_grid2.transform;
                    // Both branches use m_grid2, so recommended players share the same grid as the
                    // other lists.
                    if (type == EFriendType.RecommandFriend)
                    {
                        thisTrans = m_grid2.transform;
                    }
                    int count = FriendProxy.instance.GetFriendListCount(type);
					for(int i = 0;i<count;i++)
					{
						ClientFriendInfo info   = FriendProxy.instance.GetFrinedByIndex(i,type);
                        ulong id                = info.charId;
						if(m_gameObjectsDict.ContainsKey(id))
						{
							GameObject item = m_gameObjectsDict[id];
							FriendInfoTemplate template = item.GetComponent<FriendInfoTemplate>();
							template.SetFriendInfo(info, type);
                            item.transform.SetParent(thisTrans, false);
							item.transform.localPosition = Vector3.zero;
							item.transform.localScale = Vector3.one;
							item.SetActive(true);
						}
						else
						{
							GameObject go = CreateItem(thisTrans, info, type);
							m_gameObjectsDict.Add(id , go);
						}
					}
                    // Reposition lays out the new children, and ResetPosition then scrolls the
                    // view back to its start.
                    m_grid2.Reposition();
                    m_scrollView2.gameObject.SetActive(true);
                    m_scrollView2.ResetPosition();
                    m_recommandDrag.gameObject.SetActive(true);
                    // The recommend list shows the second tips zone. The other tabs show the first
                    // zone with tab-specific text.
                    if (type == EFriendType.RecommandFriend)
                    {
                        tipsZone1.SetActive(false);
                        tipsZone2.SetActive(true);
                    }
                    else
                    {
                        tipsZone1.SetActive(true);
                        tipsZone2.SetActive(false);
                        // The tips text id is 910001001 plus the tab index; for example, tab 2
                        // uses 910001003.
                        tips1Label.text = global::GameBase.Language.Language.GetLanguageById((uint)(910001001 + index));
                    }
                }
            }
            else
            {
                MDebug.LogError("tab index out of range,index=" + index);
            }
        }

        /// <summary>
        /// Shows the claims left as recvJinliLimit minus count; for example, a limit of 10 and a
        /// count of 3 gives 7. If the result is negative, the label keeps its old text and an error
        /// is logged.
        /// </summary>
        public void SetLeftCountHendler(uint count)
        {
            GameData data = GameData.GetGameData();
            int left_num = (int)(data.recvJinliLimit - count);
            if (left_num >= 0)
            {
                m_leftGetLabel.text = GameBase.Language.Language.GetLanguageById(134000006, left_num);
            }
            else
            {
                MDebug.LogError("current count larger than max recvjinli limit,count=" + count);
            }
        }
        public void SetFriendCountHendler(int current, int max)
        {
            // The count is formatted as "current/max", e.g. 12 and 30 give "12/30".
            m_friendCountLabel.text = GameBase.Language.Language.GetLanguageById(134000007, current + "/" + max);
        }


        /// <summary>
        /// Ignores the info and type it receives and rebuilds the current tab from FriendProxy.
        /// </summary>
        public void SetAddFriendToGridHendler(ClientFriendInfo info, EFriendType type)
        {          
            SetTabIndex(m_tabIndex);
        }
		
		/// <summary>
		/// A removal from the apply list rebuilds the current tab. Any other type removes only the
		/// matching row, whichever tab is showing.
		/// </summary>
		public void SetRemoveFriendFromGridHendler(UInt64 id, EFriendType type)
		{
			if(type == EFriendType.ApplyFriend)
			{
                SetTabIndex(m_tabIndex);
				return;
			}
		    RemoveFriendById(id);
		}

        /// <summary>
        /// Removes the row from the dictionary and the grid before Destroy, so the scrollbars
        /// update in this frame. An unknown id does nothing.
        /// </summary>
        private void RemoveFriendById(UInt64 id)
        {
            GameObject item;
            bool has = m_gameObjectsDict.TryGetValue(id, out item);
            if (has)
            {
                FriendInfoTemplate template = item.GetComponent<FriendInfoTemplate>();
                m_gameObjectsDict.Remove(id);
                m_grid2.RemoveChild(template.transform);
                m_scrollView2.UpdateScrollbars();
                Destroy(item);
            }
        }

        /// <summary>
        /// Re-applies each row's own stored info and type, so the rows redraw from current data
        /// without being rebuilt.
        /// </summary>
        public void RefreshFriendViewGridHandle()
        {
            foreach (var item in m_gameObjectsDict.Values)
            {
                FriendInfoTemplate template = item.GetComponent<FriendInfoTemplate>();
                template.SetFriendInfo(template.FriendInfo, template.FriendType);
            }
        }

        /// <summary>
        /// If the id has a row, only that row is destroyed. Otherwise every recommended player is
        /// synced into the grid, updating existing rows and creating missing ones. Both paths end
        /// with a reposition and a scroll reset.
        /// </summary>
        public void SetRecommandFriendViewRemove(UInt64 recharid)
        {
            if (m_gameObjectsDict.ContainsKey(recharid))
            {
                GameObject item = m_gameObjectsDict[recharid];
                m_gameObjectsDict.Remove(recharid);
                item.SetActive(false);
                Destroy(item);
            }
            else
            {
             
                EFriendType type = EFriendType.RecommandFriend;
                Transform thisTrans = m_grid2.transform;
                int count = FriendProxy.instance.GetFriendListCount(type);
                for (int i = 0; i < count; i++)
                {
                    ClientFriendInfo info = FriendProxy.instance.GetFrinedByIndex(i, type);
                    ulong id = info.charId;
                    if (m_gameObjectsDict.ContainsKey(id))
                    {
                        GameObject item = m_gameObjectsDict[id];
                        FriendInfoTemplate template = item.GetComponent<FriendInfoTemplate>();
                        template.SetFriendInfo(info, type);
                        item.transform.SetParent(thisTrans, false);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        item.SetActive(true);
                    }
                    else
                    {
                        GameObject go = CreateItem(thisTrans, info, type);
                        m_gameObjectsDict.Add(id, go);
                    }
                }
            }
            m_grid2.Reposition();
            m_scrollView2.ResetPosition();

        }
		
        public void RealClose()
        {
            UIMgr.instance.Close(m_strPrefabPath);
        }
        /// <summary>
        /// Acts only while tab 0 is open. It clears the rows and the grid children and then asks
        /// FriendController for the list again.
        /// </summary>
        void DailyRefresh()
        {
            if (m_tabIndex == 0)
            {
				m_gameObjectsDict.Clear();
                TransformUtil.ClearChildren(m_grid2.transform);
                FriendController.instance.RequestFriendList();
            }
        }
        public void CloseClick()
        {
            // "RealClose" is the method the close animation calls by name when it ends, so
            // renaming RealClose breaks the close.
            UIUtil.PlayCloseViewAni(core, this.gameObject, "RealClose");
        }
        public void FriendTabClick()
        {
            m_tabIndex = 0;
            SetTabIndex(m_tabIndex);
        }
		public void BlackFriendTabClick()
		{
			m_tabIndex = 1;
			SetTabIndex(m_tabIndex);
		}
		public void AppalyFriendTabClick()
		{
			m_tabIndex = 2;
			SetTabIndex(m_tabIndex);
		}
		public void AddFriendClick()
		{
			m_tabIndex = 3;
			SetTabIndex(m_tabIndex);

            Observers.Facade.Instance.SendNotification("NEW_HAND_FRIEND_ADD_Tag");
		}
        public void OneKeyGetClick()
        {
            FriendController.instance.RequestAll();
        }
        /// <summary>
        /// Empty input shows error 133900026. Text that does not parse as an Int32 shows 133900025.
        /// A parsed id is sent as a uint.
        /// </summary>
        public void ClickConfim()
        {
            string text = m_inputLabel.text;
            if (text.Length > 0)
            {
                int id = 0;
                if (Int32.TryParse(text, out id))
                {
                    FriendController.instance.RequestAddFriendById((uint)id);
                }
                else
                {
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(133900025));
                }
            }
            else
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(133900026));
            }
            return;
        }

        public void ClickRecommandFriend()
        {
            // Switches to tab 3 before asking FriendController for recommendations.
            AddFriendClick();
            FriendController.instance.RequestRecommandFrined(EFriendViewOpenType.Friend);
        }
	}	
}
