/*
 * One chapter or territory button on the guild map. SetData stores a MyTerritoryInfo, sets the
 * name and icon, and applies the guild-level lock. The parent then calls one of three refresh
 * modes: battle stage, own territory, or another member's territory. Each mode toggles the
 * double-drop, riot, patrol-end and reminder marks, then returns whether GuildProxy considers this
 * entry the default, so the caller can pick which one to focus. UICenterOnChild is enabled only
 * while this entry is being centered as the current battle; OnChildCentered then unsubscribes and
 * disables it again.
 */
using GameBase;
using Language = GameBase.Language;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Guild.View {
  public class GuildChapterTemplate : MonoBehaviour {
    public UILabel chapterNameLabel;
    public UISprite chapterIconSprite;
    public UILabel lbDoubleDropmark;
    public GameObject onSurrectionMark;
    public GameObject patrolEndMark;
    public UILabel lockedMarkLabel;
    public UIProgressBar currentStageProgress;
    public UICenterOnChild centerOnChild;
    public GameObject reminder;
    public GameObject currentStageEffect;

    private MyTerritoryInfo _info;
    private bool _canEnterByLv;

    public MyTerritoryInfo TerritoryInfo {
      get {
        return _info;
      }
    }

    public bool IsOnBattle {
      get {
        // Compares by ID with CurrentTargetID. RefreshAsStageObject uses a separate reference
        // comparison with CurrentBattleInfo to decide the reminder.
        return _info.TerritoryID == GuildProxy.instance.CurrentTargetID;
      }
    }

    public bool IsUnlocked {
      get {
        // The first stage is open even before any battle in it is cleared.
        return _info.IsBattleCleared || _info.IsFirstStage;
      }
    }

    public uint ChapterID {
      get {
        return _info.TerritoryID;
      }
    }

    public bool CanEnterByGuildLv {
      get {
        return _info.GuildLvExceed;
      }
    }

    public GuildTerritoryData TerritoryData {
      get {
        return _info.TerritoryData;
      }
    }

    void OnDestroy() {
      _info = null;
    }

    /// <summary>
    /// RefreshLockCondition runs here, so the lock state is current every time new data is
    /// assigned.
    /// </summary>
    public void SetData(MyTerritoryInfo info) {
      lbDoubleDropmark.text = Language.Language.GetLanguageById(14439003);
      _info = info;
      chapterNameLabel.text = Language.Language.GetLanguageById(_info.TerritoryData.nameUIWordsID);
      chapterIconSprite.atlas = UIMgr.instance.GetAtlas("guild_buttons");
      chapterIconSprite.spriteName = _info.TerritoryData.chapterIcon;
      centerOnChild.enabled = false;
      RefreshLockCondition();
    }

    public bool RefreshAsStageObject(bool shouldCentered) {
      // All marks are switched off first, so only the ones chosen below stay visible.
      lbDoubleDropmark.gameObject.SetActive(false);
      onSurrectionMark.SetActive(false);
      patrolEndMark.SetActive(false);
      currentStageEffect.SetActive(false);

      if (GuildProxy.instance.CurrentBattleInfo != null
        && _info == GuildProxy.instance.CurrentBattleInfo) {

        if (_info.IsTargetCompleted) {
          reminder.SetActive(true);
        }
        else {
          // 这里检查是否有挑战次数
          uint _remainTimes = 0;
          uint _maxTimes = 0;
          // GetRemainTimes fills both values through ref; only the remaining count decides the
          // reminder here.
          GuildProxy.instance.GetRemainTimes(ref _remainTimes, ref _maxTimes);
          if(_remainTimes > 0) {
            reminder.SetActive(true);
          }
          else {
            reminder.SetActive(false);
          }
        }
      }
      else {
        reminder.SetActive(false);
      }


      if (IsOnBattle) {
        currentStageProgress.gameObject.SetActive(true);
        currentStageEffect.SetActive(true);
        currentStageProgress.value = GuildProxy.instance.GetCurrentChapterProgress();
        // With centering, the entry subscribes to onFinished and OnChildCentered removes itself
        // when centering ends, so each centering uses one subscription. Otherwise OnChildCentered
        // is called directly to keep the component disabled.
        if (shouldCentered) {
          centerOnChild.enabled = true;
          centerOnChild.onFinished += OnChildCentered;
        }
        else {
          OnChildCentered();
        }
      }
      else {
        currentStageProgress.gameObject.SetActive(false);
        OnChildCentered();
      }

      if (GuildProxy.instance.IsDefaultStage(_info)) {
        return true;
      }
      else {
        return false;
      }
    }

    public bool RefreshAsTerritoryObject(bool shouldCentered) {
      currentStageProgress.gameObject.SetActive(false);
      currentStageEffect.SetActive(false);

      // 显示双倍掉落

      if(_info.IsBattleCleared && GuildProxy.instance.TerritoryList.ContainsKey(_info.TerritoryID + 1) 
        && GuildProxy.instance.TerritoryList[_info.TerritoryID+1].IsBattleCleared) {
        // Reached only when this territory is cleared and the territory with the next ID is in
        // TerritoryList and cleared too: for ID 5, both 5 and 6 must be cleared.
        lbDoubleDropmark.gameObject.SetActive(true);
      }
      else {
        lbDoubleDropmark.gameObject.SetActive(false);
      }

      if (!_info.TerritoryIsOccupied) {
        onSurrectionMark.SetActive(false);
        patrolEndMark.SetActive(false);
        reminder.SetActive(false);
      }
      else {
        onSurrectionMark.SetActive(_info.TerritoryIsUnderSurrection);
        patrolEndMark.SetActive(_info.TerritoryPatrolEnd);
        // Reads the activeSelf values set just above, so this line must stay after them. The
        // reminder shows only when neither mark is active and no patrol is running.
        reminder.SetActive(!onSurrectionMark.activeSelf && !patrolEndMark.activeSelf && !_info.IsTerritoryPatroling);
      }


      return GuildProxy.instance.IsDefaultTerritory(_info);
    }

    /// <summary>
    /// Another member's territory can show only the riot mark; every other mark is forced off.
    /// </summary>
    internal bool RefreshAsOtherTerritoryObject() {
      lbDoubleDropmark.gameObject.SetActive(false);
      onSurrectionMark.SetActive(_info.TerritoryIsUnderSurrection);
      patrolEndMark.SetActive(false);      
      reminder.SetActive(false);

      if (_info.TerritoryIsUnderSurrection) {
        onSurrectionMark.SetActive(_info.TerritoryIsUnderSurrection);
      }

      return GuildProxy.instance.IsDefaultMemberTerritory(_info);
    }

    private void OnChildCentered() {
      centerOnChild.onFinished -= OnChildCentered;
      centerOnChild.enabled = false;
    }

    /// <summary>
    /// A failed level check greys the button and icon and shows the required guild level; passing
    /// restores the enabled colors and hides the label.
    /// </summary>
    internal void RefreshLockCondition() {
      // 刷新等级不够
      _canEnterByLv = GuildProxy.instance.CanEnterTerritory(_info.TerritoryData);
      if (_canEnterByLv) {
        UIUtil.ChangeButtonColor(true, this.GetComponent<UIButton>());
        this.chapterIconSprite.color = UIUtil.BTN_ENABLE_COLOR;
        lockedMarkLabel.gameObject.SetActive(false);
      }
      else {
        UIUtil.ChangeButtonColor(false, this.GetComponent<UIButton>());
        this.chapterIconSprite.color = UIUtil.BTN_DISABLE_COLOR;
        lockedMarkLabel.text = Language.Language.GetLanguageById(14420025, _info.TerritoryData.requireGuildLv);
        lockedMarkLabel.gameObject.SetActive(true);
      }
    }

    public void ShowChosenMark(bool show) {
      currentStageEffect.SetActive(show);
    }

    internal void ShowIndicator(bool show) {
    }
  }
}
