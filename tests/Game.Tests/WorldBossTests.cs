/*
 * Sets the current player to charId 5 and empties the exploit rewards and the boss list before
 * each test, because all the proxies are shared instances. MainUIReminder is true while the boss
 * list holds any boss or a completed reward has not been taken. ShouldShareMyBoss looks for an
 * unshared boss owned by the current player. The leaderboard sets a rank by list type and reads
 * the exploit value from the player's own row.
 */
using System.Collections.Generic;
using System.Text;
using Xunit;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.WorldBoss.Model;

namespace Game.Tests
{
	// The world boss job's state: the bosses found, the exploit rewards to take, the player's ranks, and the main screen's reminder.
	public class WorldBossTests
	{
		const ulong Me = 5;

		public WorldBossTests()
		{
			InProcess.Ready();
			GameProxy.instance.PlayerInfo = new PlayerInfo { charId = Me };
			ExploitRewardProxy.instance.DailyResetExploitRewardInfoDic(new List<ExploitRewardInfo>());
			WorldBossProxy.instance.SetWorldBossInfoList(new List<WorldBossInfo>());
		}

		static WorldBossInfo Boss(ulong owner) =>
			new WorldBossInfo(new RebelArmyBoss { ownerUserId = owner, maxHealth = 10, curHealth = 7, maxHealthBig = 5000000000, name = Encoding.UTF8.GetBytes("Li") });

		static ExploitRewardInfo Reward(uint id, uint complete, uint got) =>
			new ExploitRewardInfo(new ClientQuest { questid = id, complete = complete, isGet = got });

		[Fact]
		public void Boss_TakesTheWideHealthOnlyWhenItIsSent()
		{
			WorldBossInfo b = Boss(1);
			// maxHealthBig is nonzero, so it replaces maxHealth's 10; curHealth stays 7, and the
			// name bytes become discovererName.
			Assert.Equal((5000000000UL, 7UL, "Li", false), (b.maxHealth, b.curHealth, b.discovererName, b.isShared));
		}

		[Fact]
		public void Reminder_ShowsWhileABossIsFoundOrARewardWaits()
		{
			WorldBossProxy bosses = WorldBossProxy.instance;
			var updated = new List<uint>();
			ExploitRewardProxy.instance.updatedExploitRewardHandler = id => updated.Add(id);
			Assert.False(bosses.MainUIReminder);
			ExploitRewardProxy.instance.InitExploitRewardInfoDic(new List<ExploitRewardInfo> { Reward(1, 1, 0), Reward(2, 0, 0) });
			Assert.True(bosses.MainUIReminder);
			// Marking reward 1 taken leaves only reward 2, which is not complete, so the reminder
			// turns off and the handler receives id 1.
			ExploitRewardProxy.instance.UpdateExploitRewardInfo(Reward(1, 1, 1));
			Assert.False(bosses.MainUIReminder);
			Assert.Equal(new uint[] { 1 }, updated);
			bosses.SetWorldBossInfoList(new List<WorldBossInfo> { Boss(6) });
			Assert.True(bosses.MainUIReminder);
			// The handler is cleared so it does not stay on the shared proxy for later tests.
			ExploitRewardProxy.instance.updatedExploitRewardHandler = null;
		}

		[Fact]
		public void Share_AsksOnlyForThePlayersOwnUnsharedBoss()
		{
			WorldBossProxy bosses = WorldBossProxy.instance;
			WorldBossInfo other = Boss(6);
			bosses.SetWorldBossInfoList(new List<WorldBossInfo> { other });
			Assert.False(bosses.ShouldShareMyBoss);
			bosses.SetWorldBossInfoList(new List<WorldBossInfo> { other, Boss(Me) });
			Assert.True(bosses.ShouldShareMyBoss);
			// SetMyBossShared marks only the player's own boss, so the other player's boss stays
			// unshared.
			bosses.SetMyBossShared();
			Assert.False(bosses.ShouldShareMyBoss);
			Assert.False(other.isShared);
		}

		[Fact]
		public void Ranks_SetTheRankOfTheirKindAndTheExploitsFromThePlayersRow()
		{
			WorldBossLeaderboardProxy board = WorldBossLeaderboardProxy.instance;
			board.myHarmRanking = board.myExploitRanking = board.myExploitValue = 0;
			var exploits = new ClientRankList { type = ERankType.ERankType_Exploits, myrank = 4 };
			exploits.items.Add(new ClientRank { charid = 9, value = 900 });
			exploits.items.Add(new ClientRank { charid = Me, value = 120 });
			board.SetRankInfo(exploits);
			// The harm list has no rows, so it sets only myHarmRanking and keeps the exploit value
			// of 120 taken from the player's row in the first list.
			board.SetRankInfo(new ClientRankList { type = ERankType.ERankType_Harm, myrank = 2 });
			Assert.Equal((4u, 120u, 2u), (board.myExploitRanking, board.myExploitValue, board.myHarmRanking));
		}
	}
}
