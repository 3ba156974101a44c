// Part of the stand-in for the Unity engine: PlayerPrefs, kept in one file (PlayerPrefs.json) under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static readonly object s_lock = new object();
		static Store s_store;
		static string s_file;

		// The store of the current persistentDataPath (read again when that path changes).
		static Store Current()
		{
			string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
			if (s_store == null || s_file != file)
			{
				s_file = file;
				s_store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
			}
			return s_store;
		}

		/// <summary>
		/// Each change is written to the file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		static void Write()
		{
			File.WriteAllText(s_file, JsonSerializer.Serialize(s_store));
		}

		public static void SetInt(string key, int value)
		{
			lock (s_lock)
			{
				Store s = Current();
				s.strings.Remove(key);
				s.ints[key] = value;
				Write();
			}
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			lock (s_lock)
			{
				int v;
				return Current().ints.TryGetValue(key, out v) ? v : defaultValue;
			}
		}

		public static void SetString(string key, string value)
		{
			lock (s_lock)
			{
				Store s = Current();
				s.ints.Remove(key);
				s.strings[key] = value;
				Write();
			}
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			lock (s_lock)
			{
				string v;
				return Current().strings.TryGetValue(key, out v) ? v : defaultValue;
			}
		}

		public static void DeleteKey(string key)
		{
			lock (s_lock)
			{
				Store s = Current();
				s.ints.Remove(key);
				s.strings.Remove(key);
				Write();
			}
		}
	}
}
