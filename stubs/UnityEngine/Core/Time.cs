// The engine's stand-in: Time, advanced a fixed step per frame by EngineLoop.
namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static float fixedDeltaTime = 0.02f;
		internal static float fixedTime;
		public static int frameCount { get; private set; }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0f ? 0f : value; } }

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			// realtimeSinceStartup grows by the same step as the frame clock in this stub, not by
			// wall-clock time as in Unity.
			realtimeSinceStartup += step;
			deltaTime = step * s_TimeScale;
			time += deltaTime;
		}
	}
}
