// Part of the stand-in for the Unity engine: Screen, the size in pixels of a landscape phone screen (settable by the host).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}
}
