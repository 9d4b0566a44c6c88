/*
 * A Unity bag screen with a row of tabs: item tabs list cloned item buttons, and the equipment tab
 * lists buttons for equipment not currently worn. Start builds both sets of buttons from ItemProxy
 * and EquipNewProxy and subscribes to their add and remove events. Switching tabs never rebuilds
 * buttons: ResetItemList moves each button either under the grid (shown, laid out) or under the
 * scroll view (parked, inactive). m_dictItemBtn maps an item config id to its button, and
 * m_itemDict maps a tab number to the ids shown there. Clicking a button fills the item info
 * window or the equipment info view, and OnDestroy removes the event subscriptions.
 */
using GameBase;
using GameBase.Language;
using Zenlavio;
using Zenlavio.EquipNew;
using Zenlavio.Equip.Controller;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.Item.View;
using Zenlavio.Item.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Recycle.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.Tips.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.GetAward.Controller;
using Zenlavio.Guild.View;
using Zenlavio.Recycle;
using Observers;
using Observers.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Item;
using Zenlavio.Recycle.View;

namespace Zenlavio.Equip.View {
	public class EquipBagView : MonoBehaviour {
		/// <summary>
		/// Number of tab lists created in m_itemDict, keyed 1 to MAX_TAB; ManageListByItemType also
		/// rejects any tab number above it.
		/// </summary>
		public static int MAX_TAB = 2;
		/// <summary>
		/// Only the first SHOW_TAB toggles are made visible by InitItemListWin; any further toggles
		/// stay hidden.
		/// </summary>
		public static int SHOW_TAB = 2;
		/// <summary>
		/// Compared with toggle index + 1, so with value 2 the second toggle (index 1) is the one
		/// that shows equipment buttons instead of item buttons.
		/// </summary>
		public static int EQUIP_TAB_INDEX = 2;
		public static string m_strPrefabPath = "ui/equip/equip_bag_view";

        public GameObject m_goCore;
        #region 背包界面
        public List<UIToggle> m_listToggle;					// 各个 toggle
		public List<UISprite> m_listTipIcon;					// 对应红点

		private Dictionary<uint, ItemBtnView> m_dictItemBtn;	// 所有的物品按钮
		/// <summary>
		/// Keys are tab numbers 1..MAX_TAB and values are item config ids; the lists are created in
		/// InitItemListWin and must exist before ManageListByItemType runs.
		/// </summary>
		private Dictionary<uint, List<uint>>  m_itemDict	= new Dictionary<uint, List<uint>> ();	// 通过类型，索引物品按钮
		private uint m_uiSelectItemID		= 0;			// 选中的绑定物品 ID
		/// <summary>
		/// Holds the zero-based toggle index last passed to ResetItemList; before any tab click the
		/// value 1 maps to show type 2, the equipment tab.
		/// </summary>
		private uint m_eCurShowType			= 1;			// 当前显示类型
		/// <summary>
		/// Reward-animation clones keyed by an int; InstantiateObject, Finish, GetDictTemplate and
		/// CloseCallHandler all read this map, and OnDestroy sets it to null.
		/// </summary>
		private Dictionary<int, GameObject> _dictClone	= null;   //map: GameObject Instantiate

		public UISprite 	m_spItemListWin;				// 物品列表窗口
		public UILabel 		m_lbTitle;						// 标题
		public UIScrollView 		m_svItemList;					// scroll view
		public UISprite 	m_spSlideHelper;				// 拖动 scroll view 的助手
		public ItemBtnView 	m_T_ItemBtn;					// 物品按钮模板
		public UIGrid 		m_gdItemList;					// grid
		public UILabel 		m_lbTagChip;					// 碎片 tag
        #region 物品信息窗口
        public UISprite 	m_spItemInfoWin;				// 物品信息窗口
		public UILabel 		m_lbItemName;					// 物品名字
		public UILabel 		m_lbItemCount;					// 拥有物品数量
		public UILabel 		m_lbItemUseCount;				// 界面使用方法
		public UILabel 		m_lbItemDes;					// 物品描述
		public UILabel 		m_lbItemJoke;					// 物品笑话
		public UILabel 		m_lbChipItemNeedCnt;			// 合成碎片的数量
		public UILabel 		m_lbChipCount;					// 当前拥有碎片数量
		public UILabel 		m_lbChipCombine;				// 当前拥有碎片数量
		public UILabel 		m_lbSaleSingle;					// 一个物品可出售价格
		public UILabel 		m_lbPrice;						// 价格
		public UILabel 		m_lbSale;						// 多个
		public UIButton 	m_btnGain;						// 获得按钮
		public UILabel 		m_lbGain;						// 获得前往
		public UIButton 	m_btnUse;						// 使用按钮
		public UIButton 	m_btnUseMulti;					// 使用多个按钮
		public UILabel 		m_lbUse;						// 使用
		public UIButton 	m_btnGainLong;					// 获得（长按钮）
		public UILabel 		m_lbGainLong;					// 获得
		public UILabel 		m_lbHeroSoul;					// 合成英雄
		public UIButton 	m_btnSale;						// 出售按钮
		public UIButton 	m_btnCombine;					// 合成碎片按钮
		public UILabel restric;//使用受限
		#endregion
		public EquipBtnView template;
		private List<EquipBtnView> equipList;
		/// <summary>
		/// Guid of the equipment button currently marked selected, so OpenEquipInfoView can unmark
		/// it before selecting another.
		/// </summary>
		ulong m_uiSelectEquipNewID = 0;
		public EquipInfoWinView equipInofView;
		#endregion

