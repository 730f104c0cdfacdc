// Stand-in for the Unity engine: Time, advanced by the player loop one fixed step of game time a frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
		public static bool inFixedTimeStep { get; internal set; }
	}
}
