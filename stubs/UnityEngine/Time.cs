// Stand-in for Unity's UnityEngine.Time: scaled frame time from Engine.Step.
namespace UnityEngine
{
	/// <summary>
	/// A clock that moves only when Advance runs, once per host frame.
	/// </summary>
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			frameCount++;
		}
		internal static void Reset() { timeScale = 1f; deltaTime = time = 0f; frameCount = 0; }
	}
}
