// Part of the stand-in for the Unity engine: Rect, an axis-aligned 2D rectangle from (x, y) with width and height.
using System;

namespace UnityEngine
{
	public struct Rect
	{
		float _x;
		float _y;
		float _width;
		float _height;

		public Rect(float x, float y, float width, float height)
		{
			_x = x;
			_y = y;
			_width = width;
			_height = height;
		}

		public float x { get { return _x; } set { _x = value; } }
		public float y { get { return _y; } set { _y = value; } }
		public float width { get { return _width; } set { _width = value; } }
		public float height { get { return _height; } set { _height = value; } }

		// Setting a min or max edge moves that edge only; the opposite edge stays.
		public float xMin
		{
			get { return _x; }
			set { float max = xMax; _x = value; _width = max - _x; }
		}

		public float yMin
		{
			get { return _y; }
			set { float max = yMax; _y = value; _height = max - _y; }
		}

		public float xMax
		{
			get { return _x + _width; }
			set { _width = value - _x; }
		}

		public float yMax
		{
			get { return _y + _height; }
			set { _height = value - _y; }
		}

		public Vector2 center { get { return new Vector2(_x + _width * 0.5f, _y + _height * 0.5f); } }

		// Min edges inside, max edges outside.
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", _x, _y, _width, _height);
		}
	}
}
