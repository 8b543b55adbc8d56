// Stand-in for Unity's Time (engine stand-in: clocks advanced by the Engine's fixed-step frame loop).
namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD, unscaledTimeD;
		static float scale = 1f;

		public static float realtimeSinceStartup => (float)unscaledTimeD;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			timeD = unscaledTimeD = 0;
			scale = 1f;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}
}
