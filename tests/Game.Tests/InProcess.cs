// Creates once, in this test process, the engine objects that the rules under test read (Language without its tables), and runs frames.
using System;
using System.Diagnostics;
using System.Threading;
using GameBase.Language;
using GameBase.Protocol;
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Mail.Model;
using Zenlavio.WorldBoss.Model;

namespace Game.Tests
{
	static class InProcess
	{
		static bool s_Ready;

		public static void Ready()
		{
			if (s_Ready) return;
			s_Ready = true;
			var root = new GameObject("TestRoot");
			root.AddComponent<GameProxy>().enabled = false;
			foreach (Type t in new[] { typeof(Language), typeof(MailProxy), typeof(ProtocolConf), typeof(WorldBossProxy), typeof(ExploitRewardProxy), typeof(WorldBossLeaderboardProxy) })
				root.AddComponent(t);
			EngineLoop.Frame();
		}

		public static bool RunUntil(Func<bool> done, int ms)
		{
			var clock = Stopwatch.StartNew();
			while (!done() && clock.ElapsedMilliseconds < ms) { EngineLoop.Frame(); Thread.Sleep(2); }
			return done();
		}
	}
}
