/*
 * Drives a bag screen that lists the player's items as cloned buttons, sorts them, splits them
 * into tabs, and shows a detail panel for the selected item. It forwards use, sell, decompose,
 * combine and source requests to other views and controllers. Start builds the button set once
 * from ItemProxy, filtered by a bitmask of bag types, and keeps it in a dictionary keyed by item
 * id. Each tab click moves the matching buttons into the grid and parks the rest under the scroll
 * view. ItemProxy add and remove events patch that dictionary and the per-tab id lists, then
 * rebuild the current tab. A second part shows rewards as clones in a hero grid and runs a chain
 * of tweens and a coroutine that presents a model, which CloseModelInterface undoes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GameBase;
using Language = GameBase.Language;

using Observers.Interfaces;
using Observers;

using Zenlavio;

using Zenlavio.Mgr;
using Zenlavio.Util;
using Zenlavio.Net;
using Zenlavio.UI;
using Zenlavio.UI.Component;

using Zenlavio.Tips.View;
using Zenlavio.Item.Controller;
using Zenlavio.Item.Model;
using Zenlavio.Item.View;
using Zenlavio.Battle.Soldier;
using Zenlavio.Hero.Model;

using Zenlavio.Game;
using Zenlavio.Recycle.Model;
using Zenlavio.GetAward.Controller;
using Zenlavio.GetAward.View;
using Zenlavio.Game.Model;
using Zenlavio.Recycle.View;
using Zenlavio.Helper;
using Zenlavio.ResSystemTips;
using Zenlavio.NewHand.Controller;

namespace Zenlavio.Item.View
{
	//道具背包界面
	public class ItemBagView: MonoBehaviour
	{
		/// <summary>
		/// Count of tab keys created in m_itemDict (1 to MAX_TAB); ManageListByItemType ignores any
		/// tab index outside that range.
		/// </summary>
		public static int MAX_TAB = 		4;		//页签最大个数
		/// <summary>
		/// Only the first SHOW_TAB toggles are activated in InitItemListWin. Toggle index 3, which
		/// would read key 4, stays hidden.
		/// </summary>
		public static int SHOW_TAB = 		3;		//显示页签数
		public static string m_strPrefabPath = "ui/itembag/item_bag_view";

		public GameObject m_goCore;
		public List<UIToggle> m_listToggle;		//0-4
		public List<UISprite> m_listTipIcon;	//0-3
		/// <summary>
		/// Maps a tab key (toggle index + 1, or an item's pageSign) to the item config ids shown on
		/// that tab. Each list holds an id at most once.
		/// </summary>
		private Dictionary< uint, List<uint> > m_itemDict = new Dictionary< uint, List<uint> >();

		/// <summary>
		/// Holds one button per item id. A second CloneItemBtn call for the same id still creates a
		/// button, but that button is not recorded here.
		/// </summary>
		private Dictionary<uint, ItemBtnView> m_dictItemBtn;		//key = ItemCfg.id
		/// <summary>
		/// Zero means no item is selected. Proc_RemoveItem resets it to zero when the selected item
		/// disappears.
		/// </summary>
		private uint m_uiSelectItemID = 0;	//当前选择道具
		/// <summary>
		/// Holds the toggle index last passed to ResetItemList, which adds 1 to get the m_itemDict
		/// key. The event handlers pass it back in to redraw the same tab.
		/// </summary>
		private uint m_eCurShowType = 1;


		/// <summary>
		/// Sets up labels, toggles, dictionaries and lists before subscribing to item events. The
		/// default tab is turned on last, so its lists and buttons already exist when it is
		/// selected.
		/// </summary>
		void Start()
		{
            UIUtil.SetText(titleLabelT1, Language.Language.GetLanguageById(10140062));
            UIUtil.SetText(titleLabelT2, Language.Language.GetLanguageById(10140062));
			this._iIndex = -1;

			// Giving every toggle the same group index from UIMgr makes them mutually exclusive,
			// so only one tab is on at a time.
			int value = UIMgr.ToggleGroupIndex;
			for(int i=0, iMax=m_listToggle.Count; i<iMax; i++)
			{
				m_listToggle[i].group = value;
			}
				
			//招募动画隐藏
			m_heroPanel.gameObject.SetActive(false);
			m_hero_Template.gameObject.SetActive(false);
			UIUtil.PlayOpenViewAni(m_goCore, UIUtil.EViewAniType.NormalView);

			// Both dictionaries must exist before InitItemListWin, which clears m_dictItemBtn and
			// fills it through CloneItemBtn.
			m_dictItemBtn = new Dictionary<uint, ItemBtnView>();
			_dictClone = new Dictionary<int, GameObject>();
			InitItemInfoWin();
			InitItemListWin();

			ResetTip();

			// These subscriptions are removed in OnDestroy. Without that, the proxies would keep
			// calling into a destroyed view.
			ItemProxy.instance.Event_AddItemHandler += this.Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler += this.Proc_RemoveItem;
			RecycleProxy.instance.updateRecycleGetItemHandler += RecycleGetItem;
			// Reads _defaultSelectedIndex here, so DefaultSelectedIndex must be set before Start
			// runs, and it must be a valid index into m_listToggle.
			m_listToggle[_defaultSelectedIndex].mValue = true;
		}
			
		private int _defaultSelectedIndex = 0;
		public int DefaultSelectedIndex
		{
			get
			{
				return this._defaultSelectedIndex;
			}
			set
			{
				this._defaultSelectedIndex = value;
			}
		}

		/// <summary>
		/// Drops the clone and button dictionaries and unsubscribes the three handlers added in
		/// Start.
		/// </summary>
		private void OnDestroy()
		{
			if (null != _dictClone)
			{
				_dictClone.Clear();
				_dictClone = null;
			}
			ClearDictItemBtn(true);

			ItemProxy.instance.Event_AddItemHandler -= this.Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler -= this.Proc_RemoveItem;
			RecycleProxy.instance.updateRecycleGetItemHandler -= RecycleGetItem;
		}
			
		//初始化物品详情界面
		private void InitItemInfoWin()
		{
			m_lbChipItemNeedCnt.text = Language.Language.GetLanguageById(10140009);
			m_lbChipCombine.text = Language.Language.GetLanguageById(10140010);
			m_lbSaleSingle.text = Language.Language.GetLanguageById(10140011);
            m_lbSale.text = Language.Language.GetLanguageById(10140033);
			m_lbGain.text = Language.Language.GetLanguageById(10140013);
			m_lbGainLong.text = Language.Language.GetLanguageById(10140013);
			m_lbUse.text = Language.Language.GetLanguageById(10140031);
			m_labelTips.text = Language.Language.GetLanguageById(10140052);
			selectLabel.text = Language.Language.GetLanguageById(10140031);
			nomalUseLabel.text = Language.Language.GetLanguageById(10140031);
            m_lbRealSell.text = Language.Language.GetLanguageById(10140012);
			// The detail panel starts hidden; ClickItemBtn shows it once an item is selected.
			m_spItemInfoWin.gameObject.SetActive(false);
		}
		//初始化物品列表界面
		private void InitItemListWin()
		{
			m_lbTitle.text = Language.Language.GetLanguageById(10140001);

			//按钮
			for(int i=0, iMax=m_listToggle.Count; i<iMax; i++)
			{
				// Toggle labels use consecutive language ids, so toggle i reads id 10140040 + i.
				m_listToggle[i].GetComponentInChildren<UILabel>().text = 
						Language.Language.GetLanguageById((uint)(10140040 + i));
				m_listToggle[i].gameObject.SetActive(false);
			}
			//显示前X个
			for(int i=0, iMax=m_listToggle.Count; i<iMax && i<SHOW_TAB; i++)
			{
				m_listToggle[i].gameObject.SetActive(true);
			}
				
			//初始化 m_itemDict
			for(uint i = 1; i <= MAX_TAB; ++i)
			{
				List<uint> tmp = new List<uint>();
				m_itemDict[i] = tmp;
			}

			//清空物品GRID
			ClearUIGridChildren(m_gdItemList);
			ClearDictItemBtn(false);
			//取出PANEL里-已存活物品btn-并转移到grid上
			ResetUIPanelPos(m_svItemList);
			// Builds a bitmask with one bit per bag type. For example, bagTypeArr {1, 3} gives
			// (1<<1)|(1<<3) = 10, and ItemProxy returns items matching that mask.
			uint define = 0;
			for (int i = 0,max = GameData.GetGameData().bagTypeArr.Length; i < max; i++)
			{
				define |= ((uint)1 << (int)GameData.GetGameData().bagTypeArr[i]);
			}
			List<ItemInfo> listInfo = ItemProxy.instance.GetItemInfoList(define);
			// SortItem fixes the order in which buttons are cloned into the grid.
			listInfo.Sort(SortItem);
			if(null != listInfo)
			{
				for(int i=0, iMax=listInfo.Count; i<iMax; i++)
				{
					CloneItemBtn(m_T_ItemBtn.gameObject, listInfo[i]);
				}
			}
			//按此顺序重置位置
			m_gdItemList.Reposition();
			m_svItemList.ResetPosition();
			//显示模板隐藏
			m_T_ItemBtn.gameObject.SetActive(false);
		}

		/// <summary>
		/// Comparison used to order the bag. The SpeicificItemID item comes first when that id is
		/// above zero. Next come items whose count reaches a nonzero pointComItemVal, then the
		/// rest. Within each group, higher quality comes first, and at equal quality the larger
		/// count comes first. Example: both items usable with quality 2 and 5 gives q2 - q1 = 3, a
		/// positive result, so info2 (quality 5) sorts first.
		/// </summary>
		public static int SortItem(ItemInfo info1, ItemInfo info2)
		{
			if (NewHandController.instance.SpeicificItemID>0)
			{
				if (info2.data.itemId == NewHandController.instance.SpeicificItemID)
				{
					return 1;
				}
				else if (info1.data.itemId == NewHandController.instance.SpeicificItemID)
				{
					return -1;
				}
			}


			// An item with pointComItemVal 0 never counts as usable, whatever its count.
			bool bCanUse1 = info1.m_uiCount >= info1.data.pointComItemVal && info1.data.pointComItemVal != 0;
			bool bCanUse2 = info2.m_uiCount >= info2.data.pointComItemVal && info2.data.pointComItemVal != 0;


			int q1 = (int)info1.data.quality;
			int q2 = (int)info2.data.quality;

			if (bCanUse1 && bCanUse2)
			{
				if (q1 == q2)
				{
					return (int)(info2.m_uiCount - info1.m_uiCount);
				}
				else
				{
					return q2 - q1;
				}
			}
			else if (bCanUse1)
				return -1;
			else if (bCanUse2)
				return 1;


			if (q1 == q2)
			{
				return (int)(info2.m_uiCount - info1.m_uiCount);
			}
			else
			{
				return q2 - q1;
			}
		}


		/// <summary>
		/// Instantiates a button from the template under the item grid, fills it from the ItemInfo,
		/// and registers it by item id. Throws if either argument is null.
		/// </summary>
		private void CloneItemBtn(GameObject goTemplet, ItemInfo ii)
		{
			if (null == goTemplet || null == ii)
			{
				throw new Exception("Clone item btn failed: null item info.");
			}
			if (!goTemplet.activeSelf) goTemplet.SetActive(true);
			GameObject go = (GameObject)GameObject.Instantiate(goTemplet);

			// Passing false keeps the template's local values; position, scale and rotation are
			// then reset so the grid controls the layout.
			go.transform.SetParent(this.m_gdItemList.transform, false);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;

			ItemBtnView itemBtnView = go.GetComponent<ItemBtnView>();
			itemBtnView.SetTempletValue(ii);

			//放入到字典里
			if(!m_dictItemBtn.ContainsKey(ii.data.itemId))
			{
				m_dictItemBtn.Add(ii.data.itemId, itemBtnView);
                // Items with pageSign 4 get a button and a dictionary entry but join no tab list,
                // so ResetItemList never shows them.
                if (ii.data.pageSign != 4)
                {
				    ManageListByItemType((uint)ii.data.pageSign , ii.data.itemId);
                }
			}
		}

		//根据类型填充列表 ========= 
		private void ManageListByItemType(uint tabIndex,
			uint uiItemCfgID, bool bRemove = false)
		{
			// Tab keys run from 1 to MAX_TAB; any other tabIndex, including 0, is ignored.
			if( tabIndex <= 0 || tabIndex > MAX_TAB ) { return; }

			List< uint > tmp = null;

			if ( m_itemDict.ContainsKey( tabIndex ) )
			{
				tmp = m_itemDict[ tabIndex ];
			}else {
				MDebug.LogError("tmp is null");	
			}

			// Adding skips an id already in the list and removing skips an absent id, so repeated
			// calls leave the list unchanged.
			if( bRemove == false)
			{
				if(!tmp.Contains( uiItemCfgID ))
				{
					tmp.Add(uiItemCfgID);
				}
			}else{
				if(tmp.Contains( uiItemCfgID ))
				{
					tmp.Remove(uiItemCfgID);
				}
			}
			m_itemDict[tabIndex] = tmp;
			return;
		}

		public UIGrid m_gdItemList;
		public UILabel m_lbTagAll;
		public UILabel m_lbTagIntensify;
		public UILabel m_lbTagStuff;
		public UILabel m_lbTagScroll;
		public UILabel m_lbTagConsumable;

        [HideInInspector]public UISprite m_spItemListWin;

		//标题
        [HideInInspector] public UILabel m_lbTitle;
		//ScrollView
        [HideInInspector] public UIScrollView m_svItemList;
		//翻页滑动块
        [HideInInspector] public UISprite m_spSlideHelper;
		//列表模板
        [HideInInspector] public ItemBtnView m_T_ItemBtn;


		public UISprite m_spItemInfoWin;
		//名称
		public UILabel m_lbItemName;
		//拥有数量
		public UILabel m_lbItemCount;
		public UILabel m_lbItemUseCount;
		//说明
		public UILabel m_lbItemDes;
		//来源
		public UILabel m_lbItemJoke;
		//碎片：需求
		public UILabel m_lbChipItemNeedCnt;
		//碎片：碎片数
		public UILabel m_lbChipCount;
		public UILabel m_lbChipCombine;
		//分解单件
		public UILabel m_lbSaleSingle;
		//售价
		public UILabel m_lbPrice;
		//分解
        public UILabel m_lbSale;
		//获取
		public UIButton m_btnGain;
		public UILabel m_lbGain;
		//使用
		public UIButton m_btnUse;
		//最大使用
		public UIButton m_btnUseMulti;
		public UILabel m_lbUse;
		//超出数量
		public UIButton m_btnGainLong;
		public UILabel m_lbGainLong;
		//分解
		public UIButton m_btnSale;
        //真正的出售
        public UIButton m_btnRealSell;
        public UILabel m_lbRealSell;

		public UIButton m_btnCombine;

		public UIButton m_multiSecect;

		public UIButton m_multiNormalSelect;

		public UILabel restric;
		public UILabel selectLabel;

		public UILabel nomalUseLabel;

		public GameObject m_hero_Template = null;	//招募动画克隆资源
		public UIGrid m_heroGrid = null;	//招募动画克隆资源

		public GameObject goFxStartRecruit;
		public GameObject goFxRecruitHero;
		public UIPanel m_heroPanel = null;	//用于克隆后的位置排版
		public UIButton m_btnClose = null;	//界面关闭按钮
		public GameObject[] m_itemBg = null;	//招募奖励框

		public BoxCollider					m_boxShowModelBg;
		//模型显示
        [HideInInspector] public   GameObject					m_goShowModel;
        [HideInInspector] public   GameObject					m_goModel;
        [HideInInspector] public   UILabel						m_labelModelName;
        [HideInInspector] public   UISprite						m_spriteStar;
        [HideInInspector] public   UIGrid						m_gridStar;
        [HideInInspector] public    UILabel						m_labelModelDes;
        [HideInInspector] public   UILabel						m_labelTips;
        [HideInInspector] public   UILabel						m_labelTransform;

        //新增UI动画节点
        [HideInInspector]
        public GameObject goDes;
        [HideInInspector]
        public GameObject goModelTrans;
        [HideInInspector]
        public GameObject goModelCloseBtn;

        public Transform titleLabelT1;
        public Transform titleLabelT2;
        public GameObject tutorialCloseBtn;


        public Transform iconRoot;

		private Zenlavio.UI.Component.GameResBigView resBigView;

		//模型显示-当前下标
		private int _iIndex = -1;
		//克隆物集合
		private Dictionary<int,GameObject> _dictClone;
		//是否已经选择默认Tab
		private bool _hasChosenDefaultTab = false;

		/// <summary>
		/// Empties the button dictionary without destroying the buttons. Passing true also nulls
		/// the dictionary, which is only done from OnDestroy.
		/// </summary>
		private void ClearDictItemBtn(bool bOnDestroy = false)
		{
			m_dictItemBtn.Clear();
			if (bOnDestroy)
			{
				m_dictItemBtn = null;
			}
		}
		//清空列表
		private void ClearUIGridChildren(UIGrid grid)
		{
			// Removes every child of the grid; InitItemListWin then clones a fresh set of buttons.
			TransformUtil.ClearChildren(grid.transform, true);
		}

		//重置所有ItemBtn的父物体
		private void ResetUIPanelPos(UIScrollView sv)
		{
			// Parks every tracked button, inactive, under the scroll view so the grid holds
			// nothing until ResetItemList moves the current tab's buttons back.
			foreach(ItemBtnView ibv in m_dictItemBtn.Values)
			{
				ibv.transform.SetParent(m_svItemList.transform, false);
				ibv.gameObject.SetActive(false);
			}
		}

		//重置列表
		private void ResetItemList(uint tabIndex)
		{
			m_eCurShowType = tabIndex;
			ResetUIPanelPos(m_svItemList);

			List<uint> tmp = null;
			uint tmpIndex = (uint)(tabIndex+1);
			if ( m_itemDict.ContainsKey( tmpIndex ) )
			{
				tmp = m_itemDict[ tmpIndex ];
			}else {
				MDebug.Log("not contains key " + tmpIndex);
			}

			//资源就绪的  转移到 grid里
			foreach(ItemBtnView ibv in m_dictItemBtn.Values)
			{
				// Buttons in the tab list go into the grid, active. The others go back under the
				// scroll view, inactive.
				if(tmp != null)
				{
					if (tmp.Contains(ibv.m_uiItemCfgId)) {
						//itembtn 改父物体到 grid里
						ibv.transform.SetParent(m_gdItemList.transform, false);
						//设激活
						ibv.gameObject.SetActive(true);

					}else{
						//ibv 转母到 container上
						ibv.transform.SetParent(m_svItemList.transform, false);
						//设非激活
						ibv.gameObject.SetActive(false);
					}
				}else{
					// With no list for the key, every button ends up in the grid but inactive, so
					// the tab shows empty.
					ibv.transform.SetParent(m_gdItemList.transform, false);
					ibv.gameObject.SetActive(false);
				}
			}

			//按此顺序重置位置
			m_gdItemList.Reposition();
			m_svItemList.ResetPosition();

			ResetTip();
		}


		//重置提示红点
		private void ResetTip()
		{
			// Hides all red dots first, then turns on dots 0, 1 and 2 from three separate
			// ItemProxy checks. Dot 2 checks combinable chips on page 3.
			for(int i=0, iMax=m_listTipIcon.Count; i<iMax; i++)
			{
				m_listTipIcon[i].gameObject.SetActive(false);
			}
			if(ItemProxy.instance.HasConsumeItem() == true)
			{
				m_listTipIcon[0].gameObject.SetActive(true);
			}
			if(ItemProxy.instance.HasHeroSoulCanCombine() == true)
			{
				m_listTipIcon[1].gameObject.SetActive(true);
			}
			if(ItemProxy.instance.HasChipCanCombineByPage(3) == true)
			{
				m_listTipIcon[2].gameObject.SetActive(true);
			}
		}


		//重置选中道具详情
		private void ResetItemInfo(ItemInfo ii)
		{
			// Draws the detail panel for ii and makes it the selection. A null ii or null ii.data
			// leaves the panel and the selection unchanged.
			if (null != ii  && null != ii.data)
			{
				ItemBtnView ibvSelected = null;
				// The old button is deselected here; the caller marks the new button selected.
				m_dictItemBtn.TryGetValue(m_uiSelectItemID, out ibvSelected);
				if(null != ibvSelected)
				{
					ibvSelected.SetSelected(false);
				}
				m_uiSelectItemID = (uint)ii.data.itemId;



				// Describes the item as an ITEM resource with its count, and feeds that to the
				// large icon view, which is created once under iconRoot and then reused.
				Zenlavio.Game.Model.GameResData grt = new Zenlavio.Game.Model.GameResData();
				grt.eGameResType = Zenlavio.Game.EGameResType.ITEM;
                grt.subId = ii.data.itemId;
                grt.count = ii.m_uiCount;
			

				if(resBigView == null)
				{
					resBigView = GameResUtil.GetBaseResBigView(iconRoot, true);
				}
				resBigView.Scale = 107f;
				resBigView.GameResData = grt;
				m_lbItemName.text = Language.Language.GetLanguageById((uint)ii.data.nameUiWordsId);
				m_lbItemName.color = GameUtil.GetColorByQuality(ii.data.quality);
				m_lbItemCount.text = Language.Language.GetLanguageById(10140008, (uint)ii.m_uiCount);
				m_lbItemDes.text = Language.Language.GetLanguageById((uint)ii.data.desUiWordsId);
				m_lbItemJoke.text = Language.Language.GetLanguageById((uint)ii.data.jokeUiWordsId);
				// The switch sets per-type labels and buttons. The flag-based lines after it then
				// decide the final visibility of the gain, long gain, decompose and combine
				// buttons and of the chip count labels.
				switch(ii.data.itemType)
				{
				case Zenlavio.Game.EItemType.HeroSoul:
					//碎片数
					m_lbChipItemNeedCnt.gameObject.SetActive(true);
					m_lbChipCount.gameObject.SetActive(true);
					// Shows owned/needed, for example 7/10, which turns red while the count is
					// below the requirement.
					m_lbChipCount.text = ii.m_uiCount.ToString() + "/" + ii.data.pointComItemVal.ToString();
					m_lbChipCount.color = ii.m_uiCount < ii.data.pointComItemVal? Color.red : Color.black;
					//合成按钮
					m_lbChipCombine.transform.parent.gameObject.SetActive(true);
					m_btnGainLong.gameObject.SetActive(false);
                    m_btnSale.gameObject.SetActive(true);
                    m_btnGain.gameObject.SetActive(true);
					restric.gameObject.SetActive(false);

					break;
				case Zenlavio.Game.EItemType.RecruitToken:
					//碎片数
					m_lbChipItemNeedCnt.gameObject.SetActive(false);
					m_lbChipCount.gameObject.SetActive(false);
					m_lbChipCount.text = ii.m_uiCount.ToString() + "/" + ii.data.pointComItemVal.ToString();
					m_lbChipCount.color = ii.m_uiCount < ii.data.pointComItemVal? Color.red : Color.black;
					//合成按钮
					m_lbChipCombine.transform.parent.gameObject.SetActive(false);
                    m_btnGainLong.gameObject.SetActive(false);
                    m_btnSale.gameObject.SetActive(true);
                    m_btnGain.gameObject.SetActive(true);
				
					restric.gameObject.SetActive(false);

					break;
				case Zenlavio.Game.EItemType.Chip:
					//碎片数
					m_lbChipItemNeedCnt.gameObject.SetActive(true);
					m_lbChipCount.gameObject.SetActive(true);
					m_lbChipCount.text = ii.m_uiCount.ToString() + "/" + ii.data.pointComItemVal.ToString();
					m_lbChipCount.color = ii.m_uiCount < ii.data.pointComItemVal? Color.red : Color.black;
					//合成按钮
					m_lbChipCombine.transform.parent.gameObject.SetActive(true);
                    m_btnGain.gameObject.SetActive(false);
                    m_btnSale.gameObject.SetActive(false);
					m_btnGainLong.gameObject.SetActive(true);
				
					restric.gameObject.SetActive(false);

					break;

				case Zenlavio.Game.EItemType.Intensify:
				case Zenlavio.Game.EItemType.Stuff:
				case Zenlavio.Game.EItemType.Stuff_equip:
				case Zenlavio.Game.EItemType.Scroll:
				case Zenlavio.Game.EItemType.Fashion:
					m_lbChipItemNeedCnt.gameObject.SetActive(false);
					m_lbChipCount.gameObject.SetActive(false);
					m_lbChipCombine.transform.parent.gameObject.SetActive(false);
					m_btnGain.gameObject.SetActive(false);
					m_btnSale.gameObject.SetActive(false);
					m_btnGainLong.gameObject.SetActive(true);
					m_lbChipCount.text = ii.m_uiCount.ToString() + "/" + ii.data.pointComItemVal.ToString();
					restric.gameObject.SetActive(false);
					break;
				case Zenlavio.Game.EItemType.Consumable:
					m_lbChipItemNeedCnt.gameObject.SetActive(false);
					m_lbChipCount.gameObject.SetActive(false);
					m_lbChipCombine.transform.parent.gameObject.SetActive(false);
					m_btnGain.gameObject.SetActive(false);
					m_btnSale.gameObject.SetActive(false);
					m_btnGainLong.gameObject.SetActive(true);
					restric.gameObject.SetActive(true);
					// Only consumables show a restriction line; every other case hides it.
					restric.text =ItemUtil.GetItemRestric(ii.data);
					break;
				default:
					m_lbChipItemNeedCnt.gameObject.SetActive(false);
					m_lbChipCount.gameObject.SetActive(false);
					m_lbChipCombine.transform.parent.gameObject.SetActive(false);
					m_btnGainLong.gameObject.SetActive(false);
					restric.gameObject.SetActive(false);
					break;
				}
                // These lines run for every item type and override the switch. Gain shows when the
                // item can be reclaimed or sold, and the long gain button shows otherwise.
                m_btnRealSell.gameObject.SetActive(ii.data.CanSell);
                m_lbPrice.text = ii.data.sellGolds.ToString();
				m_btnUse.gameObject.SetActive(false);
				m_btnUseMulti.gameObject.SetActive(false);
                m_btnGain.gameObject.SetActive(ii.data.CanReclaim || ii.data.CanSell);
                m_btnGainLong.gameObject.SetActive(!ii.data.CanReclaim && !ii.data.CanSell);
                m_btnSale.gameObject.SetActive(ii.data.CanReclaim);
                m_btnCombine.gameObject.SetActive(ii.data.CanCombine);
                m_lbChipItemNeedCnt.gameObject.SetActive(ii.data.CanCombine);
                m_lbChipCount.gameObject.SetActive(ii.data.CanCombine);
				// Items with multiResData get the choose-reward button. Usable items without it
				// get the plain use button, so an item never gets both.
				m_multiSecect.gameObject.SetActive(ii.data.multiResData!= null && ii.data.multiResData.Count>0);
				m_multiNormalSelect.gameObject.SetActive(ii.data.CanUse && (ii.data.multiResData== null || ii.data.multiResData.Count==0));
				//如果可以批量使用
				if(ii.data.CanUse)
				{
					// Shows the batch size capped at 10: a count of 25 shows 10, and a count of 4
					// shows 4. ClickUseMulti uses the same cap.
					m_lbItemUseCount.text = Language.Language.GetLanguageById(10140035, (ii.m_uiCount < 10)? ii.m_uiCount : 10);
				}
			}
		}


		//标签按钮响应
		public void ClickTag(UIToggle obj)
		{
			// Toggles fire on both on and off; only the toggle being turned on is handled.
			if(obj.value == false)
				return;
			// The first activation comes from Start and plays no sound; every later tab change
			// plays the UI sound.
			if(_hasChosenDefaultTab == false)
			{
				_hasChosenDefaultTab = true;
			}
			else
			{
				SoundMgr.PlayUI(gameObject, Zenlavio.UI.Component.EUISoundType.On);
			}
				
			this.m_spItemInfoWin.gameObject.SetActive(false);
			int index = m_listToggle.IndexOf(obj);
			ResetItemList((uint)index);

			// Selects the first id of the new tab's list, if there is one, so the detail panel
			// opens filled. An empty tab leaves the panel hidden.
			uint key = (uint)(index+1);
			//选中第一个
			if(m_itemDict.ContainsKey(key))
			{
				List<uint> tmp = m_itemDict[key];
				if (tmp.Count > 0)
				{
					ClickItemBtn(m_dictItemBtn[tmp[0]]);
				}
			}
			// Posts the new zero-based tab index under this notification name.
			Facade.Instance.SendNotification("NEW_HAND_ITEM_BAG_VIEW_CHANGE_TOGGLE", index);

		}


		//出售按钮响应
		public void ClickSell()
		{
			// Opens the sale view for the current selection.
			ItemInfo ii = ItemProxy.instance.GetItemInfo( m_uiSelectItemID );
			SaleItemView siv = UIMgr.instance.Open<SaleItemView>(SaleItemView.m_strPrefabPath);
			siv.SetItemInfo(ii);
		}

		//道具点击响应
		public void ClickItemBtn(ItemBtnView ibv)
		{
			// Details are drawn before this button is marked selected, because ResetItemInfo
			// deselects the previously selected button first.
			ItemInfo ii = ItemProxy.instance.GetItemInfo(ibv.m_uiItemCfgId);
			ResetItemInfo(ii);
			ibv.SetSelected(true);
			if(!m_spItemInfoWin.gameObject.activeSelf)
			{
				m_spItemInfoWin.gameObject.SetActive(true);
			}

			// Posts the clicked item id under this notification name after the panel is shown.
			Facade.Instance.SendNotification("NEW_HAND_ITEM_HERO_SOUL_CLICK", ibv.m_uiItemCfgId);
		}

		//关闭按钮
		public void ClickClose()
		{
			// Plays the close animation and passes RealClose by name, so the view is closed only
			// when the animation ends.
			UIUtil.PlayCloseViewAni(m_goCore, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
		}

		private void RealClose()
		{
			UIMgr.instance.Close(m_strPrefabPath);
		}

		//合成按钮
		public void ClickCombine()
		{
			// Opens the combine view with both the info and the selected id.
			ItemInfo ii = ItemProxy.instance.GetItemInfo( m_uiSelectItemID );
			var CombinechipView = UIMgr.instance.Open<CombineChipView>(CombineChipView.m_strPrefabPath);
			CombinechipView.SetItemInfo(ii,m_uiSelectItemID);
		}


		/// <summary>
		/// Callback handed to GetSelectAwardView. The zero-based choice index is sent as index + 1,
		/// which keeps 0 for plain uses through SeedUseItem's default.
		/// </summary>
		private void SendSelectIndex(int index,int num)
		{
			// The mask blocks input while the request is pending. It is hidden here only on the
			// early exit when the item is gone.
			Alert.ShowMaskView();
			var info = ItemProxy.instance.GetItemInfo( m_uiSelectItemID );
			if(info == null)
			{
				Alert.HideMaskView();
				return;
			}
			SeedUseItem(info, (uint)num,(uint)(index+1));
		}

		//点击分解
		public void ClickSale()
		{
			// Does nothing unless the Recycle function is open.
			if (GameProxy.instance.FunctionIsOpen(FunctionType.Recycle))
			{
				ItemInfo ii=ItemProxy.instance.GetItemInfo(m_uiSelectItemID);
				// Decomposing needs the owned count to reach pointComItemVal. Otherwise an error
				// message flies up.
				if(ii.m_uiCount>=ii.data.pointComItemVal)
				{
					// Builds a single entry of count 1 keyed by the item id and opens the recycle
					// reward view with it.
					List<RecycleResData> reclcleData=new List<RecycleResData>();
					RecycleResData resData=new RecycleResData();
					resData.eGameResType=EGameResType.ITEM;
					resData.count=1;
					resData.subId=ii.data.itemId;
					resData.guid=ii.data.itemId;
					reclcleData.Add(resData);
					RecycleGetRewardView recycleGetRewardView=UIMgr.instance.Open<RecycleGetRewardView>(RecycleGetRewardView.PrefabPath);
					recycleGetRewardView.Open(Game.ERecycleType.HeroAndRecruitToken,reclcleData);
				}
				else
				{
					Alert.FlyWordErr(Language.Language.GetLanguageById(10140034));
				}
			}
		}

		//点击获取
		public void ClickGain()
		{
			// Opens the source tips for the selected item id.
			ItemInfo ii=ItemProxy.instance.GetItemInfo(m_uiSelectItemID);
			ResSystemTips.ResSystemTips.ShowResTips(Zenlavio.Game.EGameResType.ITEM,ii.data.itemId,Zenlavio.Game.ResTipsType.Normal);
		}

		/// <summary>
		/// Opens the reward picker only for items with multiResData, passing the owned count and
		/// SendSelectIndex as the confirm callback.
		/// </summary>
		public void ClickMultiSelect()
		{
			ItemInfo ii = ItemProxy.instance.GetItemInfo(m_uiSelectItemID);
			if (ii != null && ii.data.multiResData != null && ii.data.multiResData.Count > 0)
			{
				GetSelectAwardView view = UIMgr.instance.Open(GetSelectAwardView.PrefabPath).GetComponent<GetSelectAwardView>();
				view.Open(SendSelectIndex, ii.data.multiResData,true, (int)ii.m_uiCount, ii.data.itemId);
			}
		}
		/// <summary>
		/// A count of 1 is used at once, a count above 1 opens the multi-use view to pick an
		/// amount, and a count of 0 does nothing.
		/// </summary>
		public void ClickNomalUse()
		{
			ItemInfo ii = ItemProxy.instance.GetItemInfo( m_uiSelectItemID );
			if(ii!=null)
			{

				if(ii.m_uiCount == 1)
				{
					Alert.ShowMaskView();
					SeedUseItem(ii, 1);
				}
				else if(ii.m_uiCount > 1)
				{
					ItemMultiUseView view = UIMgr.instance.Open(ItemMultiUseView.PrefabPath).GetComponent<ItemMultiUseView>();
					view.Init(ii);
				}
					
			}
		}

		//使用按钮
		public void ClickUse()
		{
			// The mask goes up before the item lookup and comes down again only on the null path.
			Alert.ShowMaskView();
			ItemInfo ii = ItemProxy.instance.GetItemInfo( m_uiSelectItemID );
			if(ii == null)
			{
				Alert.HideMaskView();
				return;
			}
			SeedUseItem(ii, 1);
		}
		//多份使用
		public void ClickUseMulti()
		{
			Alert.ShowMaskView();
			ItemInfo ii = ItemProxy.instance.GetItemInfo( m_uiSelectItemID );
			if(ii == null)
			{
				Alert.HideMaskView();
				return;
			}
			// Uses at most 10 at once; with 25 owned, the request asks for 10.
			SeedUseItem(ii, (uint)((ii.m_uiCount < 10)? ii.m_uiCount : 10));
		}

		/// <summary>
		/// Every use path ends here and sends a combine message of type Use with the count and the
		/// select index (0 unless a reward was picked).
		/// </summary>
		private void SeedUseItem(ItemInfo info, uint count,uint selectIndex = 0)
		{
			ItemController.instance.SendMsg_C2S_CombineItem(info.data.itemId, ItemController.ECombineType.Use, count,selectIndex);
		}

		//按钮CD开始
		private void CountDown()
		{
			// Cancels any pending Invoke of itself, then re-enables both use buttons and their
			// scale effects.
			CancelInvoke("CountDown");
			m_btnUse.GetComponent<UIButtonScale>().enabled = true;
			m_btnUse.enabled = true;

			m_btnUseMulti.GetComponent<UIButtonScale>().enabled = true;
			m_btnUseMulti.enabled = true;

		}

		//物品价格表增加/更新物品
		private void Proc_AddItem(List<Zenlavio.Protocol.ItemInfo> listItemInfo)
		{
			Zenlavio.Protocol.ItemInfo ii = null;
			ItemBtnView ibv = null;
			ItemInfo iid = null;
			for(int i=0, iMax=listItemInfo.Count; i<iMax; i++)
			{
				ii = listItemInfo[i];
				// TryGetValue sets ibv to null when the id is not tracked, which chooses between
				// the update and clone branches.
				m_dictItemBtn.TryGetValue(ii.templateid, out ibv);
				iid = ItemProxy.instance.GetItemInfo(ii.templateid);
				if(null != ibv)
				{
					//更新
					ibv.SetTempletValue(iid);
				}
				else
				{
					//初始化itembtnview
					CloneItemBtn(m_T_ItemBtn.gameObject, iid);
					//模板隐藏
					m_T_ItemBtn.gameObject.SetActive(false);
				}
				// Keeps the open detail panel in step when the selected item's count changes.
				if(m_uiSelectItemID == ii.templateid)
				{
					ResetItemInfo(iid);
				}
				ii = null; ibv = null; iid = null;
			}
			// New clones sit in the grid whatever their tab; redrawing the current tab puts each
			// button in its right place.
			ResetItemList(m_eCurShowType);
		}

		//物品价格表减少/移除物品
		private void Proc_RemoveItem(List<Zenlavio.Protocol.ItemInfo> listItemInfo)
		{
			Zenlavio.Protocol.ItemInfo ii = null;
			ItemBtnView ibv = null;
			ItemInfo iid = null;
			for(int i=0, iMax=listItemInfo.Count; i<iMax; i++)
			{
				ii = listItemInfo[i];
				m_dictItemBtn.TryGetValue(ii.templateid, out ibv);
				iid = ItemProxy.instance.GetItemInfo(ii.templateid);
				if(iid == null && null != ibv)
				{
					//销毁itembtnview
					DestroyImmediate(ibv.gameObject);
					// The button is removed from both the dictionary and its tab list, using the
					// tab index the button carries.
					m_dictItemBtn.Remove(ii.templateid);
					ManageListByItemType(ibv.m_tabIndex, ii.templateid, true);
					// If the removed item was selected, the panel is hidden and the selection
					// cleared, so later clicks find no stale id.
					if(m_uiSelectItemID == ii.templateid)
					{
						m_spItemInfoWin.gameObject.SetActive(false);
						m_uiSelectItemID = 0;
					}
				}
				else if(iid != null && null != ibv)
				{
					//更新
					ibv.SetTempletValue(iid);
					if(m_uiSelectItemID == ii.templateid)
					{
						ResetItemInfo(iid);
					}
				}
				ii = null; ibv = null; iid = null;
			}
			// Rebuilds the current tab so the remaining buttons are laid out again.
			ResetItemList(m_eCurShowType);
		}

		/// <summary>
		/// Passes recycle results to GetAwardController; the recycle type is not used.
		/// </summary>
		private void RecycleGetItem(ERecycleType recycleType, List<GameResData> resGetList)
		{
			GetAwardController.instance.SetAwardList(resGetList);
		}

		//合成界面物品展示

		public void InstantiateObject(List<sReward> list)
		{
			//清空缓存
			if (null != _dictClone)
			{
				foreach(KeyValuePair<int,GameObject> kv in _dictClone)
				{
					Destroy(kv.Value);
				}
				_dictClone.Clear();
			}
			// The template is activated so its clones start active, and is hidden again after the
			// loop.
			m_hero_Template.SetActive(true);
			TransformUtil.ClearChildren(m_heroGrid.transform, true);
			for (int j=0,jMax=list.Count;j<jMax;j++)
			{
				sReward reward = list[j];
				GameObject go = (GameObject)Instantiate (m_hero_Template);
				go.name = j.ToString();
				// A single reward turns the grid off and places the clone by hand. With the
				// template at (0, 0) and the grid at (-200, 50), the clone gets local (200, -50).
				// With several rewards the grid lays them out.
				if (jMax == 1)
				{
					m_heroGrid.enabled =false;

					Vector3 pos = m_hero_Template.transform.localPosition;
					pos.x += Mathf.Abs(m_heroGrid.transform.localPosition.x);
					pos.y -= Mathf.Abs(m_heroGrid.transform.localPosition.y);
					go.transform.localPosition = pos;
				}
				else
				{
					m_heroGrid.enabled =true;
				}
				go.transform.SetParent(m_heroGrid.transform,false);
				ItemTemplate tmp = go.GetComponent<ItemTemplate>();
				tmp.iIndex = j;
				tmp.id = reward.id;
				tmp.SetData(reward);
				// Clones are keyed by reward index, which GetDictTemplate and CloseModelInterface
				// look up later.
				_dictClone.Add(j, go);

				// Pressing a clone opens its tip and releasing it closes the tip.
				UIEventListener.Get(go).onPress = ShowTipsHandler;

			}
			if (list.Count>1)
			{
				m_heroGrid.Reposition();
			}
			m_hero_Template.SetActive(false);
			m_btnClose.gameObject.SetActive(false);	//重置(关闭按钮)
			//隐藏奖励单框
			for(int i=0,iMax=m_itemBg.Length;i<iMax;i++)
			{
				m_itemBg[i].SetActive(false);
			}

			//显示招募界面
			m_heroPanel.gameObject.SetActive(true);
			//启动粒子特效
			GameBase.MDebug.Log("Test Effect OnBegin");
			var fxGo = Instantiate(goFxStartRecruit) as GameObject;
			fxGo.transform.SetParent(m_heroPanel.transform,false);
			fxGo.SetActive(true);
			SoundMgr.PlayEff(fxGo, GameData.GetGameData().soundUIgacha);


		}

		//显示tips信息
		public void ShowTipsHandler(GameObject btnPlay,bool show)
		{
			// Opens TipsView on both press and release. On press it fills the tip by reward type;
			// on release it closes it.
			if(null == btnPlay)
			{
				return;
			}
			ItemTemplate tmp = btnPlay.GetComponent<ItemTemplate>();

			TipsView tv = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
			if(show)
			{
				sReward reward = tmp.GetReward ();
				switch (reward.eReward)
				{
				case EGameResType.ITEM:
					tv.SetTips (tmp.GetItemData(), tmp.transform);
					break;
				case EGameResType.HERO:
					// A new hero shows hero info; otherwise the tip uses item data.
					if(tmp.GetReward().bNewHero)
					{
						tv.SetTips (tmp.GetHeroInfo(), tmp.transform);
					}
					else
					{
						tv.SetTips (tmp.GetItemData (), tmp.transform);
					}
					break;
				case EGameResType.EQUIP:
					
					tv.SetTips (tmp.GetEquipData (), tmp.transform);
					break;
				}

			}
			else
			{
				tv.CloseTips ();
			}
		}

		//获取当前数据
		public ItemTemplate GetDictTemplate(int key)
		{
			// Returns the template of the clone at key, or null when there is no such clone.
			GameObject obj=null;
			_dictClone.TryGetValue(key,out obj);
			if(null!=obj)
			{
				return obj.GetComponent<ItemTemplate>();
			}

			return null;
		}

		//处理动画完成时的操作
		public void Finish()
		{
			// Called when the reward animation ends: starts each clone and shows all reward
			// frames.
			foreach(KeyValuePair<int,GameObject> kv in _dictClone)
			{
				kv.Value.GetComponent<ItemTemplate>().MyStart();
			}
			for(int i=0,iMax=m_itemBg.Length;i<iMax;i++)
			{
				m_itemBg[i].SetActive(true);
			}
		}

		//展示物品模型
		public void ShowModelInterface(uint id,int index,bool isNew,sReward reward)
		{
			// The index is kept so CloseModelInterface can notify the same clone. The background
			// collider stays off until the last step of the animation chain.
			_iIndex = index;
			m_boxShowModelBg.enabled = false;
			HeroInfo hero = new HeroInfo(id);
			HeroData data = HeroData.GetHeroData(id);
			m_labelModelName.text = data.NameWithColor;


			TransformUtil.ClearChildren(m_gridStar.transform, true);
			// Adds one star clone per base star; for example, baseStar 3 gives three stars.
			for (int i = 0, max = (int)data.baseStar; i < max; i++)
			{
				GameObject go = Instantiate(m_spriteStar.gameObject) as GameObject;
				go.SetActive(true);
				go.transform.SetParent(m_gridStar.transform, false);

			}
			m_spriteStar.gameObject.SetActive(false);

			m_gridStar.Reposition();

			m_labelModelDes.text = Language.Language.GetLanguageById(data.heroDescWordsId);
			goFxRecruitHero.SetActive(true);
			TransformUtil.ClearChildren(m_goModel.transform, true);
			SoldierInstance si = SoldierInstance.CreateSoldierInstance(hero, "show");
			UIPanel panel =  gameObject.GetComponent<UIPanel>();
		
			// Raising the model's sorting order one above this panel draws it over the panel.
			si.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(panel.sortingOrder + 1);

			si.transform.SetParent(m_goModel.transform, false);
			ParticleSystemScaler.SetParticleSystemScale(m_goModel, 0.4f);

			// Moves the model onto the NGUI layer so the UI camera renders it.
			TransformUtil.SetLayerRecursion(si.transform, LayerMask.NameToLayer("NGUI"));
			SoldierInstance soldier = m_goModel.transform.GetChild(0).GetComponent<SoldierInstance>();

			// The model starts at x 0 and tweens to x -143 after a 1 second delay. When the tween
			// finishes, OnFinishModelMove starts the rest of the chain.
			m_goModel.transform.localPosition = new Vector3(0, -149, -5);
			m_goModel.AddComponent<TweenPosition>();
			TweenPosition tween = m_goModel.GetComponent<TweenPosition>();
			tween.from = new Vector3(0, -149, -5);
			tween.to = new Vector3(-143, -149, -5);
			tween.delay = 1f;
			EventDelegate eventDelegate = new EventDelegate(this,"OnFinishModelMove");
			tween.onFinished.Add(eventDelegate);
			// Only an old ITEM reward gets a conversion line with count and colored name. A new
			// reward clears the text, and an old non-item reward keeps the previous text.
			if(isNew == false)
			{
				if (reward.eReward == EGameResType.ITEM)
				{
					var rewardInfo = ItemData.GetItemData(reward.id);
					string colorStr = GameBase.Language.Language.GetLanguageById(rewardInfo.nameUiWordsId);
					colorStr = UIUtil.FormatBBCodeString(GameUtil.GetColorByQuality(rewardInfo.quality),colorStr);
					m_labelTransform.text = Language.Language.GetLanguageById(139000501, reward.count,colorStr);
				}
				
			}
			else
			{
				m_labelTransform.text = string.Empty;
			}

			if (!m_goShowModel.activeInHierarchy)
			{
				m_goShowModel.SetActive(true);
			}
			soldier.PlayAni ("win");
			SoundMgr.PlayEff(si.gameObject, hero.data.soundShow);

            //初始化UI动画节点
            goDes.SetActive(false);
            // Hides the later parts of the chain so each can appear when its own step runs.
            goModelTrans.SetActive(false);
            goModelCloseBtn.SetActive(false);
            
		}

        //UI动画结束回调
        private void OnFinishModelMove()
        {
            // Started by name so OnDesModelMove can stop it by the same name.
            StartCoroutine("ShowModelDes");
        }

        //UI动画结束回调
        void OnDesModelMove()
        {
            // Third step: stops the coroutine, then scales the conversion panel from 0 to 1 in 0.1
            // seconds before calling OnTransformLabelModel.
            StopCoroutine("ShowModelDes");
            goModelTrans.SetActive(true);
            goModelTrans.AddComponent<TweenScale>();
            TweenScale tween = goModelTrans.GetComponent<TweenScale>();
            tween.from = new Vector3(0, 0, 0);
            tween.to = new Vector3(1, 1, 1);
            tween.duration = 0.1f;
            EventDelegate eventDelegate = new EventDelegate(this, "OnTransformLabelModel");
            tween.onFinished.Add(eventDelegate);
        }

        //动画协成
        private IEnumerator ShowModelDes()
        {
            // Second step: after 0.5 seconds, slides the description frame from x 100 to 0 in 0.1
            // seconds, then calls OnDesModelMove.
            yield return new WaitForSeconds(0.5f);
            //边框出现
            goDes.transform.localPosition = new Vector3(100, 0, 0);
            goDes.AddComponent<TweenPosition>();
            TweenPosition tween = goDes.GetComponent<TweenPosition>();
            tween.from = new Vector3(100, 0, 0);
            tween.to = new Vector3(00, 0, 0);
            tween.duration = 0.1f;
            goDes.SetActive(true);
            EventDelegate eventDelegate = new EventDelegate(this, "OnDesModelMove");
            tween.onFinished.Add(eventDelegate);
        }

       //UI最后一步动画
		void OnTransformLabelModel()
		{
            // Last step: pops in the close button and turns the background collider back on.
            goModelCloseBtn.SetActive(true);
			goModelCloseBtn.AddComponent<TweenScale>();
            TweenScale tween = goModelCloseBtn.GetComponent<TweenScale>();
            tween.from = new Vector3(0, 0, 0);
            tween.to = new Vector3(1, 1, 1);
            tween.duration = 0.1f;

			m_boxShowModelBg.enabled = true;
		}
		//关闭展示物品模型
		public void CloseModelInterface()
		{
			// Hides the model view, lets the clone at _iIndex run its tween event, removes the
			// model, and resets the index to -1.
			if(m_goShowModel.activeInHierarchy)
			{
				m_goShowModel.SetActive(false);
			}

			GameObject go = null;
			_dictClone.TryGetValue(_iIndex,out go);
			if(null != go)
			{
				ItemTemplate tmp = go.GetComponent<ItemTemplate>();
				tmp.SetTweenEvent();
			}
			TransformUtil.ClearChildren(m_goModel.transform, true);
			this._iIndex = -1;
		}

		//关闭英雄展示界面
		public void OnClickCloseHeroModelHandler()
		{
            //清除缓存动画
            Destroy(m_goModel.GetComponent<TweenPosition>());
            // Each playback adds a new tween component to these four objects; removing them here
            // keeps the next playback from finding old ones.
            Destroy(goDes.GetComponent<TweenPosition>());
            Destroy(goModelTrans.GetComponent<TweenScale>());
            Destroy(goModelCloseBtn.GetComponent<TweenScale>());
			CloseModelInterface();

		}

		//显示关闭按钮
		public void ShowBtn()
		{
			// Shows the close button that InstantiateObject hid.
			m_btnClose.gameObject.SetActive(true);
		}
		//异步关闭
		public void CloseCallHandler(GameObject go)
		{
            //除奖励物品
            foreach (KeyValuePair<int, GameObject> kv in _dictClone)
            {
                // Destroys every reward clone, empties the dictionary, then hides the object
                // passed in.
                Destroy(kv.Value);
            }
            _dictClone.Clear();
			go.SetActive(false);
		}
	}
}