		public Transform iconRoot;
		/// <summary>
		/// Created lazily on the first ResetItemInfo and reused afterwards.
		/// </summary>
		GameResBigView resBigView;
		/// <summary>
		/// 默认指向道具
		/// </summary>
		private int _defaultSelectedIndex = 0;
        
		/// <summary>
		/// Index into m_listToggle that Start switches on; it must be set before Start runs to have
		/// any effect.
		/// </summary>
		public int DefaultSelectedIndex
		{
			get{ return _defaultSelectedIndex; }
			set{ _defaultSelectedIndex = value; }
		}
		#region Unity Methods
		private void Start()
		{
            // Putting every toggle in the same group makes them mutually exclusive.
            int group = UIMgr.ToggleGroupIndex;
            for(int i = 0 ; i < m_listToggle.Count; i++)
            {
                m_listToggle[i].group = group;
            }

			((MonoBehaviour)template).gameObject.SetActive(false);
			UIUtil.PlayOpenViewAni (m_goCore, UIUtil.EViewAniType.NormalView);
			// These collections are created before the Init calls because InitItemListWin clears
			// m_dictItemBtn and ResetUIPanelPos iterates both m_dictItemBtn and equipList.
			m_dictItemBtn = new Dictionary<uint, ItemBtnView>();
			equipList = new List<EquipBtnView>();
			_dictClone = new Dictionary<int, GameObject>();

			// 初始化每一个按钮中的文本
			InitItemInfoWin();
			// 初始化背包界面
			InitItemListWin();
			// Equipment buttons are created after the item list, so they are parented to the grid
			// alongside the item buttons until a tab switch sorts them out.
			InitAllEquip();
			ResetTip();
			// 给 view 中需要处理的事件绑定监听
			ItemProxy.instance.Event_AddItemHandler += Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler += Proc_RemoveItem;
			EquipNewProxy.instance.addEquipHandle += Proc_AddEquip;
			EquipNewProxy.instance.removeEquipHandler += Proc_RemoveEquip;
			RecycleProxy.instance.updateRecycleGetItemHandler += RecycleGetItem;
            // Activating the default toggle selects the starting tab; the equipment info view is
            // hidden until an equipment button is chosen.
            m_listToggle[_defaultSelectedIndex].mValue = true;
			equipInofView.gameObject.SetActive (false);
		}

		private void OnDestroy()
		{
			if(null != _dictClone)
			{
				_dictClone.Clear();
				_dictClone = null;
			}
			// Passing true also sets m_dictItemBtn to null after clearing it.
			ClearDictItemBtn (true);

			// Unsubscribes every handler added in Start so the proxies stop calling into this
			// destroyed view.
			ItemProxy.instance.Event_AddItemHandler 	-= Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler 	-= Proc_RemoveItem;
			EquipNewProxy.instance.addEquipHandle -= Proc_AddEquip;
			EquipNewProxy.instance.removeEquipHandler -= Proc_RemoveEquip;
			RecycleProxy.instance.updateRecycleGetItemHandler -= RecycleGetItem;
		}
		#endregion

		// 初始化 物品信息窗口
		private void InitItemInfoWin()
		{
			// Fills the static button and label captions from language ids; the info window itself
			// stays hidden until an item is clicked.
			m_lbChipItemNeedCnt.text 	= Language.GetLanguageById (10140009);
			m_lbChipCombine.text 	= Language.GetLanguageById (10140010);
			m_lbSaleSingle.text 	= Language.GetLanguageById (10140011);
			m_lbSale.text 			= Language.GetLanguageById (10140033);
			m_lbGain.text 			= Language.GetLanguageById (10140013);
			m_lbGainLong.text 		= Language.GetLanguageById (10140013);
			m_lbUse.text 			= Language.GetLanguageById (10140031);
			m_lbHeroSoul.text 			= Language.GetLanguageById (10140032);

			((MonoBehaviour)m_spItemInfoWin).gameObject.SetActive(false);
		}

		// 初始化 背包列表窗口
		private void InitItemListWin()
		{
			// Each toggle's label comes from consecutive language ids starting at 10140043, so
			// toggle i uses 10140043 + i.
			m_lbTitle.text = Language.GetLanguageById(10140001);
			for (int i = 0, len=m_listToggle.Count ; i < len ; i++) 
			{
				m_listToggle [i].GetComponentInChildren<UILabel> ().text = Language.GetLanguageById((uint)(10140043 + i));
				((MonoBehaviour)m_listToggle [i]).gameObject.SetActive (false);
			}

			// Shows at most SHOW_TAB toggles, and never more than the list holds.
			for (int i = 0, len = m_listToggle.Count; i < len && i < SHOW_TAB; i++) 
			{
				((MonoBehaviour)m_listToggle [i]).gameObject.SetActive(true);
			}

			// Creates an empty id list for each tab number from 1 to MAX_TAB.
			for (int i = 1; i <= MAX_TAB; i++)
			{
				List<uint> tmp 		= new List<uint>();
				m_itemDict[(uint)i] = tmp;
			}

			// Grid 为空
			ClearUIGridChildren(m_gdItemList);

			// only clear values stored in dictionary
			ClearDictItemBtn();

			// 重置界面
			ResetUIPanelPos(m_svItemList);
			// Builds a bit mask with one bit per configured bag type; for example types 1 and 3
			// give (1<<1)|(1<<3) = 10, which is then passed to GetItemInfoList.
			int bagEquipType = 0;
			for (int j = 0; j < GameData.GetGameData ().bagEquipTypeArr.Length; j++)
			{
				bagEquipType |= (1 << (int)GameData.GetGameData ().bagEquipTypeArr[j]);
			}
			List<ItemInfo> tmpList 	= ItemProxy.instance.GetItemInfoList((uint)bagEquipType);
			////排序的规则为，可合成碎片：1、能兑换的稀有度越大的排前面，2、数量
			tmpList.Sort (SortItem);

			if (null != tmpList) {
				for (int i = 0, len = tmpList.Count; i < len; i++) 
				{
					// Each clone is parented to the grid; duplicates by item id are not added to
					// the dictionaries.
					CloneItemBtn(m_T_ItemBtn.gameObject, tmpList[i]);
				}
			}

			// Reposition lays the new children out, and the template, which CloneItemBtn
			// activated, is hidden again so it is not shown in the grid.
			m_gdItemList.Reposition();
			m_svItemList.ResetPosition();
			m_T_ItemBtn.gameObject.SetActive(false);
			// 设置滑动助手的长度
			ResetSlideHelper();
		}
			

