/*
 * Provides the object and leaf-value node types of a JSON tree built on JSONNode, plus JSON.Parse,
 * which forwards to JSONNode.Parse. JSONClass keeps named children in a Dictionary and supports
 * access by key or by position. It produces compact or indented text, and a binary form made of a
 * tag, a count and then each key followed by its child's own Serialize. JSONData holds one value
 * as text and, when serialized, takes its binary tag from the first numeric or boolean type that
 * reproduces that exact text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using System.Linq;

namespace SimpleJSON
{
	public class JSONClass : JSONNode, IEnumerable
	{
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
		public JSONClass() {
			
		}
		/// <summary>
		/// Reading a missing key returns a new JSONLazyCreator tied to this object and key instead
		/// of null or an exception. Setting a key adds it or replaces its value.
		/// </summary>
		public override JSONNode this[string aKey]	{
			get			{
				if (m_Dict.ContainsKey(aKey))			
					return m_Dict[aKey];	
				else				
					return new JSONLazyCreator(this, aKey);
			}
			set	{	
				if (m_Dict.ContainsKey(aKey))					
					m_Dict[aKey] = value;
				else					
					m_Dict.Add(aKey, value);	
			}
		}

		/// <summary>
		/// Position follows Dictionary enumeration order, and ElementAt walks the entries on each
		/// call; an out-of-range read gives null and an out-of-range write is ignored.
		/// </summary>
		public override JSONNode this[int aIndex]		{
			get {
				if (aIndex < 0 || aIndex >= m_Dict.Count)				
					return null;
				string key = m_Dict.ElementAt(aIndex).Key;
				return m_Dict[key];
			}
			set {
				if (aIndex < 0 || aIndex >= m_Dict.Count)				
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict[key] = value; 
			}
		}

		public override int Count		{
			get { return m_Dict.Count; }
		}

		/// <summary>
		/// A null or empty key is replaced by a new GUID string, so the item is still stored
		/// without colliding with an existing entry.
		/// </summary>
		public override void Add(string aKey, JSONNode aItem) {	
			if (!string.IsNullOrEmpty(aKey))
			{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = aItem;
				else
					m_Dict.Add(aKey, aItem);	
			}
			else
				m_Dict.Add(Guid.NewGuid().ToString (), aItem);	
		}
		
		public override JSONNode Remove(string aKey) {
			if (!m_Dict.ContainsKey(aKey)) {
				return null;
			}
			JSONNode tmp = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return tmp;
		}
		
		public override JSONNode Remove(int aIndex) {
			if (aIndex < 0 || aIndex >= m_Dict.Count)			
				return null;
			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}
		
		public override JSONNode Remove(JSONNode aNode) {
			try
			{
				// First throws when no entry holds aNode, and the catch turns that into a null
				// result.
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			}
			catch
			{
				return null;
			}
		}
		
		public override IEnumerable<JSONNode> Childs {
			get {
				foreach(KeyValuePair<string, JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		
		public IEnumerator GetEnumerator() {
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}
		
		public override string ToString() {
			string tmp = "{";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict) {
				// A comma goes before every entry except the first, since the text is just "{"
				// (length 1) until the first entry is added.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\"" + ":" + N.Value.ToString (); 
			}
			tmp += "}";
			return tmp;
		}
	
		public override string ToString(string aPrefix) {
			string tmp = "{ ";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict) {
				if (tmp.Length > 3)
					tmp += ", ";
				// Each entry goes on its own line, indented three spaces past aPrefix, and the
				// child receives that deeper prefix so nested objects indent further.
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + JSONNode.Escape (N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}
		
		public override void Serialize (System.IO.BinaryWriter aWriter) {
			aWriter.Write((byte)JSONBinaryTag.Class);	
			aWriter.Write (m_Dict.Count);
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);			
				m_Dict[K].Serialize(aWriter);
			}
		}
	}
	// End of JSONClass

	public class JSONData : JSONNode {
		private string m_Data;
		public JSONData(string aData) {	m_Data = aData; }
		public JSONData(float aData) {	AsFloat = aData;	}
		public JSONData(double aData) {	AsDouble = aData;	}
		public JSONData(bool aData) {	AsBool = aData;	}
		public JSONData(int aData) {	AsInt = aData;	}
	
		public override string Value {
			get { return m_Data; }
			set { m_Data = value; }
		}
	
		public override string ToString() {
			// The value is always quoted, even when it holds a number or a boolean.
			return "\"" + JSONNode.Escape (m_Data) + "\""; ;
		}
		public override string ToString(string aPrefix) {
			return "\"" + JSONNode.Escape (m_Data) + "\"";
		}
		public override void Serialize (System.IO.BinaryWriter aWriter) {
			var tmp = new JSONData(string.Empty);

			// Tries int, float, double and bool in turn. Each step writes the converted value into
			// a scratch node and compares its text with this node's text, and the first exact
			// match picks the tag; anything else is written as a plain string.
			tmp.AsInt = AsInt;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.IntValue);
				aWriter.Write(AsInt);
				return;
			}
			tmp.AsFloat = AsFloat;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.FloatValue);
				aWriter.Write(AsFloat);
				return;
			}
			
			tmp.AsDouble = AsDouble;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.DoubleValue);
				aWriter.Write(AsDouble);
				return;
			}
			
			tmp.AsBool = AsBool;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.BoolValue);
				aWriter.Write(AsBool);
				return;
			}
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
	// End of JSON
}
