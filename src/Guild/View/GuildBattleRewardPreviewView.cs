/*
 * Preview window for guild battle rewards. Init sets the captions only; the list is filled later,
 * when the server reply to the preview request raises refreshGuildMapRewardsPreviewHandler. Each
 * preview entry becomes a big resource view under the grid, showing its name and count. Leaving
 * the guild closes the window through UIMgr directly.
 */
using GameBase;
using Language = GameBase.Language;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.UI;

namespace Zenlavio.Guild.View {
  public class GuildBattleRewardPreviewView : Game.BaseView {
    public const string PrefabPath = "ui/guild/guild_battle_reward_preview_view";
    public UIScrollView scrollView;
    public UIGrid grid;
    public UILabel lbTitle;
    public UILabel lbConfirmBtn;

    protected override void InitFixedObjects() {
      lbTitle.text = Language.Language.GetLanguageById(14419914);
      lbConfirmBtn.text = Language.Language.GetLanguageById(14419915);
    }

    protected override void RegisterDelegates() {
      GuildController.instance.leftGuildHandler += LeftGuildProcess;
      GuildController.instance.refreshGuildMapRewardsPreviewHandler += RefreshPreviewList;
      // The request is sent after the handler is attached, so the reply has a subscriber when it
      // fires.
      GuildController.instance.SendRetrieveRewardPreviewListRequest();
    }

    protected override void UnregisterDelegates() {
      GuildController.instance.leftGuildHandler -= LeftGuildProcess;
      GuildController.instance.refreshGuildMapRewardsPreviewHandler -= RefreshPreviewList;
    }

    public override void RealClose() {
      UIMgr.instance.Close(PrefabPath);
    }

    public void ClickConfirm() {
      ClickClose();
    }

    private void LeftGuildProcess() {
      UIMgr.instance.Close(PrefabPath);
    }

    private void RefreshPreviewList() {
      var items = GuildProxy.instance.GuildMapRewardPreviewList;

      // Views are created from GuildMapRewardPreviewList in order; the grid is laid out and
      // scrolled to the start only after the loop.
      for (var i = 0; i < items.Count; i++) {
        var item = Game.GameResUtil.GetBaseResBigView(grid.transform, false);
        item.isShowName = true;
        item.isShowCount = true;
        item.GameResData = items[i];
      }

      grid.Reposition();
      scrollView.ResetPosition();
      items = null;
    }
  }
}