		/// <summary>
		/// Orders compoundable items first (count at least pointComItemVal and pointComItemVal
		/// nonzero); within the same group, higher quality comes first and, on equal quality, the
		/// larger count comes first. Example: counts 3 and 5 at equal quality give (int)(5 - 3) =
		/// 2, so the item with 5 sorts ahead.
		/// </summary>
		public static int SortItem(ItemInfo info1, ItemInfo info2){
			bool isCanCompound1 = info1.m_uiCount >= info1.data.pointComItemVal && info1.data.pointComItemVal != 0;
			bool isCanCompound2 = info2.m_uiCount >= info2.data.pointComItemVal && info2.data.pointComItemVal != 0;
			int q1 = (int)info1.data.quality;
			int q2 = (int)info2.data.quality;
			// When both items are compoundable the result is returned here; if only the first one
			// is, control falls through to the return -1 below.
			if (isCanCompound1) {
				if (isCanCompound2) {
					if (q1 == q2) {
						return  (int)(info2.m_uiCount - info1.m_uiCount);
					} else {
						return q2 - q1;
					}
				}
			} 
			// Reached only when exactly one item is compoundable; that item sorts first.
			if(isCanCompound1) {
				return -1;
			} 
			if(isCanCompound2) {
				return 1;
			}
			// Neither item is compoundable, so the same quality-then-count rule applies.
			if (q1 == q2) {
				return  (int)(info2.m_uiCount - info1.m_uiCount);
			} else {
				return q2 - q1;
			}
		}

		/*
		 * 克隆一个物品按钮
		 * @param goTemplet:	物品的模板
		 * @param ii:	物品种类（绑定与非绑定）
		 */
		private void CloneItemBtn(GameObject goTemplet, ItemInfo ii)
		{
			if (null == goTemplet || ii == null) {
				throw new System.Exception("Clone item btn failed: null item info.");
			}
			// The template is activated before cloning so the clone starts active; callers hide
			// the template again afterwards.
			if (!goTemplet.activeSelf) {
				goTemplet.SetActive (true);
			}
			// 物品模板的克隆
			GameObject goClone = Instantiate(goTemplet) as GameObject;
			// Passing false keeps the local layout of the template, and the transform is then
			// reset so the grid alone decides the position.
			goClone.transform.SetParent(m_gdItemList.transform, false);
			goClone.transform.localPosition 	= Vector3.zero;
			goClone.transform.localScale 		= Vector3.one;
			goClone.transform.localRotation		= Quaternion.identity;

			ItemBtnView ibv 					= goClone.GetComponent<ItemBtnView>();
			// 设置物品按钮的
			ibv.SetTempletValue(ii);
			// Only the first button for an item id is recorded; items with pageSign 4 are listed
			// under tab number 1 (4 - 3), so ResetItemList shows them on the first toggle.
			if (!m_dictItemBtn.ContainsKey(ii.data.itemId)) {
				m_dictItemBtn.Add(ii.data.itemId, ibv);
				if (ii.data.pageSign == 4) {
					ManageListByItemType (ii.data.pageSign - 3, ii.data.itemId);
				}
			}
		}
		/// <summary>
		/// 根据物品的类型，把物品的 guid 放到缓冲 list 中
		/// </summary>
		private void ManageListByItemType(uint tabIndex, uint uiItemCfgID, bool bRemove=false){
			// Tab numbers outside 1..MAX_TAB are ignored, so callers can pass any derived value
			// without checking it first.
			if (tabIndex <= 0 || tabIndex > MAX_TAB) {		
				return;
			}
			List<uint> tmp = null;
			if (m_itemDict.ContainsKey (tabIndex)) {
				tmp = m_itemDict [tabIndex];
			} else {
				MDebug.LogError("tmp is null");
			}
			// Adding never creates a duplicate, and removing an absent id does nothing.
			if (!bRemove) {
				if (!tmp.Contains(uiItemCfgID)) {
					tmp.Add(uiItemCfgID);
				}
			} else {
				if (tmp.Contains(uiItemCfgID)) {
					tmp.Remove(uiItemCfgID);
				}
			}
			m_itemDict[tabIndex] = tmp;
		}
		/// <summary>
		/// 奖励动画
		/// </summary>
		/// <param name="list">List.</param>
		public void InstantiateObject(List<sReward> list)
		{
			// Destroys every clone from an earlier reward display and empties the map; the passed
			// list is not read here.
			if(null != _dictClone)
			{
				foreach ( KeyValuePair<int,GameObject> keyValue in _dictClone )
				{
					GameObject.Destroy(keyValue.Value);
				}
				_dictClone.Clear();
			}
		}
		/// <summary>
		/// Opens or reuses the TipsView on the TIPS layer each call; with show false it only closes
		/// the tips.
		/// </summary>
		public void ShowTipsHandler(GameObject btnPlay,bool show)
		{
			if (null == btnPlay) {
				return;
			}
			ItemTemplate temp = btnPlay.GetComponent<ItemTemplate>();
			TipsView tips	= UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
			if(show)
			{
				// Picks what to show by reward type: a new hero shows hero info, other hero
				// rewards show their item data, and equipment is shown with no hero.
				sReward tmp = temp.GetReward();
				if (tmp.eReward == EGameResType.ITEM)
				{
					tips.SetTips (temp.GetItemData (), temp.transform);
				}
				else if (tmp.eReward == EGameResType.HERO) {
					if (temp.GetReward ().bNewHero) {
						tips.SetTips (temp.GetHeroInfo (), temp.transform);
					} else {
						tips.SetTips (temp.GetItemData (), temp.transform);
					}
				}
				else if (tmp.eReward == EGameResType.EQUIP) {
					tips.SetTips (temp.GetEquipData (), temp.transform, (HeroInfo)null);
				}
			}
			else
			{

				tips.CloseTips();
			}
		}
		/// <summary>
		/// 根据 key 获取对应的模板
		/// </summary>
		/// <returns>The dict template.</returns>
		/// <param name="key">Key.</param>
		public ItemTemplate GetDictTemplate(int key)
		{
			GameObject goTarget = null;
			// Returns null when the key is absent or its object has no ItemTemplate.
			_dictClone.TryGetValue(key, out goTarget);
			if (null != goTarget) {
				return goTarget.GetComponent<ItemTemplate>();
			}
			return null;
		}
		/// <summary>
		/// 结束显示的时候会调用这个函数，然后停止动画
		/// </summary>
		public void Finish()
		{
			// Calls MyStart on each clone in the reward map.
			foreach(KeyValuePair<int, GameObject> keyValue in _dictClone) {
				keyValue.Value.GetComponent<ItemTemplate>().MyStart();
			}
		}
		/// <summary>
		/// close函数
		/// </summary>
		public void CloseCallHandler(GameObject go)
		{
			// Destroys all clones, empties the map, then hides the given object.
			foreach(KeyValuePair<int, GameObject> keyValue in _dictClone) {
				Destroy(keyValue.Value);
			}
			_dictClone.Clear();
			go.SetActive(false);
		}
		#region 更新背包中的物品
		/// <summary>
		/// 清除相应的物品按钮，
		/// 用于在更改背包中物品时调用
		/// 如果是 onDestroy 时调用
		/// 就把 m_dictItemBtn 设置为 null
		/// </summary>
		/// <param name="bOnDestroy">If set to <c>true</c> b on destroy.</param>
		private void ClearDictItemBtn(bool bOnDestroy = false)
		{
			// Only the map is cleared; the button GameObjects themselves are left in place.
			m_dictItemBtn.Clear();
			if (bOnDestroy) {
				m_dictItemBtn = null;
			}
		}


