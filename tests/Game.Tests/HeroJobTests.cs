using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Zenlavio.EquipNew;
using Zenlavio.Game.Model;
using Zenlavio.GodWeapon.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Map.Model;
using Zenlavio.OfficialRank.Model;
using Zenlavio.Protocol;
using Zenlavio.Uncharted.Model;

namespace Game.Tests
{
	// Heroes, hero wings, hero awakening, formation, new equipment, item bag, recycle (the bag's and the recycle screen's), from the program's start against the stand-in server.
	public class HeroJobTests
	{
		/// <summary>
		/// Appended after Create to land on the hero screen; Concat copies it into a new array each
		/// time, so the shared static array is never changed by a case.
		/// </summary>
		static readonly string[] OpenHero = { "tap MainUIView ClickHero", "wait 30" };

		/// <summary>
		/// Each Play starts its own server, so the case relies on Reset for an empty account list
		/// in which the new account gets the character creation that Create waits for.
		/// </summary>
		[Fact]
		public void The_hero_screen_lists_the_starting_hero_and_shows_its_name_level_and_bonds_whose_detail_opens()
		{
			GameRun.Reset();
			// Two shows: the first prints the hero screen, the second comes after the bond detail
			// has opened over it.
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("hera"), OpenHero), "show", "tap HeroView ClickFateDetail", "wait 20", "show"));
			// Last cuts from the final occurrence of the marker to the end of the output; it
			// throws ArgumentOutOfRangeException if the marker was never printed, because
			// LastIndexOf then gives -1.
			string hero = GameRun.Last(o, "ui/hero/hero_view HeroView");
			// the main hero carries the character's name, as the main screen shows it
			Assert.Contains("nameLabel: " + Regex.Match(o, @"\n  label: (\[FFFFFF\]\w+\[-\])").Groups[1].Value, hero);
			Assert.Contains("lvLabel: 1", hero);
			// it opens on its first tab with the first hero chosen
			Assert.Contains("heroPropertyList_0: 1018", hero);
			Assert.DoesNotContain("Exception:", o);
			// its bonds (config/fate), none active alone, and their detail
			Assert.Contains("fateNameList_0: Sworn Companions", hero);
			Assert.Contains("fateNameList_1: Arrow and Blade", hero);
			// The grey [808080] colour tags mark inactive bonds here, matching "Active bonds: 0";
			// once a partner is in the line-up the bond name turns green [00DE4C], as the
			// formation case below shows.
			string fates = GameRun.Last(o, "ui/map/fate_detail_view FateDetailView");
			Assert.Contains("label_activated_fate: Active bonds: 0", fates);
			Assert.Contains("[808080]Sworn Companions (with Brina): Attack +10%[-]", fates);
			Assert.Contains("[808080]Arrow and Blade (with Corvin): Base HP +200[-]", fates);
		}

		[Fact]
		public void Training_breaking_deifying_and_a_fashion_raise_the_hero_and_a_star_short_of_gold_shows_where_to_get_it()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("tom"), OpenHero),
				"tap HeroView ClickToggleHandler toggleList_2", "wait 10", "tap HeroViewTrain ClickItem heroViewTrainItemTemplate(Clone)", "wait 90",
				"tap HeroViewTrain Release", "wait 30", "show",
				"tap HeroView CloseHandler", "wait 30", "tap MainUIView ClickRank", "wait RankView", "wait 5", "tap RankView ClickToggle m_listToggleBtn_3", "wait 10", "show",
				"tap RankView ClickClose", "wait 15", "tap MainUIView ClickHero", "wait 30",
				"tap HeroView ClickToggleHandler toggleList_1", "wait 10", "tap HeroViewStrengthen ClickStrengthenHandler", "wait 20", "show", "wait 70", "show",
				"tap HeroView ClickToggleHandler toggleList_2", "wait 10", "tap HeroViewTrain ClickItem heroViewTrainItemTemplate(Clone)", "wait 5", "tap HeroViewTrain Release",
				"wait 5", "tap AccessWayView ClickClose", "wait 10", "show",
				"tap HeroView ClickToggleHandler toggleList_4", "wait 10", "tap HeroViewHuaShen ClickHuaShenHandler", "wait 90", "show",
				"tap HeroView ClickToggleHandler toggleList_5", "wait 10", "tap HeroViewStar ClickStarHandler", "wait 30", "show",
				"tap AccessWayView ClickClose", "wait 10", "tap HeroView OpenFashion", "tap HeroViewFashion ActivateFashionHandler", "wait 30", "show"));
			// IndexOf finds the first training tab dump, from the first show; the substring keeps
			// everything after it, so the level check can match in that or any later dump.
			string trained = o.Substring(o.IndexOf("expContentLabel"));
			Assert.Contains("expContentLabel: 200/300", trained);
			Assert.Contains("lvLabel: 3", trained);
			// the heroes' ranking shows the trained hero's level, not the player's
			Assert.Contains("m_lvHeroLabel: 3", GameRun.Last(o, "ui/rank/rank_view RankView"));
			// the main hero carries the character's name, as the main screen shows it
			string name = Regex.Match(o, @"\n  label: \[FFFFFF\](\w+)\[-\]").Groups[1].Value;
			// Built from the character name found on the main screen: for a name "Hero" the marker
			// is "currHeroName: [FFFFFF]Hero", and the next line checks that the last such line
			// ends in " +1[-]", the break level. The later gains text uses a literal backslash and
			// n, as printed, not a line break.
			string broken = GameRun.Last(o, "currHeroName: [FFFFFF]" + name);
			Assert.Contains("currHeroName: [FFFFFF]" + name + " +1[-]", broken);
			// the break's gains, the base HP named apart from the HP
			Assert.Contains(name + " broke through\\nHP +1000\\nBase HP +1000\\n", o);
			Assert.Contains("currHuaShenLevel: Deification 1-1", o);
			// the potions all used, a press on them again shows where to get them and its release asks the server for nothing
			Assert.DoesNotContain("Not enough items.", o);
			// The 1000 starting gold, the figure the sale and pouch cases in this file rise from,
			// is down to 700 after the break, deification and star attempts; the refused second
			// training press spends nothing.
			Assert.Contains("goldLabel: 700", GameRun.Last(o, "ui/mainui/main_ui_view MainUIView"));
			Assert.Contains("ui/access_way/access_way_view AccessWayView", o);
			// The fashion, once activated, offers "Take off", so the last main-screen dump, which
			// still lists the hero screen's panels, shows it as worn.
			Assert.Contains("activateBtnLabel: Take off", GameRun.Last(o, "ui/mainui/main_ui_view MainUIView"));
		}

		[Fact]
		public void A_hero_from_a_letter_trained_then_reborn_for_diamonds_gives_back_its_exp_and_the_main_hero_raises_a_star()
		{
			GameRun.Reset();
			// The third bag item is the letter; avatar #2 then picks the hero it gave. Rebirth
			// runs from the recycle screen's third tab; after it the hero screen is reopened so
			// the training tab reads the reborn hero, and the first avatar, the main hero, tries a
			// star.
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("corv"), "tap MainUIView ClickBag", "wait 30",
				"tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)#3", "wait 5", "tap ItemBagView ClickUse", "wait 30", "tap GetHeroView ClickClose", "wait 10",
				"tap ItemBagView ClickClose", "wait 30", "tap MainUIView ClickHero", "wait 30", "tap HeroBarView ClickHeroAvatarHandler avatarModel(Clone)#2", "wait 30",
				"tap HeroView ClickToggleHandler toggleList_4", "wait 10", "tap HeroView ClickToggleHandler toggleList_2", "wait 10", "tap HeroViewTrain ClickItem heroViewTrainItemTemplate(Clone)", "wait 90",
				"tap HeroViewTrain Release", "wait 30", "tap HeroView ClickRecycleHeroRebirth", "wait 30", "tap RecycleView ClickToggleHandler toggleList_2", "wait 10",
				"tap RecycleResViewRebirthView ClickOpenHeroResBagHandler", "wait 20", "tap SelectItemView SelectHandler 3", "wait 20",
				"tap RecycleResViewRebirthView ClickResolveHandler", "wait 20", "tap RecycleGetRewardView ClickConfimHandler", "wait 20", "show", "wait 20",
				"tap RecycleView CloseHandler", "wait 30", "tap HeroView CloseHandler", "wait 30", "tap MainUIView ClickHero", "wait 30",
				"tap HeroBarView ClickHeroAvatarHandler avatarModel(Clone)#2", "wait 30", "tap HeroView ClickToggleHandler toggleList_2", "wait 10", "show",
				"tap HeroBarView ClickHeroAvatarHandler avatarModel(Clone)", "wait 30", "tap HeroView ClickToggleHandler toggleList_5", "wait 10", "tap HeroViewStar ClickStarHandler", "wait 30", "show"));
			// The first dump with 80 diamonds is the first one after the rebirth's charge; the
			// diamond case in the other tests file reads 100 before any paid draw. Carriage
			// returns are removed so the "\n"-joined expectations match on either line ending.
			string reborn = o.Substring(o.IndexOf("diamondLabel: 80")).Replace("\r", "");
			Assert.Contains("nameLabel: [FFFFFF]Corvin[-]", reborn);
			Assert.Contains("Corvin reached level 1", reborn);
			// The five potions used in training come back as the reward, listed above the reward
			// screen's received label.
			Assert.Contains("nameLabel: Exp Potion\n  count: 5\n  UILabel: Rewards received", reborn);
			// the hero screen opened again trains the reborn hero from level 1 and no exp (the one open during the rebirth keeps the hero it was given)
			Assert.Contains("expContentLabel: 0/100", reborn);
			// The star attempt is the last step, so its dump is the last main-screen one: gold is
			// at 0 and the 20 needed resources are shown as 0 held, and the step is refused.
			string star = GameRun.Last(o, "ui/mainui/main_ui_view MainUIView");
			Assert.Contains("goldLabel: 0", star);
			Assert.Contains("resCount: 0/20 (not enough)", star);
			Assert.Contains("nextForceGrow: Force growth 1.2", star);
			// Corvin's deify tab opens though config/herohuashen has no row for him
			Assert.DoesNotContain("Exception:", o);
		}

		[Fact]
		public void Activating_a_heros_wings_opens_the_wings_screen_where_they_upgrade_to_the_last_level()
		{
			GameRun.Reset();
			// The first show follows activation, which opens the wings screen; the second follows
			// two upgrade taps.
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("wendy"), OpenHero),
				"tap HeroView ClickWings", "wait 15", "tap WingsActivateView ActivateWings", "wait 30", "show",
				"tap HeroWingUpView UpgradeWings", "wait 30", "tap HeroWingUpView UpgradeWings", "wait 30", "show"));
			// The toast from activation; the later checks are kept to the last dump, from which
			// the activation screen is gone.
			Assert.Contains("Wings activated", o);
			Assert.Contains("currWingName: [FFFFFF]Feather Wings Lv1[-]", o);
			string after = GameRun.Last(o, "ui/mainui/main_ui_view MainUIView");
			Assert.DoesNotContain("ui/hero/wings_activate_view", after);
			Assert.Contains("currWingName: [00DE4C]Storm Wings Lv2[-]", after);
			// Lv2 is the last level, so the second UpgradeWings is refused with the message below
			// and the 900 gold is what is left after activating and the single paid upgrade.
			Assert.Contains("goldLabel: 900", after);
			Assert.Contains("Already at the highest level.", after);
		}

		// The server's hero update, in process: a hero it did not have is announced once, and a changed level reaches the
		// handlers with the hero's stats already worked out for it.
		[Fact]
		public void A_hero_update_announces_a_new_hero_once_and_a_level_up_with_its_new_stats()
		{
			InProcess.Ready();
			// the proxies that a hero's stats and the map's refresh read
			foreach (Type t in new[] { typeof(HeroProxy), typeof(MapProxy), typeof(OfficialRankProxy), typeof(GodWeaponProxy), typeof(GuildProxy), typeof(EquipNewProxy), typeof(ItemProxy), typeof(UnchartedProxy) })
				if (t.GetField("instance").GetValue(null) == null) new GameObject(t.Name).AddComponent(t);
			// Gives the map proxy an empty list of instance evaluations before the hero updates,
			// whose refresh reads it, arrive.
			MapProxy.instance.ParsePlayerAllMapInfo(new List<ClientInstanceEvaluation>());
			HeroProxy heroes = HeroProxy.instance;
			int added = 0;
			PropertyData seen = null;
			// Counts announcements; the second update of the same hero must not add to it.
			HeroProxy.AddHeroHandler add = h => added++;
			// Captures the hero's stats at the moment the level handler runs, so the check below
			// shows whether they were worked out before the handlers were raised or only after.
			HeroProxy.SetLevelHandler level = (guid, oldLevel, newLevel, old) => seen = heroes.GetHero(guid).HeroPD;
			// The real PlayerInfo is kept and a blank one put in its place; the finally restores
			// it and removes both handlers even if UpdateHero throws, so later in-process cases
			// see neither.
			PlayerInfo player = GameProxy.instance.PlayerInfo;
			GameProxy.instance.PlayerInfo = new PlayerInfo();
			heroes.addHeroHandler += add;
			heroes.setLevelHandler += level;
			try
			{
				// The same first argument, 24, that GetHero(24) looks up below; the second
				// argument rises from 1 to 2, so the first call adds the hero and the second is
				// the level change.
				heroes.UpdateHero(new HeroInfo(24, 1, 0));
				heroes.UpdateHero(new HeroInfo(24, 2, 0));
			}
			finally
			{
				heroes.addHeroHandler -= add;
				heroes.setLevelHandler -= level;
				GameProxy.instance.PlayerInfo = player;
			}
			// One announcement for two updates of the same hero: the second finds the hero already
			// held.
			Assert.Equal(1, added);
			// the level-up's handler reads the stats worked out for level 2, not the empty ones the server's hero comes with
			Assert.Equal(heroes.GetHero(24).HeroPD.baseHp, seen.baseHp);
		}

		[Fact]
		public void A_hero_combined_from_souls_joins_the_line_up_stays_there_when_the_formation_screen_reopens_and_makes_the_main_heros_bond_active()
		{
			GameRun.Reset();
			// The souls tab's first item is combined into a hero, the formation is shown, the
			// second hero button is tapped, and the formation reopened and shown; OpenHero and a
			// show follow at the end.
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("fern"), "tap MainUIView ClickBag", "wait 30", "tap ItemBagView ClickTag m_listToggle_1", "wait 5",
				"tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)", "wait 5", "tap ItemBagView ClickCombine", "wait 15",
				"tap CombineChipView ClickConfirmCombine", "wait 30", "show", "tap GetHeroView ClickClose", "wait 10", "tap ItemBagView ClickClose", "wait 30",
				"tap MainUIView ClickEmbattle", "wait 15", "show", "tap ArrangeHeroView ClickHero m_T_SelectHeroBtn(Clone)#2", "wait 10",
				"tap ArrangeHeroMainView ClickClose", "wait 30", "tap MainUIView ClickEmbattle", "wait 15", "show",
				"tap ArrangeHeroMainView ClickClose", "wait 30"), GameRun.Concat(OpenHero, "show")));
			Assert.Contains("ui/itembag/get_hero_view GetHeroView", o);
			// IndexOf takes the first formation dump, from before the hero button was tapped, with
			// the combined hero already in the line-up in place of the starting one.
			string first = o.Substring(o.IndexOf("ui/map/arrange_hero_main_view"));
			Assert.Contains("m_lbHeroName: [FFFFFF]Brina[-]", first);
			Assert.DoesNotContain("m_lbHeroName: [FFFFFF]Arden[-]", first);
			// Cut before the hero screen dump that follows, so the checks below see only the
			// reopened formation.
			string reopened = GameRun.Last(o, "ui/map/arrange_hero_main_view");
			reopened = reopened.Substring(0, reopened.IndexOf("ui/hero/hero_view"));
			Assert.Contains("m_lbTheGenerals: Heroes", reopened);
			Assert.DoesNotContain("m_lbHeroName", reopened);
			Assert.DoesNotContain("Put at least one hero", o);
			// Brina in the line-up makes the main hero's bond with her active: attack +10%
			string hero = GameRun.Last(o, "ui/hero/hero_view HeroView");
			Assert.Contains("fateNameList_0: [00DE4C]Sworn Companions[-]", hero);
			// The attack of 112 that the sword case reads before a sword is worn, raised by the
			// bond's 10%: 112 × 1.1 = 123.2, shown as 123.
			Assert.Contains("heroPropertyList_1: 123", hero);
		}

		// A hero combined from souls supports the line-up; the server keeps the support heroes for the next login, after it restarts.
		[Fact]
		public void A_support_hero_is_still_in_the_line_up_after_the_server_restarts()
		{
			GameRun.Reset();
			string[] support = { "tap MainUIView ClickEmbattle", "wait 15", "tap ArrangeHeroMainView ClickTag toggleList_1", "wait 10" };
			// The first run combines the hero from souls and puts it in the support line-up; its
			// server is killed when Play returns.
			GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("gus"), "tap MainUIView ClickBag", "wait 30", "tap ItemBagView ClickTag m_listToggle_1", "wait 5",
				"tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)", "wait 5", "tap ItemBagView ClickCombine", "wait 15", "tap CombineChipView ClickConfirmCombine",
				"wait 30", "tap GetHeroView ClickClose", "wait 10", "tap ItemBagView ClickClose", "wait 30"), GameRun.Concat(support, "tap ArrangeSupportHeroView ClickHero selectHeroButtonViewTemplate(Clone)#2", "wait 10",
				"tap ArrangeSupportHeroView ClickClose", "wait 30")));
			// No Reset between the runs, so the account and what the first server kept in the
			// folders Reset would clear are still there; the login skips creation and Enter goes
			// straight to the main screen, where the first recharge offer is closed.
			string again = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Login("gus"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15"), GameRun.Concat(support, "show")));
			string view = GameRun.Last(again, "ui/map/arrange_hero_main_view");
			// The support power counts the kept support hero, and the combined hero is not in the
			// main line-up, whose names this dump lists.
			Assert.Contains("m_lbSupportPower: Support power 6101", view);
			Assert.DoesNotContain("m_lbHeroName: [FFFFFF]Brina[-]", view);
		}

		[Fact]
		public void Awakening_a_hero_marks_its_row_awakened()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("ada"), "tap MainUIView ClickAwake", "wait 15", "show",
				"tap HeroAwakeView ClickAwake", "wait 15", "show"));
			// Printed by the first show, before the awakening, for a row with no requirements.
			Assert.Contains("progressDesc: 0/0 requirements met", o);
			Assert.Contains("progressDesc: Awakened", GameRun.Last(o, "ui/heroawake/hero_awake_view HeroAwakeView"));
			// the hero's skills with their descriptions (config/skill)
			Assert.Contains("Healing Light: Restores the health of the weakest ally.", o);
		}

		[Fact]
		public void Selling_an_item_from_the_bag_pays_its_price_in_gold()
		{
			GameRun.Reset();
			// Shows follow the opening, the souls tab and the second soul chosen; the first soul
			// is then chosen and sold through the sale screen.
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("sela"), "tap MainUIView ClickBag", "wait 30", "show",
				"tap ItemBagView ClickTag m_listToggle_1", "wait 5", "show", "tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)#2", "wait 5", "show",
				"tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)", "wait 5", "tap ItemBagView ClickSell", "wait 15", "show",
				"tap SaleItemView ClickConfirmSale", "wait 30", "show"));
			Assert.Contains("nameLabel: Soul of Brina", o);
			// its title fits both bags; the first tab (the items) and the second (the souls) each named for what they list
			Assert.Contains("m_listToggle_0: Items\n  m_listToggle_1: Souls", o.Replace("\r", ""));
			Assert.Contains("m_lbTitle: Bag", o);
			Assert.Contains("m_lbCanGain: You will get", GameRun.Last(o, "ui/itembag/sale_item_view"));
			// the bag opens on its first tab, the items, with the first chosen; the second lists the souls
			string[] tabs = o.Split("ui/itembag/item_bag_view ItemBagView");
			// Split at each bag dump: tabs[1] is the dump on opening, tabs[2] the souls tab and
			// tabs[3] the dump after the second soul was chosen. Each is cut at the next "\nui/"
			// so it holds that one screen's lines, which throws if no other screen follows it.
			string opened = tabs[1].Substring(0, tabs[1].IndexOf("\nui/")), souls = tabs[2].Substring(0, tabs[2].IndexOf("\nui/"));
			Assert.Contains("m_lbItemName: Chest of Choice", opened);
			Assert.DoesNotContain("Soul of", opened);
			Assert.Contains("m_lbItemName: Soul of Brina", souls);
			Assert.Contains("Soul of Arden", souls);
			Assert.DoesNotContain("Chest of Choice", souls);
			// Combine is offered for Brina's soul (config/item CanCom), not for Arden's, which no recipe gathers
			Assert.Contains("m_lbChipCombine: Combine", souls);
			string arden = tabs[3].Substring(0, tabs[3].IndexOf("\nui/"));
			Assert.Contains("m_lbItemName: Soul of Arden", arden);
			Assert.DoesNotContain("m_lbChipCombine", arden);
			string after = GameRun.Last(o, "ui/mainui/main_ui_view MainUIView");
			// 1000 gold plus the sold soul's 50; the award screen is up and the sale screen is
			// gone.
			Assert.Contains("goldLabel: 1050", after);
			Assert.Contains("ui/get_award/get_award_view GetAwardView", after);
			Assert.DoesNotContain("ui/itembag/sale_item_view", after);
		}

		[Fact]
		public void Resolving_a_hero_soul_from_the_bag_gives_hero_souls()
		{
			GameRun.Reset();
			// On the souls tab ClickSale opens the recycle reward screen for the chosen soul
			// rather than the sale screen; confirming it resolves the soul.
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("rena"), "tap MainUIView ClickBag", "wait 30", "tap ItemBagView ClickTag m_listToggle_1", "wait 5",
				"tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)", "wait 5", "tap ItemBagView ClickSale", "wait 15", "show",
				"tap RecycleGetRewardView ClickConfimHandler", "wait 30", "show"));
			Assert.Contains("ui/recycle/recycle_get_reward_view RecycleGetRewardView", o);
			string award = GameRun.Last(o, "ui/get_award/get_award_view GetAwardView");
			Assert.Contains("nameLabel: Hero Souls", award);
			Assert.Contains("count: 10", award);
		}

		[Fact]
		public void The_recycle_screen_resolves_the_recruit_tokens_it_adds_into_hero_souls_and_two_heroes_picked_by_hand_into_their_rewards()
		{
			GameRun.Reset();
			// Corvin from his letter, Aldric from the chest of choice
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("rex"), "tap MainUIView ClickBag", "wait 30", "tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)#3",
				"wait 5", "tap ItemBagView ClickUse", "wait 30", "tap GetHeroView ClickClose", "wait 10", "tap ItemBagView ClickClose", "wait 30",
				"tap MainUIView ClickBag", "wait 30", "tap ItemBagView ClickMultiSelect", "wait 20",
				"tap GetSelectAwardView ClickToggleHandler template(Clone)#4", "tap GetSelectAwardView ClickConfimHandler", "wait 30", "tap ItemBagView ClickClose", "wait 30",
				"tap MainUIView ClickRecycleHandler", "wait 30",
				"tap RecycleView ClickToggleHandler toggleList_1", "wait 10", "tap RecycleResViewHeroAndRecruitToken ClickOpenResBagHandler 2", "wait 20",
				"tap SelectItemView SelectHandler 3", "tap SelectItemView CloseHandler", "wait 20", "tap RecycleResViewHeroAndRecruitToken ClickAutoAddHandler", "wait 10", "show",
				"tap RecycleResViewHeroAndRecruitToken ClickRemoveHandler 0", "tap RecycleResViewHeroAndRecruitToken ClickRemoveHandler 2", "wait 10",
				"tap RecycleResViewHeroAndRecruitToken ClickAutoAddHandler", "wait 10",
				"tap RecycleResViewHeroAndRecruitToken ClickResolveHandler", "wait 10", "show", "tap RecycleGetRewardView ClickConfimHandler", "wait 30", "show",
				"tap RecycleResViewHeroAndRecruitToken ClickResolveHandler", "wait 20", "tap SelectItemView SelectHandler 3", "tap SelectItemView SelectHandler 2001",
				"tap SelectItemView CloseHandler", "wait 20", "tap RecycleResViewHeroAndRecruitToken ClickResolveHandler", "wait 20", "show",
				"tap RecycleGetRewardView ClickConfimHandler", "wait 40", "show", "tap RecycleResViewHeroAndRecruitToken ClickResolveHandler", "wait 10", "show"));
			// The recruit token appears once the picker and the auto-add have run.
			Assert.Contains("nameLabel: Recruit Token: Brina", o);
			// Corvin, put in the third slot by hand, stays there when the auto-add puts the token in the first and leaves the second empty
			Assert.Contains("nameLabel: Recruit Token: Brina\n  nameLabel: Corvin", o.Substring(0, o.IndexOf("ui/recycle/recycle_get_reward_view")).Replace("\r", ""));
			// Everything before the last reward screen, so the Last below finds the award from
			// resolving the tokens and not the later one from the heroes.
			string tokens = o.Substring(0, o.LastIndexOf("ui/recycle/recycle_get_reward_view"));
			string award = GameRun.Last(tokens, "ui/get_award/get_award_view GetAwardView");
			Assert.Contains("nameLabel: Hero Souls", award);
			Assert.Contains("count: 40", award);
			Assert.DoesNotContain("not exist eBaseResType", o);
			// the heroes' rewards (config/hero FenjiResult) listed before, then credited; they leave the hero list
			string heroes = GameRun.Last(o, "ui/recycle/recycle_get_reward_view RecycleGetRewardView").Replace("\r", "");
			Assert.Contains("nameLabel: Soul of Corvin\n  count: 10\n  nameLabel: Hero Souls\n  count: 50", heroes);
			// The same lines on the award screen that follows the confirm; the final resolve, with
			// the slots now empty, adds the refusal after it.
			string credited = GameRun.Last(o, "ui/get_award/get_award_view GetAwardView").Replace("\r", "");
			Assert.Contains("nameLabel: Soul of Corvin\n  count: 10\n  nameLabel: Hero Souls\n  count: 50", credited);
			Assert.Contains("Put something in to resolve first.", credited);
			Assert.DoesNotContain("Exception:", o);
		}

		[Fact]
		public void Gold_pouches_used_from_the_bag_all_at_once_through_the_count_picker_give_their_gold()
		{
			GameRun.Reset();
			// the bag's Use opens the count picker for the three pouches; its "+10" stops at the count held
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("pouch"), "tap MainUIView ClickBag", "wait 30",
				"tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)#2", "wait 5", "tap ItemBagView ClickNomalUse", "wait 10",
				"tap SelectNumView ClickAddtionMultipeHandler 10", "show", "tap ItemMultiUseView ClickUseMulti", "wait 30", "show"));
			// The picker's dump from the show right after "+10": with three pouches held the count
			// stops at 3.
			string picker = GameRun.Last(o, "ui/itembag/use_item_single_select_view ItemMultiUseView");
			Assert.Contains("labelName: Gold Pouch", picker);
			Assert.Contains("lbCurrNum: 3", picker);
			string rest = GameRun.Last(o, "ui/mainui/main_ui_view MainUIView").Replace("\r", "");
			// Three pouches at 100 gold each on top of 1000: 1300, matching the 300 gold award; no
			// pouch is left to list.
			Assert.Contains("goldLabel: 1300", rest);
			Assert.DoesNotContain("nameLabel: Gold Pouch", rest);
			Assert.Contains("nameLabel: Gold\n  count: 300", rest);
			// the last pouch used, the bag's info pane closes with its name, count and Use buttons
			string bag = GameRun.Last(o, "ui/itembag/item_bag_view ItemBagView");
			// Checked in the last bag dump, after the final pouch has gone from the bag.
			Assert.DoesNotContain("m_lbItemName: Gold Pouch", bag);
			Assert.DoesNotContain("m_lbItemCount: Owned", bag);
			Assert.DoesNotContain("Exception:", o);
		}

		[Fact]
		public void A_pick_one_chest_from_the_bag_gives_the_chosen_reward()
		{
			GameRun.Reset();
			// both chests at once: the picker's "+10" stops at the two held, each giving the chosen 300 gold
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("chet"), "tap MainUIView ClickBag", "wait 30",
				"tap ItemBagView ClickMultiSelect", "wait 20", "tap GetSelectAwardView ClickToggleHandler template(Clone)#3",
				"tap SelectNumView ClickAddtionMultipeHandler 10", "show", "tap GetSelectAwardView ClickConfimHandler", "wait 30", "show"));
			Assert.Contains("m_lbItemName: Chest of Choice", o);
			// The last picker dump, after "+10": the choice list includes the potion, and the
			// count stops at the two chests held.
			string picker = GameRun.Last(o, "ui/get_award/get_select_award_view GetSelectAwardView");
			Assert.Contains("nameLabel: Exp Potion", picker);
			Assert.Contains("lbCurrNum: 2", picker);
			string after = GameRun.Last(o, "ui/mainui/main_ui_view MainUIView").Replace("\r", "");
			// Two chests at 300 gold each: 1000 + 600 = 1600, one award of 600.
			Assert.Contains("goldLabel: 1600", after);
			Assert.DoesNotContain("nameLabel: Chest of Choice", after);
			Assert.Contains("ui/get_award/get_award_view GetAwardView\n  nameLabel: Gold\n  count: 600", after);
			Assert.DoesNotContain("Exception:", o);
		}

		[Fact]
		public void A_sword_chosen_for_the_heros_empty_weapon_slot_is_worn_adds_its_attack_and_strengthens_for_gold_then_refines_and_reopens()
		{
			GameRun.Reset();
			string o = GameRun.WithFile("settings.json", GameRun.Sword, () => GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("smith"), OpenHero), "show",
				"tap HeroViewNewEquip ClickEquipSoltHandler Weapon HaveBag null", "wait 20", "show", "tap SelectItemView SelectHandler 1", "wait 30", "show",
				"tap HeroViewNewEquip ClickEquipSoltHandler Weapon Have heroEquipList_0", "wait 20", "tap EquipNewStrengthenRefineView ClickToggleHandler toggleList_0",
				"wait 5", "tap EquipNewStrengView EquipStrengHandler", "wait 40", "show",
				// strengthened and refined, its icon's two marks take turns (their manager in the icon's prefab)
				"tap EquipNewStrengthenRefineView ClickToggleHandler toggleList_1", "wait 5", "tap EquipNewRefineView RefineHandler", "wait 120",
				"tap EquipNewView CloseHandler", "wait 10", "tap HeroViewNewEquip ClickEquipSoltHandler Weapon Have heroEquipList_0", "wait 150", "show")));
			// The attack before the sword is worn; it reads 142 once it is on, 112 + 30.
			Assert.Contains("heroPropertyList_1: 112", o);
			Assert.Contains("nameLabel: Iron Sword", GameRun.Last(o, "ui/recycle/select_item_view SelectItemView"));
			// IndexOf 142 finds the first dump after wearing, and the sword's +30 must appear in
			// it or later.
			string worn = o.Substring(o.IndexOf("heroPropertyList_1: 142"));
			Assert.Contains("Attack +30", worn);
			// Split on the main-screen marker: the last piece follows the final show, after the
			// reopen; the one before follows the strengthen's show.
			string[] shows = o.Split("ui/mainui/main_ui_view MainUIView");
			string strengthened = shows[shows.Length - 2];
			// The strengthen cost 50 of the 1000 gold, and the name carries the +1.
			Assert.Contains("goldLabel: 950", strengthened);
			Assert.Contains("currEquipName: Iron Sword +1", strengthened);
			Assert.DoesNotContain("select_item_view", strengthened);
			string reopened = shows[shows.Length - 1];
			// The refine took a further 100, 950 down to 850, and reopening the weapon slot brings
			// the equipment screen back.
			Assert.Contains("goldLabel: 850", reopened);
			Assert.Contains("ui/equipnew/equip_new_view EquipNewView", reopened);
			// the refine's mask is gone once its effect has played
			Assert.DoesNotContain("ui/mask/mask_view", o);
			Assert.DoesNotContain("Exception:", o);
		}

		[Fact]
		public void A_worn_sword_refines_a_worn_mail_adds_its_hp_evolves_and_awakens_for_gold_and_the_mastery_screen_shows_the_refine_goal()
		{
			GameRun.Reset();
			string o = GameRun.WithFile("settings.json", GameRun.Sword, () => GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("forge"), OpenHero),
				"tap HeroViewNewEquip ClickEquipSoltHandler Weapon HaveBag null", "wait 20", "tap SelectItemView SelectHandler 1", "wait 30",
				"tap HeroViewNewEquip ClickEquipSoltHandler Weapon Have heroEquipList_0", "wait 20", "tap EquipNewStrengthenRefineView ClickToggleHandler toggleList_1",
				"wait 5", "tap EquipNewRefineView RefineHandler", "wait 80", "tap EquipNewView CloseHandler", "wait 10",
				"tap HeroViewNewEquip ClickEquipSoltHandler Armor HaveBag null", "wait 20", "tap SelectItemView SelectHandler 3", "wait 30", "show",
				"tap HeroViewNewEquip ClickEquipSoltHandler Armor Have heroEquipList_2", "wait 20", "tap EquipNewStrengthenRefineView ClickToggleHandler toggleList_2",
				"wait 5", "tap EquipNewEvolvedView EvolvedHandler", "wait 40", "tap EquipNewStrengthenRefineView ClickToggleHandler toggleList_3", "wait 5",
				"tap EquipNewAwakeView AwakeHandler", "wait 40", "show", "tap EquipNewView CloseHandler", "wait 10",
				"tap HeroViewNewEquip ClickEquipStrengSystemHandler", "wait 30", "tap EquipNewSystemStrengView ClickToggleEquipRefineHandler toggleList_1", "wait 10", "show")));
			// the mail's HP reaches the hero's 1018
			Assert.Contains("HP +120", o);
			// 1018 base HP plus the mail's 120 = 1138.
			Assert.Contains("heroPropertyList_0: 1138", o);
			string awakened = GameRun.Last(o, "ui/equipnew/equip_new_view EquipNewView");
			Assert.Contains("currEquipName: Dragon Mail", awakened);
			Assert.Contains("currAwakeLevelTitle: Awakened I", awakened);
			Assert.Contains("labelMax: Highest level reached", awakened);
			// 400 of the 1000 gold spent by the sword's refine and the mail's evolve and
			// awakening.
			Assert.Contains("goldLabel: 600", awakened);
			string mastery = GameRun.Last(o, "ui/equipnew/equip_new_streng_system_view EquipNewSystemStrengView").Replace("\r", "");
			// Green [00DE4C] marks a piece that meets the refine goal and red [FF0000] one that
			// does not: the refined sword meets it, the mail does not.
			Assert.Contains("equipName: Iron Sword\n  progressValue: [00DE4C]1/1[-]", mastery);
			Assert.Contains("equipName: Dragon Mail\n  progressValue: [FF0000]0[-]/1", mastery);
			Assert.Contains("currLevel: Refine mastery 0", mastery);
			Assert.Contains("nextLevelTip: Next: every piece refined to 1", mastery);
			Assert.DoesNotContain("Exception:", o);
		}

		[Fact]
		public void The_recycle_screen_resolves_the_equipment_not_worn_into_gold()
		{
			GameRun.Reset();
			string o = GameRun.WithFile("settings.json", GameRun.Sword, () => GameRun.Play(GameRun.Concat(GameRun.Create("rey"), "tap MainUIView ClickRecycleHandler", "wait 30",
				"tap RecycleView ClickToggleHandler toggleList_0", "wait 10", "tap RecycleResViewEquipNew ClickAutoAddHandler", "wait 10",
				"tap RecycleResViewEquipNew ClickResolveHandler", "wait 10", "show", "tap RecycleGetRewardView ClickConfimHandler", "wait 30", "show")));
			Assert.Contains("nameLabel: Iron Helmet", o);
			string after = GameRun.Last(o, "ui/mainui/main_ui_view MainUIView");
			// The unworn pieces that the auto-add puts in resolve into 100 gold: 1000 + 100 =
			// 1100, the award also showing 100.
			Assert.Contains("goldLabel: 1100", after);
			Assert.Contains("nameLabel: Gold\n  count: 100", after.Replace("\r", ""));
		}
	}
}
