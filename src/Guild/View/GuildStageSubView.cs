/*
 * Shows one guild territory stage: a title, reward button and reminder, remaining-attempt counter,
 * and a draggable 3D model of the selected map's boss. DoShow stores the territory and picks the
 * map, builds the UI, then starts the ShowModel coroutine. ShowModel waits 0.3 s before building
 * the model, and DoHide stops any coroutine still pending. While UINode is active, the
 * controller's refreshMapInfoHandler rebuilds the UI and model through RefreshStageUI. Clicking an
 * uncompleted boss opens the map info view, but only when GuildProxy allows entering the stage.
 */
using UnityEngine;
using System.Collections;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Map.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Helper;
using Zenlavio.Hero.View;
using Zenlavio.Battle.Soldier;
using Zenlavio.Game;
using Zenlavio.Mgr;
using GameBase.Language;

namespace Zenlavio.Guild.View
{
	public class GuildStageSubView : MonoBehaviour
	{
		public GameObject UINode;

		public Transform EnemyModelNode;
		public UIButton openRewardViewBtn;
		public UILabel lbRewardBtn;
		public GameObject goRewardReminder;

		public GameObject goEnemyNameNode;
		public UILabel lbEnemyName;
		public UILabel lbEnemyCountry;
		public UILabel lbTitle;
		public UILabel lbRemainTimesWord;
		public UILabel lbRemainTimes;
		public UISprite spClearReward;
		public GameObject goIndicator;
		public Transform passLabelT;


		private MyTerritoryInfo _info;
		private MapData _currentMapData;
		private SoldierInstance _soldierInstance;

		public void Awake ()
		{
			UIUtil.SetText(passLabelT, Language.GetLanguageById(14449103));
			lbRewardBtn.text = Language.GetLanguageById(14449102);
			lbRemainTimesWord.text = Language.GetLanguageById(14449200);
			// GetRemainTimes fills both counters through ref, so they start at 0 only as initial
			// values for the call.
			uint remain = 0;
			uint total = 0;
			GuildProxy.instance.GetRemainTimes (ref remain, ref total);
			lbRemainTimes.text = Language.GetLanguageById(14449202, remain, total);
			goRewardReminder.SetActive(false);
			// This subscription must stay paired with the removal in OnDestroy, because the
			// delegate keeps a reference to this view.
			GuildController.instance.refreshMapInfoHandler += RefreshStageUI;
		}

		public void OnDestroy ()
		{
			GuildController.instance.refreshMapInfoHandler -= RefreshStageUI;
			_info = null;
		}

		public void DoShow (MyTerritoryInfo info)
		{
			_info = info;
			goIndicator.SetActive(false);
			// Uses the territory's first map when there is no target map, or when the current
			// target belongs to another chapter. Otherwise it uses the target map, so an ongoing
			// target resumes at its current map.
			if (GuildProxy.instance.CurrentTargetMapID == 0 || GuildProxy.instance.CurrentTargetID != _info.TerritoryData.chapterID) {
				_currentMapData = MapData.GetMapData(_info.TerritoryData.GetMapID(0));
            } else {
				_currentMapData = MapData.GetMapData(GuildProxy.instance.CurrentTargetMapID);
            }
			ShowUI();
			RefreshRewardReminder();
			// The name node stays hidden until ShowModel runs, which turns it back on.
			goEnemyNameNode.SetActive(false);
			StartCoroutine(ShowModel());
		}

		public void DoHide()
		{
			HideUI();
			// Stopping coroutines first keeps a ShowModel that is still waiting from building a
			// model after the view is hidden.
			StopAllCoroutines();
			HideModel();
		}

		private void ShowUI()
		{
			RefreshRewardBtnState();
			// A territory that is not the current target shows only its name. The target
			// territory's title is formatted with its name, the target map's index and the total
			// map count.
			if (GuildProxy.instance.CurrentTargetID != _info.TerritoryData.chapterID)
			{
				lbTitle.text = Language.GetLanguageById(_info.TerritoryData.nameUIWordsID);
			}
			else
			{
				lbTitle.text = Language.GetLanguageById(14449201, Language.GetLanguageById(_info.TerritoryData.nameUIWordsID), _info.TerritoryData.GetMapIndex(
					GuildProxy.instance.CurrentTargetMapID), _info.TerritoryData.GetMapCount());
			}
			UINode.SetActive(true);
		}