		/// <summary>
		/// 清除某个grid 下的所有 child
		/// </summary>
		/// <param name="grid">Grid.</param>
		private void ClearUIGridChildren(UIGrid grid)
		{
			// Removes every child of the grid, used before the item list is rebuilt.
			TransformUtil.ClearChildren (grid.transform, true);
		}

		/// <summary>
		/// 在背包中没有任何物品时
		/// 把 UIScrollView 中的组件移动到 panel 中
		/// 因为，当 panel 中没有任何的 group，
		/// 会报很多错：
		/// Attempting to access an invalid memory address!
		/// Attempting to free an invalid memory block
		/// </summary>
		/// <param name="sv"></param>
		private void ResetUIPanelPos(UIScrollView sv)
		{
			// Parks each item button, inactive, under the scroll view and puts all equipment
			// buttons, active, into the grid, so the grid always keeps some children even when the
			// bag has no items.
			foreach (ItemBtnView ibv in m_dictItemBtn.Values) {
				ibv.transform.SetParent(m_svItemList.transform, false);
				ibv.gameObject.SetActive(false);
			}
			for (int i = 0, len = equipList.Count; i < len; i++) {


				equipList[i].transform.SetParent(m_gdItemList.transform, false);
				equipList[i].gameObject.SetActive(true);
			}
			// 设置拖动助手的长度
			ResetSlideHelper();
		}

		/// <summary>
		/// 根据道具数量自动设定滑动窗口长度
		/// </summary>
		private void ResetSlideHelper()
		{
			// One row per five children, rounded up: 12 children give 12 / 5 = 2 with remainder 2,
			// so 3 rows and a height of 3 * cellHeight.
			int count = m_gdItemList.transform.childCount % 5;
			int cowNum = m_gdItemList.transform.childCount / 5;
			if(count != 0)
				cowNum++;
			m_spSlideHelper.height = (int)m_gdItemList.cellHeight * cowNum;
		}

