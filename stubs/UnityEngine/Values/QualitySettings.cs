// Part of the stand-in for the Unity engine: QualitySettings with Unity's default level names, and RenderSettings; both only hold values.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static readonly string[] _names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int _level = 3;

		public static string[] names { get { return (string[])_names.Clone(); } }

		public static int GetQualityLevel()
		{
			return _level;
		}

		public static void SetQualityLevel(int index)
		{
			if (index >= 0 && index < _names.Length)
			{
				_level = index;
			}
		}
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogDensity { get; set; } = 0.01f;
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static Material skybox { get; set; }
	}
}