		private IEnumerator ShowModel ()
		{
			goEnemyNameNode.SetActive(true);

			if (spClearReward != null) {
                spClearReward.gameObject.SetActive(false);
            }
			
			// The model is built only after this 0.3 s delay, so the name node and clear stamp
			// change state before the boss appears.
			yield return new WaitForSeconds(0.3f);
			
			uint _bossID =_currentMapData.bossID;
			MonsterData _enemyData = MonsterData.GetMonsterData(_bossID);
			// Clears the previous model before a new one is created, because every DoShow or
			// refresh builds one afresh.
			EnemyModelNode.ClearChildren(true);
			_soldierInstance = SoldierInstance.CreateSoldierInstance(_enemyData, "idle");
			UIPanel selfPanel = gameObject.GetComponent<UIPanel>();
			// Sorting order one above the panel's own makes the model draw over this panel's
			// widgets.
			_soldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(selfPanel.sortingOrder+1);
			_soldierInstance.SoldierHeadView.ShowNameLabel(false);
			_soldierInstance.transform.SetParent(EnemyModelNode, false);
			// The node scale is 60 × 2 = 120 on each axis, and particle systems under the node are
			// scaled by 0.3.
			EnemyModelNode.localScale = new Vector3(60, 60, 60) * 2f;
			ParticleSystemScaler.SetParticleSystemScale(EnemyModelNode.gameObject, 0.3f);

			HeroPlayAniAndRotate hpaar = _soldierInstance.gameObject.AddComponent<HeroPlayAniAndRotate>();
			hpaar.isDrag = true;
            hpaar.isUI = true;
			_soldierInstance.ShowCapsuleCollider(true);
			// Moving the model onto the NGUI layer lets the UI camera render it and lets the
			// capsule collider receive UI drag and clicks.
			_soldierInstance.transform.SetLayerRecursion(LayerMask.NameToLayer("NGUI"));
			var siEx = EnemyModelNode.GetChild(0).GetComponent<SoldierInstance>();
			siEx.PlayAni("idle_attack");
			SoundMgr.PlayEff(_soldierInstance.gameObject, _enemyData.soundEx);
			// A completed target is greyed, shows the clear stamp and gets no click handler, so
			// only uncompleted stages open the map info view.
			if (_info.IsTargetCompleted) {
				siEx.Gray = true;

				if (spClearReward != null)
				{
					spClearReward.gameObject.SetActive(true);
				}
			} 
			else {

				if (spClearReward != null)
				{
					spClearReward.gameObject.SetActive(false);
				}

				siEx.Gray = false;
				HeroPlayAniAndRotate rotate = _soldierInstance.gameObject.GetComponent<HeroPlayAniAndRotate>();
				if (rotate != null) {
					rotate.clickModelActionHandler += ClickModel;
				}
			}

			// The indicator appears only while the guild has no current target, that is, while
			// CurrentTargetID is 0.
			if (GuildProxy.instance.CurrentTargetID == 0) {
				goIndicator.SetActive(true);
			} else {
				goIndicator.SetActive(false);
			}

			goEnemyNameNode.SetActive(true);
			lbEnemyName.text = _enemyData.monsterNameWithColor;
			lbEnemyCountry.text = GameUtil.GetHeroCampName(_enemyData.eCountry);
		}

		private void HideModel ()
		{
			EnemyModelNode.ClearChildren(true);
		}

		private void HideUI()
		{
			UINode.SetActive(false);
		}

		private void RefreshRewardReminder()
		{
			// The reminder is lit only when the target is completed and its completion reward has
			// not been received yet.
			goRewardReminder.SetActive(_info.IsTargetCompleted && !_info.IsReceivedCompleteReward);
		}

		private void RefreshStageUI()
		{
			// Refresh events are ignored before DoShow sets _info and while the view is hidden, so
			// a hidden view does not rebuild its model.
			if (_info == null || !UINode.activeSelf) {
				return;
			}
			ShowUI();
			RefreshRewardReminder();
			StartCoroutine(ShowModel());
		}

		private void RefreshRewardBtnState()
		{
			if (_info != null) {
				// The reward button is shown only when the current target equals this territory's
				// TerritoryID.
				openRewardViewBtn.gameObject.SetActive(GuildProxy.instance.CurrentTargetID == _info.TerritoryID);
				RefreshRewardReminder();
			}
		}

		public void ClickModel ()
		{
			// CanEnterStage with true decides whether the stage may be entered. Only when it does
			// is the map info view opened, with the map chosen in DoShow.
			if (GuildProxy.instance.CanEnterStage(_info, true)) {
				GuildMapInfoView view = UIMgr.instance.Open<GuildMapInfoView>("ui/guild/guild_map_info_view");
				view.SetData(_currentMapData);
			}
		}
	}
}
