// Part of the stand-in for the Unity engine: placeholders for the scenes and prefabs that are not written.
// A scene's objects, a blank prefab (an empty .prefab file) and its copies, and every object under them
// are placeholders: they give, blank, the children and components the code looks for, as the layout would hold them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // Unity's serializer honours [NonSerialized]

namespace UnityEngine
{
	internal static class Placeholders
	{
		static readonly List<GameObject> s_scenes = new List<GameObject>();
		[ThreadStatic]
		static List<Type> s_filling;

		// A new root object of a scene: a placeholder, and where a path that matches nothing is made.
		internal static GameObject SceneObject(string name)
		{
			GameObject go = new GameObject(name);
			go.m_placeholder = true;
			s_scenes.Add(go);
			return go;
		}

		internal static void Reset()
		{
			s_scenes.Clear();
		}

		// A blank prefab: an asset object named like its file, holding the game's script named like it, never awake itself.
		internal static GameObject BlankPrefab(string name)
		{
			GameObject go = new GameObject(name);
			FrameLoop.Unregister(go);
			go.m_asset = true;
			go.m_placeholder = true;
			Type script = FrameLoop.FindType(name, typeof(MonoBehaviour)) ?? ScriptEndingWith(name);
			if (script != null)
				go.AddComponent(script);
			return go;
		}

		// The script named like a prefab with a prefix (T3Loading for Loading, Intro03Logo for Logo): the only one whose
		// name ends with the prefab's and that has no blank prefab of its own name.
		static Type ScriptEndingWith(string name)
		{
			Type found = null;
			foreach (System.Reflection.Assembly asm in FrameLoop.EngineAssemblies())
				foreach (Type t in FrameLoop.TypesOf(asm))
					if (t.Name.Length > name.Length && t.Name.EndsWith(name, StringComparison.Ordinal) && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !Resources.PrefabNames().Contains(t.Name))
					{
						if (found != null)
							return null;
						found = t;
					}
			return found;
		}

		// A component type a placeholder can be given: one that AddComponent takes.
		static bool Concrete(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour) && type != typeof(Transform);
		}

		// The component a placeholder lacks, added; null for a type that can't be added.
		internal static Component Supply(GameObject go, Type type)
		{
			return Concrete(type) ? go.AddComponent(type) : null;
		}

		// The child of that name, made blank where missing.
		internal static Transform Child(Transform parent, string name)
		{
			GameObject go = new GameObject(name);
			go.layer = parent.gameObject.layer;
			go.transform.SetParent(parent, false);
			return go.transform;
		}

		// What GameObject.Find makes where nothing matches: the path under the placeholder its first part names, else under the newest scene's object.
		internal static GameObject Make(string[] parts)
		{
			GameObject under = null;
			int first = 0;
			if (parts.Length > 1)
				foreach (GameObject go in FrameLoop.LiveObjects())
					if (go.name == parts[0] && go.IsPlaceholder && go.activeInHierarchy)
					{
						under = go;
						first = 1;
						break;
					}
			for (int i = s_scenes.Count - 1; (object)under == null && i >= 0; i--)
				if (!s_scenes[i].m_destroyed && s_scenes[i].activeInHierarchy)
					under = s_scenes[i];
			if ((object)under == null)
				return null;
			Transform t = under.transform;
			for (int i = first; i < parts.Length; i++)
			{
				Transform next = t.FindChild(parts[i], false);
				if ((object)next == null && MadeByCode(parts[i]))
					return null;
				t = next ?? Child(t, parts[i]);
			}
			return t.gameObject.activeInHierarchy ? t.gameObject : null;
		}

		// An object the code makes itself, which no layout holds and so no lookup makes: a prefab's copy (named like
		// the prefab), a scene (named like a script of the same kind as a scene object's, e.g. a GameScene as SRoot
		// is), or one the code names (new GameObject("x"), go.name = "x").
		static HashSet<string> s_madeByCode;

		static bool MadeByCode(string name)
		{
			if (Resources.PrefabNames().Contains(name))
				return true;
			Type script = FrameLoop.FindType(name, typeof(MonoBehaviour));
			if (script != null)
				foreach (GameObject scene in s_scenes)
					if (!scene.m_destroyed)
						foreach (Component c in scene.m_components)
						{
							Type kind = c.GetType().BaseType;
							if (c is MonoBehaviour && kind.Assembly != typeof(Object).Assembly && kind.IsAssignableFrom(script))
								return true;
						}
			lock (s_scenes)
			{
				if (s_madeByCode == null)
					s_madeByCode = NamesGiven();
				return s_madeByCode.Contains(name);
			}
		}

