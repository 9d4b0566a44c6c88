// The game's log switch: Log/LogWarning print when enableLog is on, LogError always.
namespace GameBase
{
	public class MDebug
	{
		public static bool enableLog = true;

		public static void Log(object message)
		{
			if (enableLog)
				UnityEngine.Debug.Log(message);
		}

		public static void LogWarning(object message)
		{
			if (enableLog)
				UnityEngine.Debug.LogWarning(message);
		}

		public static void LogError(object message)
		{
			UnityEngine.Debug.LogError(message);
		}
	}
}

namespace Zenlavio
{
	// Zenlavio.* callers write MDebug.Log: the same static members as GameBase.MDebug.
	public class MDebug : GameBase.MDebug
	{
	}
}

// Callers write `using MDebug;`: the namespace holds no types.
namespace MDebug { }
