// Stand-in for the Growthy SDK's string-to-string map proxy (StringStringMap): a plain dictionary the glue reads through its handle.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Growthy
{
	public class StringStringMap
	{
		readonly Dictionary<string, string> _dic = new Dictionary<string, string>();

		public string this[string key]
		{
			get { return _dic[key]; }
			set { _dic[key] = value; }
		}

		public static HandleRef getCPtr(StringStringMap obj)
		{
			return new HandleRef(obj, System.IntPtr.Zero);
		}

		public override string ToString()
		{
			string str = string.Empty;
			foreach (KeyValuePair<string, string> pair in _dic)
				str += (str.Length > 0 ? "&" : string.Empty) + pair.Key + "=" + pair.Value;
			return str;
		}
	}
}
