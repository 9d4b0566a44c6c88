/*
 * Shows a reward preview popup: a title, a prompt line and a grid of reward items. SetInfo fills
 * it for one of a chapter's three star chests, SetTaskScoreReward for a task-score milestone and
 * SetOnlinePrize for the online prize list. Each of them clones one reward view per entry into
 * rewardResGrid and then repositions the grid. ClickReceive picks its request from whichever state
 * was set: a non-zero task score ID wins, otherwise a stored chapter triggers a chest claim. The
 * close animation reaches RealClose by name.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.Controller;
using Zenlavio.Map.Model;
using Zenlavio.Protocol;
using Zenlavio.Task.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Map.View
{
  public class ChapterChestPreviewView : MonoBehaviour
  {
    public const string PrefabPath = "ui/map/chapter_chest_preview_view";
    public GameObject core;
    public UILabel titleLabel;
    public UILabel promptLabel;
    public UIGrid rewardResGrid;
    private ChapterInfo _chapterInfo;
    private EMapSubType _mapSubType;
    private uint _chestIndex;
    private uint _taskScoreId;

    /// <summary>
    /// Chest index 0, 1 and 2 select the copper, silver and gold chest fields of the Normal, Hard
    /// or Epic chapter data. The title uses the same text ID per index across all three sub types.
    /// </summary>
    public void SetInfo(ChapterInfo chapterInfo, uint chestIndex, EMapSubType mapSubType)
    {
      this._chapterInfo = chapterInfo;
      this._chestIndex = chestIndex;
      this._mapSubType = mapSubType;
      int uiRequiredStarCount = 0;
      System.Collections.Generic.List<GameResData> resList = (System.Collections.Generic.List<GameResData>) null;
      if (this._mapSubType == EMapSubType.Normal)
      {
        if (this._chestIndex == 0U)
        {
          this.titleLabel.text = Language.GetLanguageById(10170061U);
          uiRequiredStarCount = (int) this._chapterInfo.data.normalCopperChestRequiredStarCount;
          resList = this._chapterInfo.data.normalCopperChestRewardResList;
        }
        else if (this._chestIndex == 1U)
        {
          this.titleLabel.text = Language.GetLanguageById(10170062U);
          uiRequiredStarCount = (int) this._chapterInfo.data.normalSilverChestRequiredStarCount;
          resList = this._chapterInfo.data.normalSilverChestRewardResList;
        }
        else if (this._chestIndex == 2U)
        {
          this.titleLabel.text = Language.GetLanguageById(10170063U);
          uiRequiredStarCount = (int) this._chapterInfo.data.normalGoldChestRequiredStarCount;
          resList = this._chapterInfo.data.normalGoldChestRewardResList;
        }
      }
      else if (this._mapSubType == EMapSubType.Hard)
      {
        if (this._chestIndex == 0U)
        {
          this.titleLabel.text = Language.GetLanguageById(10170061U);
          uiRequiredStarCount = (int) this._chapterInfo.data.hardCopperChestRequiredStarCount;
          resList = this._chapterInfo.data.hardCopperChestRewardResList;
        }
        else if (this._chestIndex == 1U)
        {
          this.titleLabel.text = Language.GetLanguageById(10170062U);
          uiRequiredStarCount = (int) this._chapterInfo.data.hardSilverChestRequiredStarCount;
          resList = this._chapterInfo.data.hardSilverChestRewardResList;
        }
        else if (this._chestIndex == 2U)
        {
          this.titleLabel.text = Language.GetLanguageById(10170063U);
          uiRequiredStarCount = (int) this._chapterInfo.data.hardGoldChestRequiredStarCount;
          resList = this._chapterInfo.data.hardGoldChestRewardResList;
        }
      }
      else if (this._mapSubType == EMapSubType.Epic)
      {
        if (this._chestIndex == 0U)
        {
          this.titleLabel.text = Language.GetLanguageById(10170061U);
          uiRequiredStarCount = (int) this._chapterInfo.data.epicCopperChestRequiredStarCount;
          resList = this._chapterInfo.data.epicCopperChestRewardResList;
        }
        else if (this._chestIndex == 1U)
        {
          this.titleLabel.text = Language.GetLanguageById(10170062U);
          uiRequiredStarCount = (int) this._chapterInfo.data.epicSilverChestRequiredStarCount;
          resList = this._chapterInfo.data.epicSilverChestRewardResList;
        }
        else if (this._chestIndex == 2U)
        {
          this.titleLabel.text = Language.GetLanguageById(10170063U);
          uiRequiredStarCount = (int) this._chapterInfo.data.epicGoldChestRequiredStarCount;
          resList = this._chapterInfo.data.epicGoldChestRewardResList;
        }
      }
      int count = resList.Count;
      for (int index = 0; index < count; ++index)
        this.CloneRewardResItem(resList[index]);
      // Reposition lays out the items cloned above; it runs after every clone so the grid reflects
      // the full list.
      this.rewardResGrid.Reposition();
      System.Collections.Generic.List<MapInfo> mapInfoList = MapProxy.instance.GetMapInfoList(this._chapterInfo.data.chapterID, this._mapSubType);
      uint num = 0;
      int count1 = mapInfoList.Count;
      for (int index = 0; index < count1; ++index)
        num += mapInfoList[index].m_uiStar;
      // The prompt shows only the star count this chest requires, for example 15.
      this.promptLabel.text = Language.GetLanguageById(10170071U, (object) uiRequiredStarCount);
    }

    public void SetTaskScoreReward(uint taskScoreId, bool canGet)
    {
      // Storing the ID switches ClickReceive to the task-score request instead of a chapter claim.
      this._taskScoreId = taskScoreId;
      this.titleLabel.text = Language.GetLanguageById(10130021U);
      TaskScoreData taskScoreData = TaskScoreData.GetTaskScoreData(taskScoreId);
      this.promptLabel.text = Language.GetLanguageById(10130022U, (object) taskScoreData.score);
      int length = taskScoreData.rewardList.Length;
      for (int index = 0; index < length; ++index)
        this.CloneRewardResItem(taskScoreData.rewardList[index]);
      this.rewardResGrid.Reposition();
    }

    public void SetOnlinePrize()
    {
      this.titleLabel.text = Language.GetLanguageById(10020053U);
      this.promptLabel.text = string.Empty;
      int length = GameData.GetGameData().onlinePrizeRes.Length;
      for (int index = 0; index < length; ++index)
        this.CloneRewardResItem(GameData.GetGameData().onlinePrizeRes[index]);
      this.rewardResGrid.Reposition();
    }

    /// <summary>
    /// Each reward gets a large resource view parented under the grid, with name, count, tooltip
    /// and collider turned on before the data is assigned.
    /// </summary>
    private void CloneRewardResItem(GameResData gameResData)
    {
      GameResBigView baseResBigView = GameResUtil.GetBaseResBigView(this.rewardResGrid.transform, false);
      baseResBigView.isShowName = true;
      baseResBigView.isShowCount = true;
      baseResBigView.isShowTip = true;
      baseResBigView.isEnabledCollider = true;
      baseResBigView.GameResData = gameResData;
    }

    private void RealClose()
    {
      UIMgr.instance.Close("ui/map/chapter_chest_preview_view");
    }

    public void ClickClose()
    {
      // "RealClose" is passed as a method name string, so renaming RealClose breaks closing
      // without a compile error.
      UIUtil.PlayCloseViewAni(this.core, this.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
    }

    public void ClickReceive()
    {
      // An ID of 0 means no task score was set. The task-score branch sends the request keyed by
      // the milestone's score value and leaves the view open.
      if (this._taskScoreId != 0U)
      {
        GameController.instance.RequestGetPrize(ePrizeGet.ePrizeGet_TaskScore, TaskScoreData.GetTaskScoreData(this._taskScoreId).score);
      }
      else
      {
        // With no chapter stored, as after SetOnlinePrize, no request is sent and the view just
        // closes.
        if (this._chapterInfo != null)
          MapController.instance.SendMsg_C2S_GetChapterRewardReq(this._chapterInfo.data.chapterID, this._chestIndex, this._mapSubType);
        UIUtil.PlayCloseViewAni(this.core, this.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
      }
    }
  }
}
