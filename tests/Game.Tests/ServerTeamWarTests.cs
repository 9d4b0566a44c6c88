using GameBase.Language;
using UnityEngine;
using Xunit;
using Zenlavio.ServerTeamWar.Model;

namespace Game.Tests
{
	// The win title is the one of the last config/yuanmen row at or below the wins (0 Recruit, 1 Veteran, 10 Champion).
	public class ServerTeamWarTests
	{
		public ServerTeamWarTests()
		{
			InProcess.Ready();
			Language.instance.InitPreCompileLanguage("3_3");
			if (ServerTeamWarProxy.instance == null) new GameObject("ServerTeamWar").AddComponent<ServerTeamWarProxy>();
		}

		[Fact]
		public void WinRank_IsTheLastTitleReached()
		{
			ServerTeamWarProxy p = ServerTeamWarProxy.instance;
			Assert.Equal(new[] { "Recruit", "Veteran", "Champion", "Champion" }, new[] { p.GetWinRank(0), p.GetWinRank(9), p.GetWinRank(10), p.GetWinRank(12) });
		}
	}
}
