// Runs the stand-in server and the game as the README starts them, the game reading typed lines on standard input.
using System;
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

		public static string[] Create(string account)
		{
			return Concat(Login(account), Enter, "wait CreateView", "wait 10", "tap CreateView ClickCreateHandler", "wait MainUIView", "wait 15");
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
			Process server = Launch("GameServer.dll");
			try
			{
				string ready;
				while ((ready = server.StandardOutput.ReadLine()) != null && !ready.StartsWith("[game] listening")) { }
				_ = server.StandardOutput.ReadToEndAsync();
				var outputs = new string[runs.Length];
				for (int i = 0; i < runs.Length; i++)
				{
					Process game = Launch("Start.dll");
					var err = game.StandardError.ReadToEndAsync();
					foreach (string line in runs[i]) game.StandardInput.WriteLine(line);
					game.StandardInput.WriteLine("quit");
					game.StandardInput.Close();
					string output = game.StandardOutput.ReadToEnd();
					if (!game.WaitForExit(120000)) { game.Kill(true); Assert.Fail("the game did not quit:\n" + output); }
					outputs[i] = output + "\n" + err.Result;
				}
				return outputs;
			}
			finally { server.Kill(true); server.WaitForExit(); }
		}

		// Plays with a file beside the program (the game's data, the stand-in's settings) changed for this run only.
		public static T WithFile<T>(string file, Func<string, string> change, Func<T> play)
		{
			string path = Path.Combine(Dir, file), kept = File.ReadAllText(path);
			File.WriteAllText(path, change(kept));
			try { return play(); }
			finally { File.WriteAllText(path, kept); }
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