		/// <summary>
		/// 当点击 选项卡时，把相应 list 的信息更新
		/// </summary>
		/// <param name="tabIndex">Tab index.</param>
		private void ResetItemList(uint tabIndex)
		{
			// Stores the zero-based toggle index; the tab-number key used in m_itemDict is that
			// index plus one.
			m_eCurShowType = tabIndex;
			ResetUIPanelPos(m_svItemList);
			List<uint> canShowItem = null;
			uint showType = tabIndex + 1;
			if (m_itemDict.ContainsKey (showType)) {
				canShowItem = m_itemDict [showType];
			} else {
				// With no list for this tab, canShowItem stays null and every item button below is
				// placed in the grid but kept inactive.
				MDebug.Log("not contains key "+showType);
			}
			// On item tabs the equipment buttons are parked and only item buttons whose ids are in
			// this tab's list are placed in the grid and shown.
			if (showType != EQUIP_TAB_INDEX) {
				for (int i = 0, len = equipList.Count; i < len; i++) {
					equipList[i].transform.SetParent(m_svItemList.transform, false);
					equipList[i].gameObject.SetActive(false);
				}
				// 根据 selectType 更新 grid 中的值
				foreach (ItemBtnView ibv in m_dictItemBtn.Values) {
					if (null != canShowItem) {
						if (canShowItem.Contains (ibv.m_uiItemCfgId)) {
							ibv.transform.SetParent (m_gdItemList.transform, false);
							ibv.gameObject.SetActive (true);
						} else {
							ibv.transform.SetParent (m_svItemList.transform, false);
							ibv.gameObject.SetActive (false);
						}
					} 
					else {
						ibv.transform.SetParent (m_gdItemList.transform, false);
						ibv.gameObject.SetActive (false);
					}
				}
			} 
			else 
			{
				// 根据 selectType 更新 grid 中的值
				foreach (ItemBtnView ibv in m_dictItemBtn.Values) {
					ibv.transform.SetParent(m_svItemList.transform, false);
					ibv.gameObject.SetActive(false);
				}
				for (int i = 0, len = equipList.Count; i < len; i++) {
					equipList[i].transform.SetParent(m_gdItemList.transform, false);
					equipList[i].gameObject.SetActive(true);
				}
			}
			// Layout, scroll position, slide helper height and the red dots are refreshed after
			// every move, in that order, so the height uses the new child count.
			m_gdItemList.Reposition();
			m_svItemList.ResetPosition();
			ResetSlideHelper();
			ResetTip();
		}


		private void ResetTip()
		{
			// Hides every red dot, then re-enables only the first one when a chip on page 4 can be
			// combined.
			foreach (UISprite s in m_listTipIcon) {
				s.gameObject.SetActive (false);
			}
			m_listTipIcon [0].gameObject.SetActive (ItemProxy.instance.HasChipCanCombineByPage (4));
		}

