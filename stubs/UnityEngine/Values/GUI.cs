// Part of the stand-in for the Unity engine: the immediate-mode GUI (GUI, GUILayout, GUIStyle, GL, Event); nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUI
	{
		/// <summary>
		/// This stub returns null until a skin is assigned, unlike Unity, which returns its
		/// built-in default skin when none has been set.
		/// </summary>
		public static GUISkin skin { get; set; }

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}
	}

	public class Event
	{
		public static Event current { get; set; }
		public EventType type { get; set; }
	}

	public class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }

		public static bool Button(string text)
		{
			return false;
		}
	}

	public sealed class GL
	{
		public const int LINES = 1;
		public const int TRIANGLES = 4;
		public const int QUADS = 7;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
	}
}
