// Stand-in for Unity's Time (engine stand-in: clocks advanced by the Engine's fixed-step frame loop).
namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD, unscaledTimeD, levelLoadTime;
		static float scale = 1f;

		public static float time => (float)timeD;
		public static float unscaledTime => (float)unscaledTimeD;
		public static float realtimeSinceStartup => (float)unscaledTimeD;
		public static float timeSinceLevelLoad => (float)(timeD - levelLoadTime);
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float smoothDeltaTime => deltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime => time;
		public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }
		public static int frameCount { get; internal set; }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;

		internal static void Reset()
		{
			timeD = unscaledTimeD = levelLoadTime = 0;
			scale = 1f;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}
}