		// The string constants the game's code passes straight to new GameObject(string) or to the name setter.
		static HashSet<string> NamesGiven()
		{
			HashSet<string> names = new HashSet<string>();
			Dictionary<short, System.Reflection.Emit.OpCode> codes = new Dictionary<short, System.Reflection.Emit.OpCode>();
			foreach (FieldInfo f in typeof(System.Reflection.Emit.OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				System.Reflection.Emit.OpCode code = (System.Reflection.Emit.OpCode)f.GetValue(null);
				codes[code.Value] = code;
			}
			foreach (Assembly asm in FrameLoop.EngineAssemblies())
				if (asm != typeof(Object).Assembly)
					foreach (Type type in FrameLoop.TypesOf(asm))
						foreach (MethodBase m in Methods(type))
						{
							byte[] il = m.GetMethodBody()?.GetILAsByteArray();
							string constant = null;
							for (int i = 0; il != null && i < il.Length;)
							{
								short value = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[i + 1]) : il[i];
								System.Reflection.Emit.OpCode code;
								if (!codes.TryGetValue(value, out code))
									break;
								i += code.Size;
								int token = i + 4 <= il.Length ? BitConverter.ToInt32(il, i) : 0;
								try
								{
									if (code == System.Reflection.Emit.OpCodes.Ldstr)
									{
										constant = m.Module.ResolveString(token);
										i += 4;
										continue;
									}
									if (constant != null && (code == System.Reflection.Emit.OpCodes.Newobj || code == System.Reflection.Emit.OpCodes.Call || code == System.Reflection.Emit.OpCodes.Callvirt))
									{
										MethodBase called = m.Module.ResolveMethod(token);
										if ((called.IsConstructor && called.DeclaringType == typeof(GameObject)) || (called.Name == "set_name" && typeof(Object).IsAssignableFrom(called.DeclaringType)))
											names.Add(constant);
									}
								}
								catch (ArgumentException)
								{
								}
								constant = null;
								i += code.OperandType == System.Reflection.Emit.OperandType.InlineSwitch ? 4 + 4 * token : OperandSize(code.OperandType);
							}
						}
			return names;
		}

		static IEnumerable<MethodBase> Methods(Type type)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (MethodInfo m in type.GetMethods(all))
				yield return m;
			foreach (ConstructorInfo c in type.GetConstructors(all))
				yield return c;
		}

		static int OperandSize(System.Reflection.Emit.OperandType type)
		{
			switch (type)
			{
			case System.Reflection.Emit.OperandType.InlineNone:
				return 0;
			case System.Reflection.Emit.OperandType.ShortInlineBrTarget:
			case System.Reflection.Emit.OperandType.ShortInlineI:
			case System.Reflection.Emit.OperandType.ShortInlineVar:
				return 1;
			case System.Reflection.Emit.OperandType.InlineVar:
				return 2;
			case System.Reflection.Emit.OperandType.InlineI8:
			case System.Reflection.Emit.OperandType.InlineR:
				return 8;
			default:
				return 4;
			}
		}

		// Before its Awake, a component a placeholder gets has its unset references to a GameObject or component set to
		// children named like the fields, and its unset arrays and lists empty, as a prefab's are; its missing art (a
		// renderer's material, an asset that new makes, such as a font or a sprite's atlas, a list of images) is blank.
		// A type already being filled further up is left unset, so that the children end.
		internal static void Fill(Component c)
		{
			Type type = c.GetType();
			Renderer renderer = c as Renderer;
			if (renderer != null && renderer.sharedMaterial == null)
				renderer.sharedMaterial = new Material(Shader.Find(string.Empty));
			if (type.Assembly == typeof(Object).Assembly)
				return;
			if (s_filling == null)
				s_filling = new List<Type>();
			s_filling.Add(type);
			try
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.GetValue(c) != null)
							continue;
						Type ft = f.FieldType;
						if (ft == typeof(GameObject))
							f.SetValue(c, c.transform.Find(f.Name).gameObject);
						else if ((ft == typeof(Transform) || Concrete(ft)) && !s_filling.Exists(ft.IsAssignableFrom))
							f.SetValue(c, c.transform.Find(f.Name).gameObject.GetComponent(ft));
						else if (typeof(Object).IsAssignableFrom(ft) && !typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
							f.SetValue(c, Activator.CreateInstance(ft));
						else if (ft.IsArray && ft.GetArrayRank() == 1)
							f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
							f.SetValue(c, Activator.CreateInstance(ft));
					}
				// A list of images holds one blank image.
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						IList images = f.GetValue(c) as IList;
						Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : null;
						if (images != null && images.Count == 0 && element != null && element.IsAssignableFrom(typeof(Texture2D)) && typeof(Texture).IsAssignableFrom(element))
						{
							if (f.FieldType.IsArray)
								f.SetValue(c, new Texture2D[] { new Texture2D(1, 1) });
							else
								images.Add(new Texture2D(1, 1));
						}
					}
			}
			finally
			{
				s_filling.RemoveAt(s_filling.Count - 1);
			}
		}
	}
}