		/*
		 * 更新下方的描述信息
		 * @param ii:		当前选中的物品
		 */
		private void ResetItemInfo(ItemInfo ii)
		{
			// Nothing changes when the item or its config is missing, so the previous selection
			// stays shown.
			if (ii == null || ii.data == null) return;
			ItemBtnView ibv = null;
			// Unmarks the previously selected button before the new id replaces m_uiSelectItemID.
			m_dictItemBtn.TryGetValue(m_uiSelectItemID, out ibv);
			if (null != ibv) {
				ibv.SetSelected (false);
			}
			//更新界面选择的item_id
			m_uiSelectItemID		= ii.data.itemId;

			GameResData grd		= new GameResData();
			grd.eGameResType	= EGameResType.ITEM;
			grd.subId 			= ii.data.itemId;
			grd.count			= ii.m_uiCount;
			if (resBigView == null) {
				resBigView	= GameResUtil.GetBaseResBigView(iconRoot);
			}
			// The big icon is fed a GameResData built from the item id and current count.
			resBigView.Scale	= 107f;
			resBigView.GameResData	= grd;
			m_lbItemName.text 		= Language.GetLanguageById(ii.data.nameUiWordsId);
			m_lbItemName.color 		= GameUtil.GetColorByQuality(ii.data.quality);
			m_lbItemCount.text 		= Language.GetLanguageById(10140008, ii.m_uiCount);
			m_lbItemDes.text		= Language.GetLanguageById(ii.data.desUiWordsId);
			m_lbItemJoke.text 		= Language.GetLanguageById(ii.data.jokeUiWordsId);
			//对物品类型进行如下分类
			switch (ii.data.itemType) {
			case EItemType.HeroSoul:			//英雄魂魄
				m_lbChipItemNeedCnt.gameObject.SetActive(true);
				m_lbChipCount.gameObject.SetActive(true);				//英雄碎片
				m_lbChipCount.text 		= ii.m_uiCount + "/" + ii.data.pointComItemVal;
				// Black when the owned count reaches the amount needed, red otherwise; for example
				// 8/10 shows red.
				m_lbChipCount.color 	= (ii.m_uiCount >= ii.data.pointComItemVal) ? Color.black : Color.red;
				m_lbChipCombine.transform.parent.gameObject.SetActive(true);
				m_btnGainLong.gameObject.SetActive(false);
				m_btnSale.gameObject.SetActive(true);
				m_btnGain.gameObject.SetActive(true);
				restric.gameObject.SetActive(false);
				break;

			case EItemType.RecruitToken:				//招募令
				m_lbChipItemNeedCnt.gameObject.SetActive(false);
				m_lbChipCount.gameObject.SetActive(false);				//英雄碎片
				m_lbChipCount.text 		= ii.m_uiCount + "/" + ii.data.pointComItemVal;
				m_lbChipCount.color 	= (ii.m_uiCount >= ii.data.pointComItemVal) ? Color.black : Color.red;
				m_lbChipCombine.transform.parent.gameObject.SetActive(false);
				m_btnGainLong.gameObject.SetActive(false);
				m_btnSale.gameObject.SetActive(true);
				m_btnGain.gameObject.SetActive(true);
				restric.gameObject.SetActive(false);
				break;

			case EItemType.Chip:					//item 碎片
				m_lbChipItemNeedCnt.gameObject.SetActive(true);
				m_lbChipCount.gameObject.SetActive(true);
				m_lbChipCount.text 		= ii.m_uiCount + "/" + ii.data.pointComItemVal;
				m_lbChipCount.color 	= (ii.m_uiCount >= ii.data.pointComItemVal) ? Color.black : Color.red;
				m_lbChipCombine.transform.parent.gameObject.SetActive(true);
				m_btnGain.gameObject.SetActive(false);
				m_btnSale.gameObject.SetActive(false);
				m_btnGainLong.gameObject.SetActive(true);
				restric.gameObject.SetActive(false);
				break;

			case EItemType.Intensify:				//强化物品
			case EItemType.Stuff:					//普通材料
			case EItemType.Stuff_equip:				//普通装备
			case EItemType.Scroll:					//图纸
			case EItemType.Fashion:					//时装
				m_lbChipItemNeedCnt.gameObject.SetActive(false);
				m_lbChipCount.gameObject.SetActive(false);
				m_lbChipCombine.transform.parent.gameObject.SetActive(false);
				m_btnGain.gameObject.SetActive(false);
				m_btnSale.gameObject.SetActive(false);
				m_btnGainLong.gameObject.SetActive(true);
				m_lbChipCount.text 		= ii.m_uiCount + "/" + ii.data.pointComItemVal;
				restric.gameObject.SetActive(false);
				break;

			case EItemType.Consumable:				//消耗品
				m_lbChipItemNeedCnt.gameObject.SetActive(false);
				m_lbChipCount.gameObject.SetActive(false);
				m_lbChipCombine.transform.parent.gameObject.SetActive(false);
				m_btnGain.gameObject.SetActive(false);
				m_btnSale.gameObject.SetActive(false);
				m_btnGainLong.gameObject.SetActive(true);
				restric.gameObject.SetActive(true);
				// Only consumables show the restriction label, with text from
				// ItemUtil.GetItemRestric.
				restric.text = ItemUtil.GetItemRestric(ii.data);
				break;

			default:
				m_lbChipItemNeedCnt.gameObject.SetActive(false);
				m_lbChipCount.gameObject.SetActive(false);
				m_lbChipCombine.transform.parent.gameObject.SetActive(false);
				m_btnGainLong.gameObject.SetActive(false);
				restric.gameObject.SetActive(false);
				break;
			}

            //售出价值
			m_lbPrice.text = ii.data.sellGolds.ToString();


            m_btnUse.gameObject.SetActive(ii.data.CanUse);
			m_btnUseMulti.gameObject.SetActive(ii.data.CanUse);
            m_btnGain.gameObject.SetActive(ii.data.CanReclaim);
            // The long gain button is shown exactly when the short gain and sale buttons are
            // hidden.
            m_btnGainLong.gameObject.SetActive(!ii.data.CanReclaim);
            m_btnSale.gameObject.SetActive(ii.data.CanReclaim);
            m_btnCombine.gameObject.SetActive(ii.data.CanCombine);
            m_lbChipItemNeedCnt.gameObject.SetActive(ii.data.CanCombine);
            m_lbChipCount.gameObject.SetActive(ii.data.CanCombine);

            // using

            if (ii.data.CanUse){
                // The batch-use caption shows at most 10: an item with a count of 25 shows 10, and
                // one with a count of 7 shows 7, matching the amount ClickUseMulti sends.
                m_lbItemUseCount.text = Language.GetLanguageById(10140035, ii.m_uiCount >= (uint)10 ? (uint)10 : ii.m_uiCount);
            }
		}
			
		#endregion

		#region 按钮响应事件
		/// <summary>
		/// 点击选项卡，展开列表
		/// </summary>
		/// <param name="obj">Toggle.</param>
		public void ClickTag(UIToggle obj)
		{
			// Toggles also report being switched off; only the toggle turning on is handled.
			if (!obj.value){
				return;
			}
			equipInofView.gameObject.SetActive (false);
			((MonoBehaviour)m_spItemInfoWin).gameObject.SetActive(false);
			int idx = m_listToggle.IndexOf (obj);
			// After the lists are rearranged, the first entry of the new tab is selected: the
			// first id in the tab's list for item tabs, or the first equipment button, with null
			// hiding the equipment view when there is none.
			ResetItemList((uint)idx);

			uint showtype = (uint)(idx + 1);
			if (showtype != EQUIP_TAB_INDEX) {
				if (m_itemDict.ContainsKey (showtype)) {
					List<uint> tmpList = m_itemDict [showtype];
					if (tmpList.Count > 0) {
						ClickItemBtn (m_dictItemBtn [tmpList [0]]);
					}
				}
			} else {
				if (null != equipList && equipList.Count > 0) {
					OpenEquipInfoView (equipList [0]);
				} else {
					OpenEquipInfoView (null);
				}
			}

			((INotifier)Facade.Instance).SendNotification ("NEW_HAND_ITEM_BAG_VIEW_CHANGE_TOGGLE",idx);
		}

		/// <summary>
		/// 点击某一物品按钮
		/// 更改选中时的图象
		/// </summary>
		/// <param name="ibv">按钮物品</param>
		public void ClickItemBtn(ItemBtnView ibv)
		{
			// Reads the current item data from the proxy, so the info window reflects the latest
			// count rather than the button's copy.
			ItemInfo ii = ItemProxy.instance.GetItemInfo(ibv.m_uiItemCfgId);
			ResetItemInfo (ii);
			ibv.SetSelected (true);

            if (!m_spItemInfoWin.gameObject.activeSelf){
				m_spItemInfoWin.gameObject.SetActive(true);
			}
			((INotifier)Facade.Instance).SendNotification ("NEW_HAND_ITEM_HERO_SOUL_CLICK",ibv.m_uiItemCfgId);
		}

