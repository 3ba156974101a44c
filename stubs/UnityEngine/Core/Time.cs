// Part of the stand-in for the Unity engine: Time, advanced by the frame loop.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		internal static float s_time;
		internal static float s_deltaTime;
		internal static int s_frameCount;
		static float s_timeScale = 1f;

		public static float time
		{
			get { return s_time; }
		}

		public static float deltaTime
		{
			get { return s_deltaTime; }
		}

		public static float fixedTime
		{
			get { return s_time; }
		}

		public static int frameCount
		{
			get { return s_frameCount; }
		}

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_clock.Elapsed.TotalSeconds; }
		}

		// One frame of deltaTime real seconds, scaled as Unity scales game time.
		internal static void Advance(float realDelta)
		{
			s_deltaTime = realDelta * s_timeScale;
			s_time += s_deltaTime;
			s_frameCount++;
		}

		internal static void Reset()
		{
			s_time = 0f;
			s_deltaTime = 0f;
			s_frameCount = 0;
			s_timeScale = 1f;
		}
	}
}
