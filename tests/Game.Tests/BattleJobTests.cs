using Xunit;

namespace Game.Tests
{
	// J22 battle hub, J23 campaign stages, J24 challenge copies and J27 crusade, from the main screen.
	public class BattleJobTests
	{
		static string PlayFromHub(string account, params string[] lines)
		{
			GameRun.Reset();
			return GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create(account), "tap MainUIView ClickCopy", "wait 90"), lines));
		}

		[Fact]
		public void The_campaign_button_opens_the_battle_hub()
		{
			string o = PlayFromHub("hana", "show");
			Assert.Contains("ui/map/select_battle_type_view", o);
		}

		[Fact]
		public void A_chapter_of_the_campaign_opens_its_stage_info()
		{
			string o = PlayFromHub("ivo", "tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15", "show",
				"tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15", "show");
			Assert.Contains("m_lbChapterName: The Border Road", o);
			Assert.Contains("ui/map/chapter_info_view ChapterInfoView", o);
			Assert.Contains("m_lbFight: Fight", o);
		}

		[Fact]
		public void The_challenge_copies_sell_one_more_try_and_open_a_copy()
		{
			string o = PlayFromHub("jon", "tap SelectBattleTypeView ClickFunction DailyCopymap", "wait 15", "show",
				"tap SelectChallengeChapterView ClickBuyTimes", "wait 5", "tap ConfimView ClickConfirmBtn", "wait 30", "show",
				"tap SelectChallengeChapterView ClickChapterBtn goChapterTemplate(Clone)", "show");
			Assert.Contains("m_labelActivityName1: Gold Raid", o);
			int before = o.IndexOf("m_TotalRemainTimesLabel: 1/1");
			Assert.True(before >= 0, o);
			Assert.True(o.IndexOf("m_TotalRemainTimesLabel: 2/1") > before, o);
			Assert.Contains("ui/map/chapter_info_view ChapterInfoView", o);
		}

		[Fact]
		public void Resetting_the_crusade_uses_up_the_day_s_reset()
		{
			string o = PlayFromHub("kai", "tap SelectBattleTypeView ClickFunction Crusade", "wait 15", "show",
				"tap CrusadeView ClickResetHandler", "wait 5", "tap SelectView ClickConfirm", "wait 30", "show");
			int before = o.IndexOf("todayCount: Resets left today: 1");
			Assert.True(before >= 0, o);
			Assert.True(o.IndexOf("todayCount: Resets left today: 0") > before, o);
		}
	}
}
