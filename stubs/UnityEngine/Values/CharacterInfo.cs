// Part of the stand-in for the Unity engine: CharacterInfo, one glyph of a dynamic font (Unity 4 fields).
namespace UnityEngine
{
	public struct CharacterInfo
	{
		public int index;
		public Rect uv;
		public Rect vert;
		public float width;
		public int size;
		public FontStyle style;
		public bool flipped;
	}
}
