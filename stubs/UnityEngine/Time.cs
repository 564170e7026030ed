// Stands in for the Unity engine: Time. Game time advances each Engine.Frame by the real time between frames times timeScale.
namespace UnityEngine
{
	public static class Time
	{
		static double s_Time;
		static double s_UnscaledTime;

		public static float timeScale { get; set; } = 1f;
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return (float)s_Time; } }
		public static double timeAsDouble { get { return s_Time; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static float timeSinceLevelLoad { get { return (float)s_Time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.RealTime; } }
		public static int frameCount { get; private set; }

		/// <summary>Starts a frame that lasted realSeconds (clamped to maximumDeltaTime when measured, as Unity does).</summary>
		internal static void Advance(float realSeconds, bool measured)
		{
			frameCount++;
			unscaledDeltaTime = realSeconds;
			s_UnscaledTime += realSeconds;
			deltaTime = (measured ? Mathf.Min(realSeconds, maximumDeltaTime) : realSeconds) * timeScale;
			s_Time += deltaTime;
		}

		internal static void Clear()
		{
			s_Time = 0;
			s_UnscaledTime = 0;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
