// Part of the stand-in for the Unity engine: Random, Unity's shared random number source.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random _random = new System.Random();

		// An int from min (inclusive) to max (exclusive); min when they are equal.
		public static int Range(int min, int max)
		{
			if (max < min)
			{
				return max + 1 + _random.Next(min - max);
			}
			return min + _random.Next(max - min);
		}

		// A float from min to max, both inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value
		{
			get { return _random.Next(0x1000001) / (float)0x1000000; }
		}

		public static int seed
		{
			set { _random = new System.Random(value); }
		}
	}
}
