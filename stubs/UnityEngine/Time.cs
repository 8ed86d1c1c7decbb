// Stand-in for Unity's engine: Time, advanced by a fixed step each frame.
namespace UnityEngine
{
	/// <summary>
	/// Time advances only by fixed steps; realtimeSinceStartup is simulated, not wall-clock.
	/// </summary>
	public static class Time
	{
		static float s_LevelLoadTime;

		public static float time { get; private set; }
		public static float deltaTime { get { return EngineLoop.FrameTime * timeScale; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float step)
		{
			time += step * timeScale;
			realtimeSinceStartup += step;
		}

		internal static void OnLevelLoaded() { s_LevelLoadTime = time; }

		internal static void Reset()
		{
			time = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
			s_LevelLoadTime = 0f;
		}
	}
}
