// Stand-in for the SimpleJSON library's array node.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
	public class JSONArray : JSONNode, IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		// Out of range gives null; setting out of range appends.
		public override JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= m_List.Count)
					return null;
				return m_List[aIndex];
			}
			set
			{
				if (aIndex < 0 || aIndex >= m_List.Count)
					m_List.Add(value);
				else
					m_List[aIndex] = value;
			}
		}

		public override int Count
		{
			get { return m_List.Count; }
		}

		// The key is ignored: an array only appends.
		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}

		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_List.Count)
				return null;
			JSONNode tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}

		public override JSONNode Remove(JSONNode aNode)
		{
			return m_List.Remove(aNode) ? aNode : null;
		}

		public override IEnumerable<JSONNode> Childs
		{
			get { return m_List; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		public override string ToString()
		{
			string tmp = "[";
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0)
					tmp += ", ";
				tmp += m_List[i].ToString();
			}
			return tmp + "]";
		}

		public override string ToString(string aPrefix)
		{
			string tmp = "[ ";
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   " + m_List[i].ToString(aPrefix + "   ");
			}
			return tmp + "\n" + aPrefix + "]";
		}

		// Array tag byte (the game's JSONBinaryTag.Array, 1), Int32 count, then each item's own encoding.
		public override void Serialize(BinaryWriter aWriter)
		{
			aWriter.Write((byte)1);
			aWriter.Write(m_List.Count);
			foreach (JSONNode N in m_List)
				N.Serialize(aWriter);
		}
	}
}
