// The engine's stand-in: Application (platform, paths, scene loads, quit).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew,
		Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak,
		Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		/// <summary>
		/// Fixed defaults of Android and Chinese that any code may set; in Unity both are read-only
		/// and report the running device.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Chinese;
		public static int targetFrameRate { get; set; } = 30;
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static string persistentDataPath { get { return Dir("PersistentData"); } }
		public static string streamingAssetsPath { get { return Dir("StreamingAssets"); } }

		static string Dir(string name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static void LoadLevel(string name) { EngineLoop.RequestLoad(name); }
		public static void LoadLevel(int index) { EngineLoop.RequestLoad(EngineLoop.SceneName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.RequestLoad(name); }

		/// <summary>
		/// Only prints the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { EngineLoop.QuitRequested = true; }
	}
}
