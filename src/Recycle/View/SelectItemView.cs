/*
 * A popup grid for picking resources to recycle. Open clones the hidden template card once per
 * entry, indexes the cards by guid in templateDic, and marks any ids passed in as already
 * selected. SelectHandler edits selectResList within limitCount, and with a limit of one a tap
 * replaces the earlier pick. RealClose hands the selected cards' data to selectAction, whether the
 * view is closed by the button or automatically at the limit in auto-close mode, and then closes
 * through UIMgr.
 */
using System;
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System.Collections.Generic;
using Zenlavio.Recycle.Model;
using Zenlavio.Game;
using GameBase.Language;
using Zenlavio.Hero.Model;

namespace Zenlavio.Recycle.View
{
	public class SelectItemView : MonoBehaviour
	{
		public GameObject core;
		public static string PrefabPath = "ui/recycle/select_item_view";
		
		/// <summary>
		/// Receives the selected data in selection order when the view closes; the list may be
		/// empty.
		/// </summary>
		public Action<List<RecycleResData>> selectAction;
		public Action limitAlertAction;
		private List<SelectItemTempletView> selectResList;
		/// <summary>
		/// Keyed by guid. Dictionary.Add throws on a duplicate key, so each entry in the list
		/// passed to Open needs a distinct guid.
		/// </summary>
		private Dictionary<ulong, SelectItemTempletView> templateDic;

		public UIGrid grid;
		public UIScrollView scrollView;
		public UILabel confim;

		public SelectItemTempletView template;

		public List<SelectItemTempletView> templetList;

		public GameObject tutorialCloseBtn;

		private List<RecycleResData> gameResDataList;

		private uint limitCount;

		private bool isClose = false;

		private void Awake()
		{
			selectResList = new List<SelectItemTempletView>();
			templetList = new List<SelectItemTempletView>();
			templateDic = new Dictionary<ulong, SelectItemTempletView>();
			gameResDataList = new List<RecycleResData>();
			confim.text = Language.GetLanguageById(14500206);
		}

		/// <summary>
		/// 显示选择界面
		/// </summary>
		/// <param name="resDataList">数据器</param>
		/// <param name="limit">选择的上限</param>
		/// <param name="selectClose">选择到极限后，是否直接关闭界面</param>
		/// <param name="select">选中回调</param>
		/// <param name="selectIDList">选中过的id号</param>
		/// <param name="alert">弹框提示</param>
		public void Open(List<RecycleResData> resDataList, uint limit, bool selectClose, Action<List<RecycleResData>> select, List<ulong> selectIDList, Action alert) {
			gameResDataList = resDataList;
			limitCount = limit;
			isClose = selectClose;
			selectAction = select;
			limitAlertAction = alert;

			for (int i = 0, iMax = gameResDataList.Count; i < iMax; i++) {
				SelectItemTempletView summonSvm = this.Create();
				summonSvm.SetInfo(gameResDataList[i]);
				templateDic.Add(gameResDataList[i].guid, summonSvm);
				templetList.Add(summonSvm);
			}

			grid.Reposition();
			scrollView.ResetPosition();
			template.gameObject.SetActive(false);
			// Preselected ids with no card in the grid are ignored. Preselection checks neither
			// isEnough nor the limit.
			if (selectIDList != null && selectIDList.Count != 0) {
				for (int i = 0, iMax = selectIDList.Count; i < iMax; i ++) {
					if (templateDic.ContainsKey(selectIDList[i])) {
						selectResList.Add(templateDic[selectIDList[i]]);
						templateDic[selectIDList[i]].SetSelect(true);		
					}
				}
			}
		}
		
		public void Open(List<RecycleResData> resDataList, Action<List<RecycleResData>> select) {
			// Single pick: the view closes as soon as one valid card is chosen.
			Open (resDataList, 1, true, select, null, null);
		}
		
		public void Open(List<RecycleResData> resDataList, uint limit, Action<List<RecycleResData>> select, List<ulong> idList, Action alert) {
			// Multi-pick: the view stays open until closed by hand.
			Open (resDataList, limit, false, select, idList, alert);
		}
		public void CloseHandler()
		{
			

			if (this.core != null) {
								UIUtil.PlayCloseViewAni (core, gameObject, "RealClose");
						} else {
								RealClose ();
						}
		}

		public void RealClose ()
		{
				if (selectAction != null) {
						// Builds the list in the order the cards were selected.
						List<RecycleResData> grd = new List<RecycleResData> ();
						for (int i = 0, iMax = selectResList.Count; i < iMax; i++) {
								grd.Add (selectResList [i].CurrRes);
						}
						selectAction (grd);
				}
				UIMgr.instance.Close (SelectItemView.PrefabPath);
		}

		public void SelectHandler(ulong id)
		{
			// With a limit of 1, a tap replaces the earlier pick.
			// The old card's select icon is turned off.
			if (limitCount == 1) {
				for (int i = 0, iMax = selectResList.Count; i < iMax; i++) {
					selectResList[i].SetSelect(false);
				}
				selectResList.Clear();
				// A card with isEnough false is refused. Because the earlier pick was already
				// cleared, the selection ends up empty.
				if (templateDic[id].isEnough) {
					selectResList.Add(templateDic[id]);
					templateDic[id].SetSelect(true);
				}
				else {
					Alert.FlyWordErr(Language.GetLanguageById(10710016));
				}
			}
			else {
				// Below the limit, a tap toggles the card in or out of the selection.
				if ((selectResList == null || selectResList.Count == 0) || selectResList.Count < limitCount) {
					if (!selectResList.Contains(templateDic[id])) {
						if (templateDic[id].isEnough) {
							selectResList.Add(templateDic[id]);
							templateDic[id].SetSelect(true);
							/******************新手接口*******************/
							Observers.Facade.Instance.SendNotification("NEW_HAND_RECYCLE_SELECT_VIEW_SELECTED",templateDic[id].GetComponent<SelectItemTempletView>().CurrRes.subId);
						}
						else {
							Alert.FlyWordErr(Language.GetLanguageById(10710016));
						}						
					}
					else {
						selectResList.Remove(templateDic[id]);
						templateDic[id].SetSelect(false);
					}
				}
				else if (selectResList.Count >= limitCount){
					if (selectResList.Contains(templateDic[id])) {
						selectResList.Remove(templateDic[id]);
						templateDic[id].SetSelect(false);
					}
					else {
						if (limitAlertAction != null)
							limitAlertAction();
					}
				}
			}
			
			// Example: with limit 1 from the two-argument Open, the first valid tap closes the
			// view. With limit 3 and auto-close off, the third pick leaves it open.
			if (selectResList.Count == limitCount && isClose) {
				RealClose();
			}
		}

		public void ShowEquipFateActivateCount(HeroInfo hero)
		{
			for (int i = 0, iMax = templetList.Count; i < iMax; i ++) {
				templetList[i].ShowFateCount(hero);
			}
		}

		private SelectItemTempletView Create()
		{
			// Each clone is parented under the grid with a reset transform; the template itself is
			// hidden after all clones are made.
			GameObject card = Instantiate(template.gameObject) as GameObject;
			card.SetActive(true);
			card.transform.parent = grid.transform;
			card.transform.localPosition = Vector3.zero;
			card.transform.localRotation = Quaternion.Euler(Vector3.zero);
			card.transform.localScale = Vector3.one;
			return card.GetComponent<SelectItemTempletView>();
		}
	}
}
