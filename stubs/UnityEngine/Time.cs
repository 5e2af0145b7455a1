// Stand-in for UnityEngine.Time: frame timing. The host's frames advance it by the step they are given (scaled by
// timeScale for the game clock); realtimeSinceStartup sums the unscaled steps, so runs are repeatable.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; }

		static Time()
		{
			timeScale = 1f;
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
			smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
		}

		internal static void Reset()
		{
			deltaTime = 0f;
			time = 0f;
			frameCount = 0;
			smoothDeltaTime = 0f;
			realtimeSinceStartup = 0f;
			timeScale = 1f;
		}
	}
}
