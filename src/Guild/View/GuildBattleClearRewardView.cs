/*
 * Window showing the clear-reward chests of the guild's current target territory. On init it fills
 * the title and guild-coin amount from the territory data for CurrentTargetID. If the cached
 * GuildMapRewardList is null or empty, it asks the server for the list; otherwise it builds the
 * chests and the status label at once. Replies arrive through controller events: the reward-list
 * refresh rebuilds the chests, and the received-reward event updates the status label. Leaving the
 * guild or a daily refresh closes the window, and clicking a closed chest requests it by its
 * position in the list.
 */
using System.Collections.Generic;
using GameBase;
using Language = GameBase.Language;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Guild.View {
  public class GuildBattleClearRewardView : Game.BaseView {
    public const string PrefabPath = "ui/guild/guild_battle_clear_reward_view";
    public UIScrollView scrollView;
    public UIGrid grid;
    public GameObject rewardTemplate;
    public UILabel titleLabel;
    public UILabel receiveStatusLabel;
    public UILabel wordLabel;
    public UILabel canGetDistributePointLabel;
    public UILabel lbPreviewBtn;
    public UILabel lbGuildCoinWord;

    private List<GuildBattleRewardTemplate> _rewardList = new List<GuildBattleRewardTemplate>();

    protected override void InitFixedObjects() {
      lbPreviewBtn.text = Language.Language.GetLanguageById(14419914);
      lbGuildCoinWord.text = Language.Language.GetLanguageById(14419916);
      var chapterData = GuildTerritoryData.GetTerritoryData(GuildProxy.instance.CurrentTargetID);

      titleLabel.text = Language.Language.GetLanguageById(14419904, Language.Language.GetLanguageById(chapterData.nameUIWordsID));
      wordLabel.text = Language.Language.GetLanguageById(14419911);
      canGetDistributePointLabel.text = chapterData.clearRewardGuildCoin.ToString();
      
      if (GuildProxy.instance.GuildMapRewardList == null || GuildProxy.instance.GuildMapRewardList.Count == 0) {
        GuildController.instance.SendRetrieveRewardListRequest();
      }
      else {
        LoadRewards();
        UpdateReceiveStat();
      }
    }

    /// <summary>
    /// Each handler added here is removed in UnregisterDelegates, so the controller stops calling
    /// this view once it is closed.
    /// </summary>
    protected override void RegisterDelegates() {
      GuildController.instance.leftGuildHandler += LeftGuildProcess;
      GuildController.instance.dailyRefreshHandler += DailyRefresh;
      GuildController.instance.refreshGuildMapRewardsHandler += LoadRewards;
      GuildController.instance.receivedClearRewardHandler += UpdateReceiveStat;
    }

    protected override void UnregisterDelegates() {
      GuildController.instance.leftGuildHandler -= LeftGuildProcess;
      GuildController.instance.dailyRefreshHandler -= DailyRefresh;
      GuildController.instance.refreshGuildMapRewardsHandler -= LoadRewards;
      GuildController.instance.receivedClearRewardHandler -= UpdateReceiveStat;
    }

    public override void RealClose() {
      UIMgr.instance.Close(PrefabPath);
    }

    public void ClickPreview() {
      GuildController.instance.OpenGuildCopyClearRewardPreview();
    }

    public void ClickChest(GuildBattleRewardTemplate template) {
      // The index is the chest's position in _rewardList, which LoadRewards fills in the same
      // order as GuildMapRewardList. The request therefore names the same slot as the server list.
      uint index = (uint)_rewardList.IndexOf(template);
      if (template.IsOpened) {
        // 显示已领过
        Alert.FlyWordErr(Language.Language.GetLanguageById(14419908));
      }
      else {
        // 发协议
        GuildController.instance.SendGetRewardsRequest(index);
      }
    }

    private void LoadRewards() {
      // Old chests are removed and the list is cleared first, so a second refresh does not
      // duplicate them.
      TransformUtil.ClearChildren(grid.transform, true);
      grid.Reposition();
      scrollView.ResetPosition();
      _rewardList.Clear();

      var items = GuildProxy.instance.GuildMapRewardList;

      for (var i = 0; i < items.Count; i++) {
        var go = Instantiate(rewardTemplate) as GameObject;
        go.transform.SetParent(grid.transform, false);

        var tem = go.GetComponent<GuildBattleRewardTemplate>();
        tem.SetData(items[i]);

        // Instantiate copies the template's active state, so each clone is activated explicitly.
        go.SetActive(true);
        _rewardList.Add(tem);
      }
      // The grid is repositioned once after all chests are added, then the scroll view is reset to
      // the start.
      grid.Reposition();
      scrollView.ResetPosition();
      items = null;
    }

    private void LeftGuildProcess() {
      ClickClose();
    }

    private void DailyRefresh() {
      ClickClose();
    }

    private void UpdateReceiveStat() {
      // The first text is shown while HasReceivedTargetClearReward is false, the second once it is
      // true.
      receiveStatusLabel.text = !GuildProxy.instance.HasReceivedTargetClearReward
        ? Language.Language.GetLanguageById(14419909)
        : Language.Language.GetLanguageById(14419910);
    }
  }
}
