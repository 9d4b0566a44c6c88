/*
 * Builds a scrollable strip of hero avatar slots from a list of heroes and tracks which hero is
 * selected. InitHeroes sorts the list and makes one copy of avatarModel per hero under
 * avatarParent. It keeps _heroAvatarViewList index-aligned with _heroInfoList, and for more than
 * 10 heroes it builds the remaining slots later through Invoke. The add and remove handlers
 * subscribed in Start keep both lists aligned when HeroProxy reports changes, while Refresh
 * rebuilds every slot. Selection runs through NGUI toggles: single-select puts all slots in one
 * toggle group from UIMgr, and multi-select uses group 0. ClickHeroAvatarHandler records the
 * selected guid and forwards the choice to selectedHeroAvatarHandler.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Game;
using Zenlavio.Battle.Soldier;
using System;

namespace Zenlavio.Hero.View
{
    public class HeroBarView : MonoBehaviour 
    {
		/// <summary>
		/// Optional listener; ClickHeroAvatarHandler calls it with the slot's hero and its toggle
		/// value.
		/// </summary>
		public SelectedHeroAvatarHandler selectedHeroAvatarHandler;

		public GameObject avatarParent;
		public GameObject avatarModel;

		public static string PrefabPath = "ui/hero/hero_bar";

		private int _toggleGroupIndex;//0表示不分组（多选）
        private ulong _selectedGuid;//当前选中的heroinfo guid
		
		public List<HeroAvatarView> HeroAvatarViewList
        {
            get { return _heroAvatarViewList; }
        }
		
		public UIGrid grid;

        public UIScrollView scrollView;

        public UIPanel avatarPanel;

        public delegate void SelectedHeroAvatarHandler(HeroInfo heroInfo, bool selected);
		
		void Start()
		{
			RegisterHeroChange();
		}

		void OnDestroy()
		{
			UnRegisterHeroChange();
		}

		/// <summary>
		/// 注册英雄改变
		/// </summary>
		private void RegisterHeroChange()
		{
			HeroProxy.instance.addHeroHandler += AddHeroHandler;
			HeroProxy.instance.removeHeroHandler += RemoveHeroHandler;
		}

		/// <summary>
		/// 取消注册英雄改变
		/// </summary>
		private void UnRegisterHeroChange()
		{
			HeroProxy.instance.addHeroHandler -= AddHeroHandler;
			HeroProxy.instance.removeHeroHandler -= RemoveHeroHandler;
		}

        private List<HeroInfo> _heroInfoList;
        private List<HeroAvatarView> _heroAvatarViewList;
        /// <summary>
        /// Index of the hero to select whose slot was not built yet when InitHeroes ran; -1 means
        /// nothing is pending.
        /// </summary>
        private int _pendingSelectIndex = -1;
		
		/// <summary>
		/// 添加英雄
		/// </summary>
		/// <param name="heroInfo"></param>
		private void AddHeroHandler(HeroInfo heroInfo)
		{
            // The data list is updated and re-sorted, and a slot is inserted at the same index so
            // the two lists stay aligned. This also assumes InitHeroes already ran.
            _heroInfoList.Add(heroInfo);
            _heroInfoList.Sort(HeroUtil.CompareHeroInfo);
            // Sorting first means IndexOf returns the position the new hero takes in the sorted
            // order.
            int index = _heroInfoList.IndexOf(heroInfo);
            GameObject avatarGo = Instantiate(avatarModel) as GameObject;
            avatarGo.SetActive(true);
            avatarGo.transform.SetParent(avatarParent.transform, false);
            // Setting the sibling index places the new slot where its hero sits in the list, so
            // after Reposition the grid order matches the data order. For example, with three
            // heroes where the new one sorts second, it becomes child 1 and list entry 1.
            avatarGo.transform.SetSiblingIndex(index);
            HeroAvatarView view = avatarGo.GetComponent<HeroAvatarView>();
            avatarGo.GetComponent<UIToggle>().group = _toggleGroupIndex;
            view.HeroInfo = heroInfo;
            _heroAvatarViewList.Insert(index, view);
            grid.Reposition();
		}
		/// <summary>
		/// 移除英雄
		/// </summary>
		/// <param name="guid">移除英雄的guid</param>
		private void RemoveHeroHandler(ulong guid)
		{
            // Returns quietly if InitHeroes has not run yet.
            if (_heroInfoList == null) return;
			
            for (int i = 0; i < _heroInfoList.Count; i++)
            {
                HeroInfo temp = _heroInfoList[i];
                if (temp.guid == guid)
                {
                    _heroInfoList.RemoveAt(i);
                    // DestroyImmediate removes the child at once, so the Reposition two steps
                    // later no longer lays out the removed slot; Unity's Destroy would only remove
                    // it at the end of the frame.
                    DestroyImmediate(_heroAvatarViewList[i].gameObject);
                    _heroAvatarViewList.RemoveAt(i);
                    grid.GetComponent<UIGrid>().Reposition();
                    scrollView.ResetPosition();
					/* 如果是选择单英雄选择项，则默认点击第一个英雄 */
					if(_toggleGroupIndex!=0 && (_selectedGuid==guid) && _heroAvatarViewList.Count > 0)
					{
						SelectIndex(0);
						// The toggle's stored value is set directly and the click handler is
						// called by hand, so _selectedGuid and the listener follow the new first
						// hero.
						_heroAvatarViewList[0].GetComponent<UIToggle>().mValue=true;
						ClickHeroAvatarHandler(_heroAvatarViewList[0]);
					}
					// Only the first slot with a matching guid is removed.
					break;
                }
            }
		}
		
		
		/// <summary>
		/// 初始化英雄数据列表UI
		/// </summary>
        public void InitHeroes(List<HeroInfo> heroInfoList, bool isMultiSelect, HeroInfo selectHero)
        {
            // The caller's list is kept by reference and sorted in place, so its order changes and
            // later add and remove events edit that same list.
            _heroInfoList = heroInfoList;
			if (isMultiSelect == false)
			{
				// A shared non-zero NGUI toggle group makes the slots exclusive, so one hero is
				// selected at a time.
				_toggleGroupIndex = UIMgr.ToggleGroupIndex;
			}
			else
			{
                _toggleGroupIndex = 0;
			}
			// Stays 0 when selectHero is null or not in the list, so the first slot is selected by
			// default.
			int selectIndex = 0;
            _heroInfoList.Sort(HeroUtil.CompareHeroInfo);
			
            _heroAvatarViewList = new List<HeroAvatarView>();
            int currHeroCount = _heroInfoList.Count;
            // Only the first 10 slots are built now and the rest 0.6 s later, to spread the cost.
            // A selected hero past index 10 is selected when its slot is built later.
            if (currHeroCount > 10)//先渲染10个英雄，其余延迟执行
            {
                for (int i = 0; i < 10; i++)
                {
                    GameObject avatarGo = Instantiate(avatarModel) as GameObject;
                    avatarGo.SetActive(true);
                    avatarGo.transform.SetParent(avatarParent.transform, false);
                    HeroAvatarView view = avatarGo.GetComponent<HeroAvatarView>();
                    avatarGo.GetComponent<UIToggle>().group = _toggleGroupIndex;
                    view.HeroInfo = _heroInfoList[i];
                    _heroAvatarViewList.Add(view);
                    if ((selectHero != null) && (selectHero.data.id == _heroInfoList[i].data.id))
                    {
                        selectIndex = i;
                    }
                }
                // Only scans the remaining heroes for the selected one without building their
                // slots. With 14 heroes and the selection at position 12, slots 0 to 9 exist,
                // selectIndex becomes 12, and the selection is left pending.
                for (int i = 10; i < currHeroCount; i++)
                {
                    if ((selectHero != null) && (selectHero.data.id == _heroInfoList[i].data.id))
                    {
                        selectIndex = i;
                    }
                }
                Invoke("InitOtherHerosModels",0.6f);
            }
            else
            {
				for (int i = 0; i < currHeroCount; i++)
				{
					GameObject avatarGo = Instantiate(avatarModel) as GameObject;
					avatarGo.SetActive(true);
					avatarGo.transform.SetParent(avatarParent.transform, false);
					HeroAvatarView view = avatarGo.GetComponent<HeroAvatarView>();
					avatarGo.GetComponent<UIToggle>().group = _toggleGroupIndex;
					view.HeroInfo = _heroInfoList[i];
					_heroAvatarViewList.Add(view);
					if ((selectHero != null) && (selectHero.data.id == _heroInfoList[i].data.id))
					{
						selectIndex = i;
					}
				}
            }
			grid.Reposition();
			scrollView.ResetPosition();
            _pendingSelectIndex = -1;
            // A selection whose slot is not built yet is kept in _pendingSelectIndex and applied
            // by InitOtherHerosModels.
            if (selectIndex < _heroAvatarViewList.Count)
            {
                SelectIndex(selectIndex);
            }
            else
            {
                _pendingSelectIndex = selectIndex;
            }
        }

        /// <summary>
        /// Builds slots 10 onward for the list as it is when the Invoke fires. Each slot is placed
        /// by hand at cellWidth times its index because grid.Reposition is not called here; for
        /// example, slot 12 with a cellWidth of 100 sits at x = 1200.
        /// </summary>
        private void InitOtherHerosModels()
        {
            for (int i = 10, k = _heroInfoList.Count; i < k; i++)
            {
                GameObject avatarGo = Instantiate(avatarModel) as GameObject;
                avatarGo.SetActive(true);
                avatarGo.transform.SetParent(avatarParent.transform, false);
                HeroAvatarView view = avatarGo.GetComponent<HeroAvatarView>();
                avatarGo.GetComponent<UIToggle>().group = _toggleGroupIndex;
                avatarGo.transform.localPosition = new Vector3(grid.cellWidth * i,0,0);
                if (i == _pendingSelectIndex)
                {
                    // The pending selection is applied through startsActive, as SelectIndex does
                    // for slots built earlier.
                    avatarGo.GetComponent<UIToggle>().startsActive = true;
                }
                view.HeroInfo = _heroInfoList[i];
                _heroAvatarViewList.Add(view);
            }
        }
		
        /// <summary>
        /// 通过索引选择当前英雄
        /// </summary>
        /// <param name="index">索引</param>
        public void SelectIndex(int index)
        {
            if (_heroAvatarViewList == null || _heroAvatarViewList.Count == 0) return;
            // Only startsActive is set, not the toggle's value. The index must be within the built
            // slots; only a null or empty slot list is checked.
            _heroAvatarViewList[index].GetComponent<UIToggle>().startsActive = true;
        }
		
		/// <summary>
		/// Only a true toggle value updates _selectedGuid, so a deselect keeps the last selected
		/// guid while the listener still receives false.
		/// </summary>
		public void ClickHeroAvatarHandler(HeroAvatarView heroAvatarView)
		{
			if (heroAvatarView == null) return;
			
			HeroInfo heroInfo = heroAvatarView.HeroInfo;
			if (heroInfo == null) return;
			
			bool value = heroAvatarView.GetComponent<UIToggle>().value;
            if (value)
            {
                _selectedGuid = heroAvatarView.HeroInfo.guid;
            }
			if (selectedHeroAvatarHandler != null)
			{
				selectedHeroAvatarHandler(heroInfo, value);
			}
		}

        public void SetResize(UIPanel target)
        {
            // Lays out the slots again and scrolls back to the start.
            grid.Reposition();
            scrollView.ResetPosition();
        }

        /// <summary>
        /// 根据英雄列表刷新滚动条
        /// </summary>
        /// <param name="selectHero"></param>
        public void Refresh(HeroInfo selectHero)
        {
            // Clears all slots and rebuilds them in one pass, unlike InitHeroes.
            TransformUtil.ClearChildren(avatarParent.transform, true);
            // Re-sorts in case the shared list changed since the last build.
            _heroInfoList.Sort(HeroUtil.CompareHeroInfo);
            _heroAvatarViewList = new List<HeroAvatarView>();
            for (int i = 0, j = _heroInfoList.Count; i < j; i++)
            {
                GameObject avatarGo = Instantiate(avatarModel) as GameObject;
                avatarGo.SetActive(true);
                avatarGo.transform.SetParent(avatarParent.transform, false);
                HeroAvatarView view = avatarGo.GetComponent<HeroAvatarView>();
                avatarGo.GetComponent<UIToggle>().group = _toggleGroupIndex;
                view.HeroInfo = _heroInfoList[i];
                _heroAvatarViewList.Add(view);
                if (selectHero != null && selectHero.data.id == _heroInfoList[i].data.id)
                {
                    // The matching hero is reported through ClickHeroAvatarHandler with its
                    // toggle's current value; the toggle itself is not marked here.
                    ClickHeroAvatarHandler(_heroAvatarViewList[i]);
                }
            }

            grid.Reposition();

            scrollView.ResetPosition();
        }
    }
}
