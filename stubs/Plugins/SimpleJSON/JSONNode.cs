// Stand-in for the SimpleJSON library's base node (the game holds JSONClass and JSONData): parsing, escaping, conversions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex]
		{
			get { return null; }
			set { }
		}

		public virtual JSONNode this[string aKey]
		{
			get { return null; }
			set { }
		}

		public virtual string Value
		{
			get { return ""; }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public virtual IEnumerable<JSONNode> Childs
		{
			get { yield break; }
		}

		public virtual void Add(string aKey, JSONNode aItem)
		{
		}

		public virtual JSONNode Remove(string aKey)
		{
			return null;
		}

		public virtual JSONNode Remove(int aIndex)
		{
			return null;
		}

		public virtual JSONNode Remove(JSONNode aNode)
		{
			return aNode;
		}

		public virtual string ToString(string aPrefix)
		{
			return "";
		}

		public override string ToString()
		{
			return ToString("");
		}

		public virtual void Serialize(BinaryWriter aWriter)
		{
		}

		public int AsInt
		{
			get
			{
				int v;
				return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public float AsFloat
		{
			get
			{
				float v;
				// Every As* getter and setter here parses and formats with the invariant culture.
				// SimpleJSON's own conversions use the current culture, so under a culture that
				// writes decimals with a comma a text such as 1.5 reads differently in the two.
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public double AsDouble
		{
			get
			{
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public bool AsBool
		{
			get
			{
				bool v;
				// Any text other than true or false gives false here. SimpleJSON's AsBool gives
				// true for any non-empty value it cannot parse, so a value such as 1 differs.
				return bool.TryParse(Value, out v) && v;
			}
			set { Value = value ? "true" : "false"; }
		}

		public JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		// A JSONLazyCreator (a key that is not there) counts as null.
		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = a is null || a is JSONLazyCreator;
			bool bNull = b is null || b is JSONLazyCreator;
			if (aNull && bNull)
				return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static implicit operator JSONNode(string s)
		{
			return NewData(s);
		}

		public static implicit operator string(JSONNode d)
		{
			return (d == null) ? null : d.Value;
		}

		public static string Escape(string aText)
		{
			if (aText == null)
				return "";
			StringBuilder sb = new StringBuilder(aText.Length + 8);
			foreach (char c in aText)
			{
				switch (c)
				{
				case '\\': sb.Append("\\\\"); break;
				case '"': sb.Append("\\\""); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default:
					if (c < ' ')
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					else
						sb.Append(c);
					break;
				}
			}
			return sb.ToString();
		}

		// Objects become JSONClass, arrays JSONArray, and every value JSONData holding its text
		// (a string without its quotes, a number, true, false or null as written).
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null)
				return null;
			int i = 0;
			SkipSpace(aJSON, ref i);
			if (i >= aJSON.Length)
				return null;
			JSONNode node = ParseValue(aJSON, ref i);
			SkipSpace(aJSON, ref i);
			if (i < aJSON.Length)
				throw new FormatException("JSON: unexpected '" + aJSON[i] + "' at " + i);
			return node;
		}

		private static JSONNode ParseValue(string s, ref int i)
		{
			SkipSpace(s, ref i);
			if (i >= s.Length)
				throw new FormatException("JSON: unexpected end");
			char c = s[i];
			if (c == '{')
			{
				JSONNode obj = NewClass();
				i++;
				SkipSpace(s, ref i);
				if (i < s.Length && s[i] == '}')
				{
					i++;
					return obj;
				}
				while (true)
				{
					SkipSpace(s, ref i);
					if (i >= s.Length || s[i] != '"')
						throw new FormatException("JSON: key expected at " + i);
					string key = ParseString(s, ref i);
					SkipSpace(s, ref i);
					Expect(s, ref i, ':');
					obj.Add(key, ParseValue(s, ref i));
					SkipSpace(s, ref i);
					if (i < s.Length && s[i] == ',')
					{
						i++;
						continue;
					}
					Expect(s, ref i, '}');
					return obj;
				}
			}
			if (c == '[')
			{
				JSONArray arr = new JSONArray();
				i++;
				SkipSpace(s, ref i);
				if (i < s.Length && s[i] == ']')
				{
					i++;
					return arr;
				}
				while (true)
				{
					arr.Add(null, ParseValue(s, ref i));
					SkipSpace(s, ref i);
					if (i < s.Length && s[i] == ',')
					{
						i++;
						continue;
					}
					Expect(s, ref i, ']');
					return arr;
				}
			}
			if (c == '"')
				return NewData(ParseString(s, ref i));
			int start = i;
			while (i < s.Length && s[i] != ',' && s[i] != '}' && s[i] != ']' && s[i] != ':' && !char.IsWhiteSpace(s[i]))
				i++;
			if (i == start)
				throw new FormatException("JSON: unexpected '" + c + "' at " + i);
			return NewData(s.Substring(start, i - start));
		}

		private static string ParseString(string s, ref int i)
		{
			StringBuilder sb = new StringBuilder();
			i++;
			while (true)
			{
				if (i >= s.Length)
					throw new FormatException("JSON: unterminated string");
				char c = s[i++];
				if (c == '"')
					return sb.ToString();
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (i >= s.Length)
					throw new FormatException("JSON: unterminated string");
				char e = s[i++];
				switch (e)
				{
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'u':
					if (i + 4 > s.Length)
						throw new FormatException("JSON: bad \\u escape");
					sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
					i += 4;
					break;
				default: sb.Append(e); break;
				}
			}
		}

		private static void SkipSpace(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		private static void Expect(string s, ref int i, char c)
		{
			if (i >= s.Length || s[i] != c)
				throw new FormatException("JSON: '" + c + "' expected at " + i);
			i++;
		}

		// JSONClass and JSONData are the game's own classes, built in the game's assembly.
		private static Type s_ClassType;
		private static Type s_DataType;

		private static Type GameType(string aName)
		{
			return Type.GetType("SimpleJSON." + aName) ?? Type.GetType("SimpleJSON." + aName + ", Assembly-CSharp", true);
		}

		internal static JSONNode NewClass()
		{
			if (s_ClassType == null)
				s_ClassType = GameType("JSONClass");
			return (JSONNode)Activator.CreateInstance(s_ClassType);
		}

		internal static JSONNode NewData(string aData)
		{
			if (s_DataType == null)
				s_DataType = GameType("JSONData");
			return (JSONNode)Activator.CreateInstance(s_DataType, aData);
		}
	}
}
