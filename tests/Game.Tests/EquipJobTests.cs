using System.Text.RegularExpressions;
using Xunit;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Game.Tests
{
	// The equipment bag (browsing, combining fragments, selling), recruiting (gold and diamond boxes), god weapons, official rank and "get stronger", from the program's start against the stand-in server.
	public class EquipJobTests
	{
		[Fact]
		public void A_free_draw_then_a_paid_draw_of_the_easy_box_each_show_a_recruited_hero()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("lucky"), "tap MainUIView ClickLottery", "wait LotteryView", "wait 20",
				"tap LotteryView ClickLotteryStateHandler objEasy", "tap LotteryView CallOne", "wait 60", "tap LotteryView CallOne", "wait 60", "show"));
			Assert.Contains("goldLabel: 900", o);
			Assert.Matches(new Regex(@"nameLabel: (Arden|Brina|Corvin)\r?\n  count: 1"), o);
		}

		[Fact]
		public void The_diamond_boxs_free_then_paid_draw_recruit_a_ten_draw_short_of_diamonds_is_refused_and_the_catalogues_list_the_heroes_and_equipment()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("dia"), "tap MainUIView ClickLottery", "wait LotteryView", "wait 20",
				"tap LotteryView ClickLotteryStateHandler objNormal", "tap LotteryView CallOne", "wait 60", "show",
				"tap LotteryView CloseCallHandler callInterface_1", "tap LotteryView CallOne", "wait 60", "show",
				"tap LotteryView CloseCallHandler callInterface_1", "tap LotteryView CallTen", "wait 20", "show", "wait 40",
				"tap LotteryView ClickRecruitPreview", "wait 30", "show", "tap LotteryView ClickEquipNewPreviewHandler", "wait 30",
				"tap RecruitPreviewEquipNewView ClickTogglePurpleHandler toggleList_2", "wait 10", "show"));
			Assert.Contains("nameLabel: Corvin", GameRun.Last(o, "ui/lottery/recruit_preview_view RecruitPreviewView"));
			// the purple tab lists the guard mail with the fragments held towards it
			string equipment = GameRun.Last(o, "ui/recycle/recruit_preview_equip_new_view RecruitPreviewEquipNewView").Replace("\r", "");
			Assert.Contains("compoundCount: 5/5\n  nameLabel: Guard Mail", equipment);
			Assert.DoesNotContain("nameLabel: Iron Sword", equipment);
			string[] shows = o.Split("ui/mainui/main_ui_view MainUIView");
			string free = shows[shows.Length - 5];
			Assert.Contains("diamondLabel: 100", free);
			Assert.Matches(new Regex(@"nameLabel: (Arden|Brina|Corvin)\r?\n  count: 1"), free);
			string last = shows[shows.Length - 3];
			Assert.Contains("diamondLabel: 50", last);
			Assert.Contains("Not enough diamonds.", last);
		}

		[Fact]
		public void A_god_weapon_upgrades_twice_paying_gold_and_godstones_to_its_highest_level_and_its_hp_reaches_the_hero()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("thor"), "tap MainUIView ClickGodWeapon", "wait 30", "show",
				"tap GodWeaponListView ClickShowPromotePanel goItemTemplate(Clone)", "wait 30",
				"tap GodWeaponListView PressIcon goItemTemplate(Clone)", "wait 5", "show", "tap GodWeaponListView ReleaseIcon",
				"tap GodWeaponListView ClickShowPromotePanel goItemTemplate(Clone)", "wait 30", "show", "tap GodWeaponListView ClickClose", "wait 30",
				"tap MainUIView ClickHero", "wait 30", "show"));
			Assert.Contains("lbCount: Godstones 3/1", o);
			// held at level 1, the weapon's details ask level 2's price, as the list does
			Assert.Contains("lbPrice: 200\n", o);
			// the hero's 1018 HP and the weapon's 100
			Assert.Contains("heroPropertyList_0: 1118", GameRun.Last(o, "ui/hero/hero_view HeroView"));
			string[] shows = o.Split("ui/mainui/main_ui_view MainUIView");
			string last = shows[shows.Length - 2];
			Assert.Contains("goldLabel: 700", last);
			Assert.Contains("lbLevel: 2", last);
			Assert.Contains("lbProp: Base HP +100", last);
			Assert.Contains("lbReachedMaxHint: Highest level reached!", last);
		}

		[Fact]
		public void The_equipment_bag_opens_with_its_fragment_and_equipment_tabs_and_lists_the_equipment_a_refined_sword_with_its_refined_attack()
		{
			GameRun.Reset();
			// the sword worn, refined once (10 attack, 2 a level) and taken off again before the bag opens
			string o = GameRun.WithFile("settings.json", GameRun.Sword, () => GameRun.Play(GameRun.Concat(GameRun.Create("bagger"), "tap MainUIView ClickHero", "wait 30",
				"tap HeroViewNewEquip ClickEquipSoltHandler Weapon HaveBag null", "wait 20", "tap SelectItemView SelectHandler 1", "wait 30",
				"tap HeroViewNewEquip ClickEquipSoltHandler Weapon Have heroEquipList_0", "wait 20", "tap EquipNewStrengthenRefineView ClickToggleHandler toggleList_1",
				"wait 5", "tap EquipNewRefineView RefineHandler", "wait 80", "tap EquipNewView UnfixEquipHandler", "wait 20", "tap HeroView CloseHandler", "wait 30",
				"tap MainUIView ClickEquip", "wait EquipBagView", "wait 10", "show", "tap EquipBagView ClickTag m_listToggle_1", "wait 10", "show",
				"tap EquipBagView OpenEquipInfoView template(Clone)#2", "wait 5", "show")));
			Assert.Contains("m_lbTitle: Bag", o);
			Assert.Contains("m_listToggle_0: Fragments", o);
			Assert.Contains("m_listToggle_1: Equipment", o);
			// it opens on the fragment tab: its fragment listed and chosen, no equipment, no hero soul
			string opened = o.Substring(o.IndexOf("ui/equip/equip_bag_view EquipBagView"));
			opened = opened.Substring(0, opened.IndexOf("\nui/"));
			Assert.Contains("m_lbItemName: Guard Mail Fragment", opened);
			Assert.DoesNotContain("Iron Sword", opened);
			Assert.DoesNotContain("Soul of", opened);
			string equipment = GameRun.Last(o, "ui/equip/equip_bag_view EquipBagView");
			Assert.Contains("nameLabel: Iron Sword", equipment);
			Assert.Contains("nameLabel: Iron Helmet", equipment);
			Assert.Contains("equipName: Iron Sword+0", equipment);
			Assert.Contains("refineProperty_1: Attack +12", equipment);
		}

		// In process: a hero's name prefix by strengthen level reaches the prefix table's last entry at the table's length.
		[Fact]
		public void The_strengthen_prefix_at_the_tables_length_is_its_last_entry()
		{
			InProcess.Ready();
			GameData data = GameData.GetGameData();
			uint[] kept = data.heroNamePrefixArr;
			data.heroNamePrefixArr = new uint[] { 10410005, 10410006 };
			try
			{
				Assert.Equal(GameBase.Language.Language.GetLanguageById(10410006), UIUtil.GetHeroPrefixByStrengthenLevel(2));
				Assert.Equal(string.Empty, UIUtil.GetHeroPrefixByStrengthenLevel(3));
			}
			finally { data.heroNamePrefixArr = kept; }
		}

		[Fact]
		public void Five_fragments_combine_into_a_guard_mail_and_a_helmet_sold_from_the_equipment_bag_pays_its_gold()
		{
			GameRun.Reset();
			string o = GameRun.WithFile("settings.json", GameRun.Sword, () => GameRun.Play(GameRun.Concat(GameRun.Create("frag"), "tap MainUIView ClickEquip", "wait EquipBagView", "wait 10",
				"tap EquipBagView ClickItemBtn m_T_ItemBtn(Clone)", "wait 5", "tap EquipBagView ClickCombine", "wait 15", "show",
				"tap CombineChipView ClickConfirmCombine", "wait 30", "show", "tap CombineChipView ClickClose", "wait 10", "show",
				"tap EquipBagView ClickTag m_listToggle_1", "wait 10", "tap EquipBagView ClickTag m_listToggle_0", "wait 10", "show",
				"tap EquipBagView ClickTag m_listToggle_1", "wait 10", "tap EquipBagView OpenEquipInfoView template(Clone)#2", "wait 5",
				"tap EquipInfoWinView ClickSellHandler", "wait 15", "tap RecycleGetRewardView ClickConfimHandler", "wait 30", "show")));
			Assert.Contains("m_lbChipCount: 5/5", o);
			Assert.Contains("nameLabel: Guard Mail\n  count: 1", GameRun.Last(o, "ui/itembag/combine_chip_view").Replace("\r", ""));
			// the new piece stays under the equipment tab: the fragment tab, still marked, lists no equipment
			string combined = o.Substring(o.IndexOf("ui/equip/equip_bag_view EquipBagView", o.IndexOf("m_lbChipCount: 5/5")));
			Assert.DoesNotContain("nameLabel: Guard Mail\n", combined.Substring(0, combined.IndexOf("\nui/")).Replace("\r", ""));
			// the combined fragment gone, the bag's info pane closes with its name, on both tabs
			Assert.DoesNotContain("m_lbItemName: Guard Mail Fragment", combined);
			// back on the fragment tab from the equipment tab, with no exception, it lists no equipment
			string[] bag = o.Split("ui/equip/equip_bag_view EquipBagView");
			Assert.DoesNotContain("nameLabel:", bag[bag.Length - 2].Substring(0, bag[bag.Length - 2].IndexOf("\nui/")));
			string sold = GameRun.Last(o, "ui/mainui/main_ui_view MainUIView").Replace("\r", "");
			Assert.Contains("goldLabel: 1050", sold);
			Assert.Contains("nameLabel: Guard Mail\n  nameLabel: Iron Sword\n  nameLabel: Guard Mail", sold);
			Assert.DoesNotContain("Iron Helmet", sold);
			Assert.Contains("nameLabel: Gold\n  count: 50", sold);
			Assert.DoesNotContain("Exception:", o);
		}

		[Fact]
		public void Promoting_the_official_rank_pays_its_gold_adds_its_bonus_and_shows_the_next_cost()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("rankie"), "tap MainUIView ClickOfficialRank", "wait OfficialRankView",
				"wait 10", "tap OfficialRankView ClickPromote", "wait 60", "show"));
			Assert.Contains("goldLabel: 500", o);
			Assert.Contains("promoteCostLabel: Cost: Gold 500/3000", o);
			string promoted = o.Substring(o.LastIndexOf("ui/official_rank/official_rank_view"));
			Assert.Contains("nameLabel: Sergeant", promoted);
			Assert.Contains("propNameLabel: Attack\n  propValueLabel: 30", promoted.Replace("\r", ""));
		}

		[Fact]
		public void The_get_stronger_guide_shows_the_ideal_power_and_each_rows_target_and_its_go_button_opens_recruiting()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("strong"), "tap MainUIView ClickStronger", "wait StrongerView", "wait 10",
				"show", "tap StrongerItemView GotoBtnClickHandler", "wait LotteryView", "show", "wait 20", "tap LotteryView CloseHandler", "wait 30",
				"tap MainUIView ClickStronger", "wait StrongerView", "wait 10", "tap StrongerItemView#10 GotoBtnClickHandler", "wait 30", "show",
				"tap HeroView CloseHandler", "wait 30", "tap MainUIView ClickStronger", "wait StrongerView", "wait 10",
				"tap StrongerItemView#7 GotoBtnClickHandler", "wait EquipNewSystemStrengView", "wait 5", "show", "tap EquipNewSystemStrengView CloseHandler", "wait 10",
				"tap HeroView CloseHandler", "wait 30", "tap MainUIView ClickStronger", "wait StrongerView", "wait 10",
				"tap StrongerItemView#8 GotoBtnClickHandler", "wait EquipNewSystemStrengView", "wait 5", "show"));
			Assert.Contains("idealPowerLabel: Ideal power at level 1: 1000", o);
			// 5750 power against the ideal 1000 beats all players, the top tier
			Assert.Contains("beyondLabel: You beat 100% of players. Excellent!", o);
			Assert.Contains("progressLabel: Blue heroes in formation: 0/5", o);
			Assert.Contains("progressLabel: Train heroes to level 5: 1/5", o);
			Assert.Contains("progressLabel: Break heroes through to level 1: 0/1", o);
			Assert.Contains("ui/lottery/lottery_view LotteryView", o);
			// the training row opens the hero screen on its training tab with a hero chosen
			string train = o.Substring(o.IndexOf("ui/hero/hero_view HeroView"));
			Assert.Contains("expContentLabel: 0/100", train);
			Assert.Contains("nameLabel: [FFFFFF]", train);
			// the strengthening row walks to the smith, whose screen reads the hero the hero screen chose
			string[] smith = o.Split("ui/equipnew/equip_new_streng_system_view EquipNewSystemStrengView");
			Assert.Contains("currLevel: Strengthen mastery 0", smith[smith.Length - 2]);
			// the refining row walks there too, and the smith's screen opens on its refining tab
			Assert.Contains("currLevel: Refine mastery 0", smith[smith.Length - 1]);
			Assert.DoesNotContain("Exception:", o);
		}
	}
}