		/// <summary>
		/// 关闭窗口
		/// </summary>
		public void ClickClose()
		{
            // Plays the close animation; RealClose is given by name as the method to run after it.
            UIUtil.PlayCloseViewAni(this.m_goCore, this.gameObject, "RealClose");
		}
        void RealClose()
        {
            // Closes the view through UIMgr using this view's prefab path.
            UIMgr.instance.Close(EquipBagView.m_strPrefabPath);
        }
		/// <summary>
		/// 点击了合成按钮
		/// </summary>
		public void ClickCombine()
		{
			// Opens the combine dialog for the currently selected item id.
			ItemInfo ii					= ItemProxy.instance.GetItemInfo(m_uiSelectItemID);
			CombineChipView ccv			= UIMgr.instance.Open<CombineChipView>(CombineChipView.m_strPrefabPath);
			ccv.SetItemInfo(ii, m_uiSelectItemID);
		}

		//回收
        public void ClickSale()
        {
			// Does nothing unless the recycle function is open; recycling sends one unit and is
			// refused with an error message when the count is below pointComItemVal.
			if (GameProxy.instance.FunctionIsOpen (FunctionType.Recycle)) {
				ItemInfo ii = ItemProxy.instance.GetItemInfo (m_uiSelectItemID);

				if (ii.m_uiCount >= ii.data.pointComItemVal) {
					List<RecycleResData> tmpListData	= new List<RecycleResData>();
					RecycleResData tmp					= new RecycleResData();
					tmp.eGameResType					= EGameResType.ITEM;
					tmp.count							= 1;
					tmp.subId							= ii.data.itemId;
					// The item id is used as both subId and guid for this recycle entry.
					tmp.guid							= ii.data.itemId;
					tmpListData.Add(tmp);
					RecycleGetRewardView recycleGetRewardView = UIMgr.instance.Open<RecycleGetRewardView>(RecycleGetRewardView.PrefabPath);
					recycleGetRewardView.Open (ERecycleType.HeroAndRecruitToken, tmpListData);
				} else {
					Alert.FlyWordErr(Language.GetLanguageById(10140034));
				}
			}
        }
		//获得（装备碎块和招募令）
		public void ClickGain()
		{
			ItemInfo ii				= ItemProxy.instance.GetItemInfo(m_uiSelectItemID);
			// Shows where the selected item can be obtained.
			ResSystemTips.ResSystemTips.ShowResTips(EGameResType.ITEM, ii.data.itemId);
		}

		/// <summary>
		/// 点击会用按钮
		/// </summary>
		public void ClickUse()
		{
			// The mask is shown before the lookup and hidden again at once if the selected item no
			// longer exists.
			Alert.ShowMaskView ();

			ItemInfo ii				= ItemProxy.instance.GetItemInfo(m_uiSelectItemID);
			if (ii == null) {
				Alert.HideMaskView ();
				return;
			}
			SeedUseItem (ii, 1);
		}

		//点击批量使用按钮
		public void ClickUseMulti(){
			Alert.ShowMaskView ();

			ItemInfo ii				= ItemProxy.instance.GetItemInfo(m_uiSelectItemID);
			if (ii == null) {
				Alert.HideMaskView ();
				return;
			}

			// Uses up to 10 items at once: a count of 4 sends 4, and a count of 15 sends 10.
			SeedUseItem (ii, ii.m_uiCount >= 10 ? (uint)10 : ii.m_uiCount);
		}

		void SeedUseItem(ItemInfo info,uint count){
			// Sends the use as a combine request of type Use with the given count.
			ItemController.instance.SendMsg_C2S_CombineItem (info.data.itemId, ItemController.ECombineType.Use, count, 0);
		}

		private void CountDown()
		{
			// Cancels any pending repeat of itself, then re-enables both use buttons and their
			// scale effects.
			CancelInvoke("CountDown");

			m_btnUse.GetComponent<UIButtonScale>().enabled = true;
			m_btnUse.enabled = true;
			m_btnUseMulti.GetComponent<UIButtonScale>().enabled = true;
			m_btnUseMulti.enabled = true;
		}
		#endregion

		#region 监听器处理系统消息监听
		/// <summary>
		/// 增加物品
		/// </summary>
		/// <param name="listItemInfo">List item info.</param>
		private void Proc_AddItem(List<Protocol.ItemInfo> listItemInfo)
		{
			Protocol.ItemInfo ii	= null;
			ItemBtnView ibv 		= null;
			ItemInfo iiBaseInfo 	= null;
			for (int i = 0, len = listItemInfo.Count; i < len; i++)
			{
				ii = listItemInfo[i];
				// For each changed item, an existing button is refreshed and a missing one is
				// cloned; the info window is redrawn if that item is selected.
				m_dictItemBtn.TryGetValue(ii.templateid, out ibv);
				iiBaseInfo = ItemProxy.instance.GetItemInfo(ii.templateid);

				if (null != ibv) {
					ibv.SetTempletValue(iiBaseInfo);
				} else {
					//克隆一个
					CloneItemBtn(m_T_ItemBtn.gameObject, iiBaseInfo);
					// CloneItemBtn reactivates the template, so it is hidden again here.
					m_T_ItemBtn.gameObject.SetActive(false);
				}
				
				
				if (m_uiSelectItemID == ii.templateid) {
					ResetItemInfo(iiBaseInfo);
				}

				ii = null;
				ibv = null;
				iiBaseInfo = null;
			}
			// Re-applies the current tab so new buttons are placed in or out of the grid.
			ResetItemList(m_eCurShowType);
		}

