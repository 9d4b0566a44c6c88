/*
 * Shows a guild's chapters as rows in an NGUI scroll grid, in either stage mode (mode 0) or
 * territory mode (mode 1), and keeps one chapter selected in a matching sub view. InitFixedObjects
 * builds a hidden row per chapter from the controller's sorted list. Start, SetTerritoryMode and
 * the controller's refreshTerritoryListHandler then rebuild and activate those rows and pick a
 * selection. The selection is held in _currentTerritoryInfo and copied to the controller's
 * ChosenTerritoryID before the stage or territory sub view is shown. Other controller events
 * registered in RegisterDelegates update the reminder badge, lock states and single patrol rows,
 * and UnregisterDelegates removes the same handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenlavio.Guild.View
{
    /// <summary>
    /// Screen controller for the guild chapter list; the prefab at PrefabPath is opened and closed
    /// through UIMgr.
    /// </summary>
    public class GuildTerritoryListView : BaseView
	{
		public const string PrefabPath = "ui/guild/guild_territory_list_view";
		
	    public UITexture txBg;
	    public UIScrollView svTerritories;
	    public UIGrid gdTerritories;
	    public GameObject goTerritoryTemplate;
		public UILabel lbSwitchModeBtn;
		public GameObject goTerritoryReminder;
	    public GuildStageSubView stageSubView;
	    public GuildTerritorySubView territorySubView;
		
		/// <summary>
		/// One row component per chapter, in the controller's sorted order, so an index here is
		/// also the row's position in the grid.
		/// </summary>
		private List<GuildChapterTemplate> _territoryObjects;
		/// <summary>
		/// Currently selected chapter; null until a rebuild or click picks one, and reset to null
		/// by every rebuild.
		/// </summary>
		private MyTerritoryInfo _currentTerritoryInfo;
		private byte _territoryMode = 0;
	    private UICenterOnChild _centerOnChild;
		/// <summary>
		/// Re-entry guard so a failed selection retries only once instead of recursing without end.
		/// </summary>
		private bool _retryingSelection = false;

        protected override void InitFixedObjects()
        {
            txBg.mainTexture = ResMgr.instance.Load<Texture>("texture/juntuan_bg");
	        PreloadTerritoryObjects();
			RefreshTerritoryReminder();
			RefreshVisitReminder();
		}

		protected override void Start()
		{
			base.Start();
			if (IsOnStageMode)
			{
				RefreshTerritoryList();
			}
			else if (IsOnTerritoryMode)
			{
				GuildController.instance.TryGetTerritoryChapterInfos();
			}
			// Run one frame later so the parent sprite's width is final before it is copied into
			// the clip region.
			StartCoroutine("DelayFitScrollViewWidth");
		}
        
	    private IEnumerator DelayFitScrollViewWidth()
	    {
	        yield return new WaitForEndOfFrame();
		    UIPanel panelScrollView = svTerritories.GetComponent<UIPanel>();
		    // Only the clip width changes; the existing x, y and height of baseClipRegion are
		    // kept.
		    panelScrollView.baseClipRegion = new Vector4(panelScrollView.baseClipRegion.x,panelScrollView.baseClipRegion.y, svTerritories.transform.parent.GetComponent<UISprite>().width, panelScrollView.baseClipRegion.w);
	    }

		protected override void RegisterDelegates()
		{
			GuildController.instance.leftGuildHandler += LeftGuildProcess;
			GuildController.instance.refreshTerritoryListHandler += RefreshTerritoryList;
			GuildController.instance.refreshMapInfoHandler += RefreshTerritoryReminder;
			GuildController.instance.receivedClearRewardHandler += RefreshTerritoryReminder;
			GuildController.instance.refreshTerritoryReminderHandler += RefreshTerritoryReminder;
			GuildController.instance.refreshGuildLvExpHandler += RefreshStageLockCondition;
			GuildController.instance.sendPatrolHeroSuccessHandler += SendPatrolHeroSuccess;
			GuildController.instance.getPatrolRewardsSuccessHandler += PatrolEndSuccess;
		}

		protected override void UnregisterDelegates()
		{
			GuildController.instance.leftGuildHandler -= LeftGuildProcess;
			GuildController.instance.refreshTerritoryListHandler -= RefreshTerritoryList;
			GuildController.instance.refreshMapInfoHandler -= RefreshTerritoryReminder;
			GuildController.instance.receivedClearRewardHandler -= RefreshTerritoryReminder;
			GuildController.instance.refreshTerritoryReminderHandler -= RefreshTerritoryReminder;
			GuildController.instance.refreshGuildLvExpHandler -= RefreshStageLockCondition;
			GuildController.instance.sendPatrolHeroSuccessHandler -= SendPatrolHeroSuccess;
			GuildController.instance.getPatrolRewardsSuccessHandler -= PatrolEndSuccess;
		}
        
        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

		/// <summary>
		/// Destroys all existing rows and instantiates a fresh, inactive row for each chapter, so
		/// every rebuild starts from new objects and no selection.
		/// </summary>
		private void PreloadTerritoryObjects()
		{
			_currentTerritoryInfo = null;
			_territoryObjects = new List<GuildChapterTemplate>();
			TransformUtil.ClearChildren(gdTerritories.transform, true);
			gdTerritories.Reposition();
			svTerritories.ResetPosition();
			List<MyTerritoryInfo> territList;
			// Players in their own territory get the controller's own sorted list; others get the
			// member list.
			if (GuildController.IsInOwnTerritory)
			{
				territList = GuildController.instance.SortedTerritoryList;
			}
			else
			{
				territList = GuildController.instance.SortedMemberTerritoryList;
			}
			for (int i = 0, iMax = territList.Count; i < iMax; i++)
			{
				GameObject go = Instantiate(goTerritoryTemplate) as GameObject;
				go.transform.SetParent(gdTerritories.transform, false);
				GuildChapterTemplate template = go.GetComponent<GuildChapterTemplate>();
				template.SetData(territList[i]);
				go.SetActive(false);
				_territoryObjects.Add(template);
			}
			gdTerritories.Reposition();
			svTerritories.ResetPosition();
			territList = null;
		}

		/// <summary>
		/// Only stores the mode and updates the label; the list is loaded later by Start according
		/// to this mode.
		/// </summary>
		public void SetTerritoryModeWhenOpenUI(byte mode)
		{
			_territoryMode = mode;
			UpdateModeLabel();
		}
		
		/// <summary>
		/// Changing the mode at runtime reloads at once: stage mode rebuilds locally, while
		/// territory mode asks the controller for chapter data first.
		/// </summary>
		public void SetTerritoryMode(byte mode)
		{
			_territoryMode = mode;
			UpdateModeLabel();
			if (IsOnStageMode)
			{
				RefreshTerritoryList();
			}
			else if (IsOnTerritoryMode)
			{
				GuildController.instance.TryGetTerritoryChapterInfos();
			}
		}

		/// <summary>
		/// Rebuild order matters: rows are recreated, refreshed for the current mode, activated,
		/// laid out, and only then is the selection applied.
		/// </summary>
		private void RefreshTerritoryList()
		{
			PreloadTerritoryObjects();
			GuildChapterTemplate template;
			UICenterOnChild scrollTarget = null;
			GuildChapterTemplate stageClearedTemplate = null;
			for (int i = 0, iMax = _territoryObjects.Count; i < iMax; i++)
			{
				template = _territoryObjects[i];
				template.transform.SetParent(gdTerritories.transform, false);
				if (IsOnStageMode)
				{
					template.ShowIndicator(true);
					// The flag is true for the sixth row onward (index 5 and up). Each row that
					// reports cleared replaces the previous one, so the last such row wins.
					if (template.RefreshAsStageObject(i > 4))
					{
						stageClearedTemplate = template;
					}
				}
				else if (IsOnTerritoryMode)
				{
					if (GuildController.IsInOwnTerritory)
					{
						// Because the loop keeps assigning, a later row whose
						// RefreshAsTerritoryObject returns true still replaces the match on
						// CurrentTerritoryID. The matched row itself skips
						// RefreshAsTerritoryObject.
						if (GuildController.instance.CurrentTerritoryID != 0 && template.TerritoryInfo.TerritoryData.chapterID == GuildController.instance.CurrentTerritoryID)
						{
							//看找没找到上次玩到的章节
							_currentTerritoryInfo = template.TerritoryInfo;
						}
						else if (template.RefreshAsTerritoryObject(i > 4))
						{
							_currentTerritoryInfo = template.TerritoryInfo;
						}
					}
					else
					{
						//默认显示第一个
						if(i == 0)
						{
							_currentTerritoryInfo = template.TerritoryInfo;
						}
					}
				}
				template.gameObject.SetActive(true);
			}
			//优先选中最近一关通关的
			if (stageClearedTemplate != null)
			{
				_currentTerritoryInfo = stageClearedTemplate.TerritoryInfo;
				stageClearedTemplate.ShowIndicator(true);
			}
			gdTerritories.Reposition();
			svTerritories.ResetPosition();
			RefreshCurrentTerritoryInfo();
			if (scrollTarget != null) 
			{
				scrollTarget.onFinished += OnChildCentered;
				scrollTarget.enabled = true;
			}

        }

		private void OnChildCentered()
		{
			_centerOnChild.onFinished -= OnChildCentered;
			_centerOnChild.enabled = false;				
		}

		/// <summary>
		/// If nothing was selected, it calls EnterMyTerritory once and rebuilds. The rebuild calls
		/// back here; if the selection is still null, the guard makes it return. The finally block
		/// clears the guard even if the rebuild throws.
		/// </summary>
		private void RefreshCurrentTerritoryInfo()
		{
			if (_currentTerritoryInfo == null)
			{
				if (!_retryingSelection)
				{
					_retryingSelection = true;
					try
					{
						GuildController.instance.EnterMyTerritory();
						RefreshTerritoryList();
					}
					finally
					{
						_retryingSelection = false;
					}
				}
				return;
			}
			GuildController.instance.ChosenTerritoryID = _currentTerritoryInfo.TerritoryID;
			if (IsOnStageMode)
			{
				// Both sub views are hidden before one is shown, so switching modes never leaves
				// the other panel visible.
				stageSubView.DoHide();
				territorySubView.DoHide();
				stageSubView.DoShow(_currentTerritoryInfo);
			}
			else if (IsOnTerritoryMode)
			{
				for (int i = 0, iMax = _territoryObjects.Count; i < iMax; i++)
				{
					// Rows are matched by TerritoryID rather than by reference, because rebuilds
					// create new row objects.
					if (_territoryObjects[i].TerritoryInfo.TerritoryID == _currentTerritoryInfo.TerritoryID)
					{
						_territoryObjects[i].ShowChosenMark(true);
					}
					else
					{
						_territoryObjects[i].ShowChosenMark(false);
					}
				}
				stageSubView.DoHide();
				territorySubView.DoHide();
				// Patrol details are initialised before the territory sub view receives the info.
				_currentTerritoryInfo.InitPatrolDetails();
				territorySubView.DoShow(_currentTerritoryInfo);
			}

		}

		private void UpdateModeLabel()
		{
			if (IsOnStageMode)
			{
				lbSwitchModeBtn.text = Language.GetLanguageById(14449100);
			}
			else if (IsOnTerritoryMode)
			{
				lbSwitchModeBtn.text = Language.GetLanguageById(14449101);
			}
		}

		/// <summary>
		/// Any mode byte other than 0 or 1 matches neither property, so every mode-dependent branch
		/// in the view is skipped.
		/// </summary>
		private bool IsOnStageMode
		{
			get { return _territoryMode == 0; }
		}

		private bool IsOnTerritoryMode
		{
			get { return _territoryMode == 1; }
		}

		public void ClickSwitchMode()
		{
			if (IsOnStageMode)
			{
				// Entering territory mode first calls EnterMyTerritory, then loads the chapter
				// data through SetTerritoryMode.
				GuildController.instance.EnterMyTerritory();
				SetTerritoryMode(1);
			}
			else if (IsOnTerritoryMode)
			{
				SetTerritoryMode(0);
			}
		}

		public void ClickReward()
		{
			// Requires a current selection. A completed target opens that chapter's reward view;
			// otherwise the generic preview opens.
			if (_currentTerritoryInfo.IsTargetCompleted)
			{
				GuildController.instance.OpenGuildStageClearRewardView(_currentTerritoryInfo.TerritoryID);
			}
			else
			{
				GuildController.instance.OpenGuildCopyClearRewardPreview();
			}
		}

		public void ClickStage(MyTerritoryInfo info)
		{
			// The check is by reference, so clicking the already selected row does nothing. Rows
			// below the required guild level show an error with that level and keep the old
			// selection.
			if (_currentTerritoryInfo == info)
			{
				return;
			}
			if (!info.GuildLvExceed)
			{
				Alert.FlyWordErr(Language.GetLanguageById(14420025, info.TerritoryData.requireGuildLv));
				return;
			}
			_currentTerritoryInfo = info;
			RefreshCurrentTerritoryInfo();
		}

		private void LeftGuildProcess()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		/// <summary>
		/// Wired to three controller events. The badge follows ShowTerritoryReminder in stage mode
		/// and ShowMapReminder in territory mode.
		/// </summary>
		private void RefreshTerritoryReminder()
		{
			if (IsOnStageMode)
			{
				goTerritoryReminder.SetActive(GuildProxy.instance.ShowTerritoryReminder);
			}
			else if (IsOnTerritoryMode)
			{
				goTerritoryReminder.SetActive(GuildProxy.instance.ShowMapReminder);
			}
		}

		private void RefreshVisitReminder()
		{
		}

		private void RefreshStageLockCondition()
		{
			// Row lock states are refreshed on guild level changes only while in territory mode.
			if (IsOnTerritoryMode)
			{
				for (int i = 0, iMax = _territoryObjects.Count; i < iMax; i++)
				{
					_territoryObjects[i].RefreshLockCondition();
				}
			}
        }

		private void SendPatrolHeroSuccess(GuildTerritoryChapter chapter)
		{
			// Only the first row with the same chapter id is refreshed, and this happens in either
			// mode. The sub view is redrawn only if that chapter is the current selection in
			// territory mode.
			for (int i = 0, count = _territoryObjects.Count; i < count; i++)
			{
				GuildChapterTemplate template = _territoryObjects[i];
				if (template.ChapterID == chapter.chapter_id)
				{
					template.RefreshAsTerritoryObject(i > 4);
					if (IsOnTerritoryMode && _currentTerritoryInfo.TerritoryID == chapter.chapter_id)
					{
						territorySubView.DoShow(_currentTerritoryInfo);
					}
					break;
				}
			}
		}
		
		private void PatrolEndSuccess(uint territoryID)
		{
			// Same single-row refresh as SendPatrolHeroSuccess, keyed by the territory id passed
			// with the patrol-reward event.
			for (int i = 0, count = _territoryObjects.Count; i < count; i++)
			{
				GuildChapterTemplate template = _territoryObjects[i];
				if (template.ChapterID == territoryID)
				{
					template.RefreshAsTerritoryObject(i > 4);
					if (IsOnTerritoryMode && _currentTerritoryInfo.TerritoryID == territoryID)
					{
						territorySubView.DoShow(_currentTerritoryInfo);
					}
					break;
				}
			}
		}
    }
}
