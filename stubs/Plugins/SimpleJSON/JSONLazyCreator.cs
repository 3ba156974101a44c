// Stand-in for the SimpleJSON library's placeholder for a missing key.
namespace SimpleJSON
{
	// What an object returns for a key it does not hold. It compares equal to null, reads as an
	// empty value, and when something is assigned to it, it adds that under its key to its parent
	// (a missing parent key is created the same way, so a["x"]["y"] = v makes "x" an object).
	public class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;
		private string m_Key;
		private JSONNode m_Made;

		public JSONLazyCreator(JSONNode aNode, string aKey)
		{
			m_Node = aNode;
			m_Key = aKey;
		}

		private void Set(JSONNode aVal)
		{
			m_Made = aVal;
			m_Node.Add(m_Key, aVal);
		}

		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
			set { Add(aKey, value); }
		}

		public override string Value
		{
			get { return ""; }
			set
			{
				if (m_Made != null)
					m_Made.Value = value;
				else
					Set(NewData(value));
			}
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			if (m_Made == null)
				Set(NewClass());
			m_Made.Add(aKey, aItem);
		}
	}
}
