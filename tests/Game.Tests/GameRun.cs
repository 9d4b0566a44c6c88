// Runs the stand-in server and the game as the README starts them, the game reading typed lines on standard input.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class GameRun
	{
		static readonly string Dir = AppContext.BaseDirectory;

		// A fresh server (no accounts) and a fresh device (no saved prefs).
		public static void Reset()
		{
			foreach (string d in new[] { "state", "PersistentData" })
				if (Directory.Exists(Path.Combine(Dir, d))) Directory.Delete(Path.Combine(Dir, d), true);
			File.Delete(Path.Combine(Dir, "PlayerPrefs.txt"));
		}

		// Lines that log a new device in with the SDK's desktop window and enter the first server.
		public static string[] Login(string account)
		{
			return new[] { "wait ThirdPartLoginView", "type ThirdPartLoginView usernameInput " + account,
				"tap ThirdPartLoginView ClickConfirm", "wait 90" };
		}

		public const string Enter = "tap LoginView ClickLoginGameHandler";

		// The first recharge that a start's first main screen offers (MainUIView OnStartProc, from the activity list sent with the
		// login), closed: the line after the "wait MainUIView" that follows Enter or the character's creation.
		public const string CloseFirstPay = "tap RechargeFirstPayView ClickClose";

		public static string[] Create(string account)
		{
			return Concat(Login(account), Enter, "wait CreateView", "wait 10", "tap CreateView ClickCreateHandler", "wait MainUIView", CloseFirstPay, "wait 15");
		}

		// Lines that tap through a story of that many lines (its row of config/story): a tap types a line at once (config/global
		// UpSpeed), a second once it is typed goes on to the next line, or closes the story after its last.
		public static string[] Story(int lines)
		{
			var all = new List<string> { "wait StoryView", "wait 2" };
			for (int i = 0; i < lines; i++) all.AddRange(new[] { "tap StoryView ClickScreenHandler", "wait 10", "tap StoryView ClickScreenHandler", "wait 2" });
			return all.ToArray();
		}

		public static string[] Concat(string[] head, params string[] tail)
		{
			var all = new string[head.Length + tail.Length];
			head.CopyTo(all, 0);
			tail.CopyTo(all, head.Length);
			return all;
		}

		// What the output holds from the last time it printed the marker on.
		public static string Last(string output, string marker)
		{
			return output.Substring(output.LastIndexOf(marker));
		}

		// Runs the game from its start to the end of the lines; what it printed.
		public static string Play(params string[] lines)
		{
			return PlayInTurn(lines)[0];
		}

		// Runs the game once for each list of lines, one run after the other, against one server that keeps running
		// between them, so that what one player did is there for the next (what the server keeps in memory too).
		public static string[] PlayInTurn(params string[][] runs)
		{
			return Serve(() => Array.ConvertAll(runs, lines =>
			{
				Process game = Start(lines);
				var err = game.StandardError.ReadToEndAsync();
				return Finish(game, game.StandardOutput.ReadToEnd(), err);
			}));
		}

		// Runs two games at once against one server, for two players online together: the second starts once the first has printed
		// `cue`, the first going on with its lines meanwhile (a `wait` there long enough for what the second does).
		public static string[] PlayAlongside(string[] first, string cue, string[] second)
		{
			return Serve(() =>
			{
				Process one = Start(first);
				var err = one.StandardError.ReadToEndAsync();
				string seen = "", line;
				while (!seen.Contains(cue) && (line = one.StandardOutput.ReadLine()) != null)
					seen += line + "\n";
				var rest = one.StandardOutput.ReadToEndAsync();
				Process two = Start(second);
				var err2 = two.StandardError.ReadToEndAsync();
				string output2 = Finish(two, two.StandardOutput.ReadToEnd(), err2);
				return new[] { Finish(one, seen + rest.Result, err), output2 };
			});
		}

		static string[] Serve(Func<string[]> play)
		{
			Process server = Launch("GameServer.dll");
			try
			{
				string ready;
				while ((ready = server.StandardOutput.ReadLine()) != null && !ready.StartsWith("[game] listening")) { }
				_ = server.StandardOutput.ReadToEndAsync();
				return play();
			}
			finally { server.Kill(true); server.WaitForExit(); }
		}

		// A game started on its lines, quitting after them.
		static Process Start(string[] lines)
		{
			Process game = Launch("Start.dll");
			foreach (string line in lines) game.StandardInput.WriteLine(line);
			game.StandardInput.WriteLine("quit");
			game.StandardInput.Close();
			return game;
		}

		static string Finish(Process game, string output, System.Threading.Tasks.Task<string> err)
		{
			if (!game.WaitForExit(120000)) { game.Kill(true); Assert.Fail("the game did not quit:\n" + output); }
			return output + "\n" + err.Result;
		}

		// Plays with a file beside the program (the game's data, the stand-in's settings) changed for this run only.
		public static T WithFile<T>(string file, Func<string, string> change, Func<T> play)
		{
			string path = Path.Combine(Dir, file), kept = File.ReadAllText(path);
			File.WriteAllText(path, change(kept));
			try { return play(); }
			finally { File.WriteAllText(path, kept); }
		}

		// The stand-in's settings with the character's Iron Sword (301001) from its creation in place of its five fragments, for the
		// plays that use a sword from the start.
		public static string Sword(string settings)
		{
			return settings.Replace(" \"60102\": 5,", "").Replace("\"equips\": [", "\"equips\": [301001, ");
		}

		// Plays with config/global's named cells set to the given values (column, value, column, value...).
		public static T WithGlobal<T>(Func<T> play, params string[] cellsAndValues)
		{
			return WithFile(Path.Combine("Resources", "config", "global.csv"), csv =>
			{
				string[] rows = csv.Split('\n'), names = rows[0].Split(','), cells = rows[1].Split(',');
				for (int i = 0; i < cellsAndValues.Length; i += 2)
					cells[Array.IndexOf(names, cellsAndValues[i])] = cellsAndValues[i + 1];
				rows[1] = string.Join(",", cells);
				return string.Join("\n", rows);
			}, play);
		}

		static Process Launch(string dll)
		{
			var psi = new ProcessStartInfo("dotnet", dll) { WorkingDirectory = Dir, UseShellExecute = false,
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			return Process.Start(psi);
		}
	}
}
