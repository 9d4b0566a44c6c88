/*
 * Hero picker for sending a hero on a territory patrol. Init resets GuildProxy's patrol hero state
 * and fills the grid with heroes sorted by CustomSortPatrolHeroList, leaving out heroes already
 * patrolling and the main hero. Tapping a hero records its id from the view's GameResData and
 * moves the formation highlight from the previously tapped view to the new one. Confirm sends the
 * chosen territory and hero id, and the window closes when the controller reports that the send
 * succeeded.
 */
using GameBase;
using Language = GameBase.Language;
using Zenlavio.Guild.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Guild.View {
  public class GuildChoosePatrolHeroView : Game.BaseView {
    public const string PrefabPath = "ui/guild/guild_choose_patrol_hero_view";

    public UIScrollView scrollView;
    public UIGrid grid;
    public GameObject heroTemplate;
    public UILabel lbSendPatrolHeroBtn;
    public Transform chosenMark;

    private uint _chosenHeroID;
    private GameResBigView tempView;

    protected override void InitFixedObjects() {
      lbSendPatrolHeroBtn.text = Language.Language.GetLanguageById(10010001);
      // Runs before LoadPatrolHeroes, whose filter asks GuildProxy's HeroIsPatroling.
      Model.GuildProxy.instance.InitPatrolHeroStat();
      LoadPatrolHeroes();
    }

    protected override void RegisterDelegates() {
      GuildController.instance.sendPatrolHeroSuccessHandler += SendPatrolHeroSuccess;
    }

    protected override void UnregisterDelegates() {
      GuildController.instance.sendPatrolHeroSuccessHandler -= SendPatrolHeroSuccess;
    }

    public override void RealClose() {
      UIMgr.instance.Close(PrefabPath);
    }

    public void ClickConfirm() {
      // _chosenHeroID starts at 0 and is set only by ClickHero, so 0 means nothing has been picked
      // yet.
      if (_chosenHeroID == 0) {
        Alert.FlyWordErr(Language.Language.GetLanguageById(14420024));
        return;
      }

      GuildController.instance.SendPatrolHeroRequest(GuildController.instance.ChosenTerritoryID, _chosenHeroID);
    }

    /// <summary>
    /// 用户点击了一个英雄
    /// </summary>
    public void ClickHero(GameResBigView view) {
      if(view == null) {
        return;
      }
      // subId holds the hero id, as LoadPatrolHeroes puts it there.
      _chosenHeroID = view.GameResData.subId;
      view.heroRes.IsShowFormation = true;
      // The view tapped before loses its highlight, so one hero at a time shows as chosen.
      if(tempView != null) {
        tempView.heroRes.IsShowFormation = false;
      }

      tempView = view;
    }

    private void LoadPatrolHeroes() {
      TransformUtil.ClearChildren(grid.transform, true);
      var items = HeroProxy.instance.GetHeroesList();

      items.Sort(GuildController.CustomSortPatrolHeroList);

      for (var i = 0; i < items.Count; i++) {
        if (Model.GuildProxy.instance.HeroIsPatroling(items[i].data.id) || Game.GameUtil.IsMainHeroId(items[i].data.id)) {
          continue;
        }

        // Each hero is wrapped as a HERO resource with count 1, so the generic big view can draw
        // it and ClickHero can read the id back from subId.
        var resData = new Game.Model.GameResData();
        resData.eGameResType = Game.EGameResType.HERO;
        resData.subId = items[i].data.id;
        resData.count = 1;

        var item = Game.GameResUtil.GetBaseResBigView(grid.transform, false);
        item.Scale = 120;
        item.heroRes.IsShowStar = false;
        item.IsShowDetail = true;
        item.isEnabledCollider = true;
        item.onClickAction1 = ClickHero;
        // Adding UIDragScrollView to the icon lets a drag that starts on a hero scroll the list.
        item.icon.gameObject.AddComponent<UIDragScrollView>();
        item.GameResData = resData;
      }

      grid.Reposition();
      scrollView.ResetPosition();
    }

    private void SendPatrolHeroSuccess(Protocol.GuildTerritoryChapter chapter) {
      ClickClose();
    }
  }
}
