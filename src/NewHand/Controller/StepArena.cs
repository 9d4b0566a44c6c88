/*
 * Guides the arena part of the tutorial, choosing its path by whether a battle has been counted
 * since the step started. Before that battle it points the player from the main UI's btnCopy to
 * the arena entry and then to the third enemy's challenge button. After it, a story plays, item
 * 126000010 is set as the specific item, and the guide moves to the shop. The step finishes when
 * the buy-count dialog closes, or when the shop has no good with that item and sale false.
 */
using UnityEngine;
using System.Collections;
using Observers.Interfaces;
using Zenlavio.Map.View;
using GameBase;
using Zenlavio.MainUI;
using Zenlavio.Arena.View;
using Zenlavio.Util;
using Observers;
using Zenlavio.UI;
using Zenlavio.Game;
using Zenlavio.Shop.View;
using Zenlavio.Story.Controller;

namespace Zenlavio.NewHand.Controller
{
	public class StepArena : StepBaseParallel {
		public StepArena()
		{
		}
		
		/// <summary>
		/// Runs on every main UI open; once _isFighted is true it does nothing, so the opening
		/// story plays only before the counted battle.
		/// </summary>
		protected override void OpenedMainUIView (Zenlavio.MainUI.MainUIView mainUIView)
		{
			if (!_isFighted) {
				// 先预打开下一个步骤
				PreOpenChildMainUIView();

				StoryController.instance.PlayStory(700000010, ()=> {
					NewHandController.instance.OpenNewHandView();
					NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
				});
			}
		}
		
		protected override void Start ()
		{
			// base.Start runs first, so the battle counter and main-UI observer exist before the
			// view observers are added.
			base.Start ();
			RegisterStep();
		}
		
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			UnRegisterStep();
		}
		
		private void RegisterStep()
		{
			RegisterObserverSelectBattleTypeView();
			RegisterObserverArenaView();
			RegisterObserverShopView();
			RegisterObserverBuyGoodChooseNumView();
		}
		
		private void UnRegisterStep()
		{
			if (Facade.Instance != null) {
				RemoveObserverSelectBattleTypeView();
				RemoveObserverArenaView();
				RemoveObserverShopView();
				RemoveObserverBuyGoodChooseNumView();
			}
		}
		
		protected override bool OpenSelectBattleTypeView (INotification note)
		{
			if (note.Type == "open" && !_isFighted) {
				NewHandController.instance.OpenNewHandView();
				StartCoroutine(OpenSelectBattleTypeViewCoroutin());
			}			
			
			return true;
		}
		private IEnumerator OpenSelectBattleTypeViewCoroutin()
		{
			// The view and its button are fetched only after the frame ends, not inside the
			// notification handler.
			yield return new WaitForEndOfFrame();
			
			SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>("ui/map/select_battle_type_view");
			NewHandController.instance.ExceptGameObject(selectBattleTypeView.GetButtonByFunc(FunctionType.Arena).gameObject, new Vector2(0, -150));
		}


		protected override bool OpenArenaView (INotification note)
		{
			if (note.Type == "open") {
				StartCoroutine(OpenArenaViewCoroutine());
			}
			
			return true;
		}
		
		private IEnumerator OpenArenaViewCoroutine()
		{
			yield return new WaitForEndOfFrame();
			
			ArenaView arena = UIMgr.instance.Get<ArenaView>("ui/arena/arena_view");
			
			MDebug.Log(string.Format("isFighted?{0}", _isFighted));
			if (!_isFighted) {
				NewHandController.instance.OpenNewHandView();
				
				// enemy[2] is the third entry of the arena's enemy array; FindChildAccurately
				// looks up its child named Btn_Challenge.
				Transform t = TransformUtil.FindChildAccurately(arena.enemy[2].transform, "Btn_Challenge");
				NewHandController.instance.ExceptGameObject(t.gameObject);
			} else {
				StoryController.instance.PlayStory(700000011, ()=> {
					// This is the same sub-id that the shop coroutine searches for among the
					// goods.
					NewHandController.instance.SpeicificItemID = 126000010;
					NewHandController.instance.OpenNewHandView();
					
					Transform t = TransformUtil.FindChildAccurately(arena.core.transform, "Btn_Shop");					
					NewHandController.instance.ExceptGameObject(t.gameObject);
				});
			}
		}
		
		protected override bool OpenShopView (INotification note)
		{
			// These two calls run for every notification type, close included, before the type
			// check.
			NewHandController.instance.OpenNewHandView();
			NewHandController.instance.ShowMask(false);
			
			if (note.Type == "open") {
				StartCoroutine(OpenShopViewCoroutine());
			}			
			
			return true;
		}
		
		private IEnumerator OpenShopViewCoroutine()
		{
			yield return new WaitForEndOfFrame();
			
			StoryController.instance.PlayStory(700000012, ()=> {
				UIMgr.instance.Close(ArenaWinView.m_strPrefabPath);
				NewHandController.instance.ShowMask(true);
				
				ShopView shopView = UIMgr.instance.Get<ShopView>(ShopView.PrefabPath);
				// Grid child 0 is only a default; it is used only when the search below finds a
				// match, and the else branch ignores it.
				GameObject exceptGameObject = shopView.goods.gridTrans.GetChild(0).gameObject;
				bool isExistExceptGoodItem = false;
				foreach (var item in shopView.goods.CloneGoodsViewDic) {
					// Only the first resData entry of each good is checked. For example, a good
					// whose resDatas[0].subId is 126000010 and whose sale is false is chosen, and
					// the loop stops at the first such match.
					if (item.Value._goodInfo.resDatas[0].subId == 126000010 && item.Value._goodInfo.sale == false) {
						exceptGameObject = item.Value.gameObject;
						isExistExceptGoodItem = true;
						break;
					}
				}
				
				if (isExistExceptGoodItem) {
					// ExceptGameObject returns an object that CloneGoodsInfo then fills from the
					// real shop item through the ref parameter.
					GameObject cloneObj = NewHandController.instance.ExceptGameObject(exceptGameObject, new Vector2(160, 0));
					NewHandController.CloneGoodsInfo(ref cloneObj, exceptGameObject);
				} else {
					// With no matching good there is nothing to buy, so the step ends after story
					// 700000013 instead of waiting for the buy dialog.
					NewHandController.instance.ClearExceptGameObject();
					NewHandController.instance.ShowMask(false);
					
					StoryController.instance.PlayStory(700000013, ()=> {
						NewHandController.instance.FinishStep(this);
					});
				}
			});
		}

		protected override bool OpenBuyGoodChooseNumView (INotification note)
		{
			NewHandController.instance.OpenNewHandView();
			
			if (note.Type == "open") {
				BuyGoodChooseNumView buyGoodChooseNumView = UIMgr.instance.Get<BuyGoodChooseNumView>(BuyGoodChooseNumView.PrefabPath);
				NewHandController.instance.ExceptGameObject(buyGoodChooseNumView.btnConfim.transform.parent.gameObject);
			} else if(note.Type == "close") {
				NewHandController.instance.ClearExceptGameObject();
				NewHandController.instance.ShowMask(false);
							
				StoryController.instance.PlayStory(700000013, ()=> {
					NewHandController.instance.FinishStep(this);
				});
			}
			
			return true;
		}
	}
}