		/// <summary>
		/// 删除物品
		/// </summary>
		/// <param name="listItemInfo">List item info.</param>
		private void Proc_RemoveItem(List<Protocol.ItemInfo> listItemInfo)
		{
			Protocol.ItemInfo ii	= null;
			ItemBtnView ibv 		= null;
			ItemInfo iiBaseInfo 	= null;
			for (int i = 0, len = listItemInfo.Count; i < len; i++)
			{
				ii = listItemInfo[i];
				m_dictItemBtn.TryGetValue(ii.templateid, out ibv);
				iiBaseInfo = ItemProxy.instance.GetItemInfo(ii.templateid);

				// An item still known to the proxy only has its button refreshed; one the proxy no
				// longer returns loses its button, dictionary entry and tab list entry.
				if (null == iiBaseInfo && null != ibv) {
					// 删除物品
					GameObject.DestroyImmediate(ibv.gameObject);

                    
					m_dictItemBtn.Remove(ii.templateid);
					// Subtracts 3 from the button's m_tabIndex, the same offset CloneItemBtn
					// applies to pageSign when it adds the id.
					ManageListByItemType(ibv.m_tabIndex - 3, ii.templateid, true);
                    // When the removed item was selected, the info window is hidden and the
                    // selection is reset to 0.
                    if (m_uiSelectItemID == ii.templateid){
                        m_spItemInfoWin.gameObject.SetActive(false);
						m_uiSelectItemID = 0;
					}
				} else if (null != iiBaseInfo && null != ibv) {
					ibv.SetTempletValue(iiBaseInfo);
					if (m_uiSelectItemID == ii.templateid) {
						ResetItemInfo(iiBaseInfo);
					}
				}

				ii = null;
				ibv = null;
				iiBaseInfo = null;
			}
			ResetItemList(m_eCurShowType);
		}
		//新增装备
		void Proc_AddEquip(EquipNewInfo equip){
			// The new button is appended after the existing ones without re-sorting.
			equipList.Add (Create(equip));
			ResetItemList(m_eCurShowType);
		}
		//移除装备
		void Proc_RemoveEquip(ulong equipId, EquipNewInfo equip){
			EquipBtnView ebv = null;
			// Finds the button by equipment guid; when none matches, nothing changes.
			for(int i = 0, len = equipList.Count ; i < len ; i++)
			{
				EquipBtnView tmp = equipList[i];
				if (tmp.equip.Guid == equipId) {
					ebv = tmp;
					break;
				}
			}
			if (ebv != null) {
				equipList.Remove (ebv);
				// Destroys the button at once, refreshes the current tab and hides the equipment
				// info view.
				GameObject.DestroyImmediate(ebv.gameObject);

				ResetItemList(m_eCurShowType);
				equipInofView.gameObject.SetActive(false);
			}
		}
		void RecycleGetItem(ERecycleType recycleType, List<GameResData> resGetList){
			// Hands the recycle rewards to GetAwardController for display.
			GetAwardController.instance.SetAwardList (resGetList);
		}
		#endregion

		#region 设置装备
		EquipBtnView Create(EquipNewInfo equip){
			GameObject clone		 			= Instantiate(template.gameObject) as GameObject;
			clone.SetActive(true);
			// Parented directly to the grid, then local position, rotation and scale are reset so
			// the grid controls placement.
			clone.transform.parent				= m_gdItemList.transform;
			clone.transform.localPosition		= Vector3.zero;
			clone.transform.localRotation		= Quaternion.Euler(Vector3.zero);
			clone.transform.localScale			= Vector3.one;
			EquipBtnView ebv = clone.GetComponent<EquipBtnView>();
			ebv.SetInfo (equip);
			return ebv;
		}
		void InitAllEquip(){

			// Sorts the list returned by EquipList in place with EquipNewUtil.CompareEquipInfo,
			// then creates buttons only for non-null entries whose IsFitOut is false.
			List<EquipNewInfo> list = EquipNewProxy.instance.EquipList;
			list.Sort (EquipNewUtil.CompareEquipInfo);
			for(int i = 0, len = list.Count ; i < len ; i++)
			{
				if (null != list [i] && !list [i].IsFitOut) {
					//添加 item 到 list 中
					equipList.Add (Create (list [i]));
				}
			}
		}
		/// <summary>
		/// 设置装备
		/// </summary>
		/// <param name="ebv">Ebv.</param>
		public void OpenEquipInfoView(EquipBtnView ebv){
			// The view is only activated for a real button; a null argument leads to it being
			// hidden below.
			if (!equipInofView.gameObject.activeSelf && ebv != null) {
				equipInofView.gameObject.SetActive (true);
			}
			//防止第一次点击
			for(int i = 0, len = equipList.Count ; i < len ; i++)
			{
				// Unmarks the previously selected equipment by guid; on the first call the stored
				// guid is 0.
				if (equipList [i].equip.Guid == m_uiSelectEquipNewID) {
					equipList [i].SetSelected (false);
					break;
				}
			}
			if (ebv != null ) {
				ebv.SetSelected (true);
				// Shows the chosen equipment and remembers its guid for the next call.
				equipInofView.SetEquip (ebv.equip);
				m_uiSelectEquipNewID = ebv.equip.Guid;
			} else {
				//没有任何装备，关闭装备信息
				equipInofView.gameObject.SetActive (false);
			}
		}
		#endregion

	}
}
