// Part of the stand-in for the Unity engine: Resources (files under Assets/Resources) and AssetBundle (a zip file whose entries are the assets).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
		static HashSet<string> s_prefabNames;
		static string s_prefabRoot;

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		// "a/b" is a file named b plus one extension in Assets/Resources/a (names match in any case, as on Unity's platforms).
		public static Object Load(string path, Type systemTypeInstance)
		{
			string root = ResourcesFolder();
			if (root == null)
				return null;
			string dir = root;
			string[] parts = path.Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length - 1 && dir != null; i++)
				dir = Entry(Directory.GetDirectories(dir), parts[i]);
			if (dir == null)
				return null;
			string name = parts[parts.Length - 1];
			foreach (string file in Directory.GetFiles(dir))
			{
				string fileName = Path.GetFileName(file);
				if (!string.Equals(Path.GetFileNameWithoutExtension(fileName), name, StringComparison.OrdinalIgnoreCase))
					continue;
				Object asset;
				lock (s_loaded)
				{
					if (!s_loaded.TryGetValue(file, out asset) || asset == null)
					{
						asset = AssetFiles.FromFile(Path.GetFileNameWithoutExtension(fileName), Path.GetExtension(fileName), File.ReadAllBytes(file), path);
						if (asset != null)
							s_loaded[file] = asset;
					}
				}
				if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
					return asset;
			}
			return null;
		}

		// The names of the prefab files under Assets/Resources.
		internal static HashSet<string> PrefabNames()
		{
			string root = ResourcesFolder();
			lock (s_loaded)
			{
				if (s_prefabNames == null || s_prefabRoot != root)
				{
					s_prefabRoot = root;
					s_prefabNames = new HashSet<string>();
					if (root != null)
						foreach (string file in Directory.GetFiles(root, "*.prefab", SearchOption.AllDirectories))
							s_prefabNames.Add(Path.GetFileNameWithoutExtension(file));
				}
				return s_prefabNames;
			}
		}

		// Forgets the loaded assets: the next Load reads the file again.
		public static AsyncOperation UnloadUnusedAssets()
		{
			lock (s_loaded)
				s_loaded.Clear();
			AsyncOperation op = new AsyncOperation();
			op.m_done = true;
			return op;
		}

		static string Entry(string[] paths, string name)
		{
			foreach (string p in paths)
				if (string.Equals(Path.GetFileName(p), name, StringComparison.OrdinalIgnoreCase))
					return p;
			return null;
		}

		// $UNITY_ASSETS_PATH/Resources, else the first Assets/Resources up from the current folder or from the program's folder.
		static string ResourcesFolder()
		{
			string env = Environment.GetEnvironmentVariable("UNITY_ASSETS_PATH");
			if (!string.IsNullOrEmpty(env))
				return Directory.Exists(Path.Combine(env, "Resources")) ? Path.Combine(env, "Resources") : null;
			foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string candidate = Path.Combine(d.FullName, "Assets", "Resources");
					if (Directory.Exists(candidate))
						return candidate;
				}
			return null;
		}
	}

	// What an asset file becomes: text and binary files a TextAsset, images a Texture2D, sounds an AudioClip, an empty prefab a blank prefab, an empty material a blank one; other materials and the like nothing.
	internal static class AssetFiles
	{
		internal static Object FromFile(string name, string extension, byte[] data, string path = null)
		{
			switch (extension.ToLowerInvariant())
			{
			case ".txt":
			case ".bytes":
			case ".json":
			case ".xml":
			case ".csv":
			case ".html":
			case ".htm":
			case ".yaml":
			case ".fnt":
				return new TextAsset(name, data);
			case ".png":
			case ".jpg":
			case ".jpeg":
				Texture2D texture = new Texture2D(2, 2);
				texture.name = name;
				texture.LoadImage(data);
				return texture;
			case ".prefab":
				return data.Length == 0 ? Placeholders.BlankPrefab(name, path ?? name) : null;
			case ".mat":
				if (data.Length > 0)
					return null;
				Material material = new Material(Shader.Find(string.Empty));
				material.name = name;
				return material;
			case ".wav":
			case ".ogg":
			case ".mp3":
				return AudioClip.FromFile(name, data);
			default:
				return null;
			}
		}
	}

	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> _entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		AssetBundle()
		{
		}

		internal static AssetBundle FromBytes(byte[] data)
		{
			AssetBundle bundle = new AssetBundle();
			try
			{
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry entry in zip.Entries)
					{
						if (entry.FullName.EndsWith("/"))
							continue;
						using (Stream s = entry.Open())
						using (MemoryStream m = new MemoryStream())
						{
							s.CopyTo(m);
							bundle._entries[entry.FullName] = m.ToArray();
						}
					}
			}
			catch (InvalidDataException)
			{
				return null;
			}
			return bundle;
		}

		public Object Load(string name)
		{
			return Load(name, typeof(Object));
		}

		// The entry named name (its path or its file name, without extension), as an asset of that type.
		public Object Load(string name, Type type)
		{
			foreach (string entry in _entries.Keys)
			{
				string withoutExtension = Path.ChangeExtension(entry, null);
				if (!string.Equals(withoutExtension, name, StringComparison.OrdinalIgnoreCase) && !string.Equals(Path.GetFileName(withoutExtension), name, StringComparison.OrdinalIgnoreCase))
					continue;
				Object asset = Asset(entry);
				if (asset != null && type.IsInstanceOfType(asset))
					return asset;
			}
			return null;
		}

		public Object[] LoadAll()
		{
			return LoadAll(typeof(Object));
		}

		public Object[] LoadAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (string entry in new List<string>(_entries.Keys))
			{
				Object asset = Asset(entry);
				if (asset != null && type.IsInstanceOfType(asset))
					found.Add(asset);
			}
			return found.ToArray();
		}

		Object Asset(string entry)
		{
			Object asset;
			if (!_loaded.TryGetValue(entry, out asset))
			{
				asset = AssetFiles.FromFile(Path.GetFileNameWithoutExtension(entry), Path.GetExtension(entry), _entries[entry]);
				_loaded[entry] = asset;
			}
			return asset;
		}

		// Frees the bundle; with true, the assets loaded from it are destroyed too.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object asset in _loaded.Values)
					if ((object)asset != null)
						asset.m_destroyed = true;
			_loaded.Clear();
			_entries.Clear();
			m_destroyed = true;
		}
	}
}
