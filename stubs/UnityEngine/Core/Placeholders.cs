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

		// A blank prefab: an asset object named like its file, holding the game's script named like it, and the children
		// the code loading it finds by walking them (below), never awake itself.
		internal static GameObject BlankPrefab(string name, string path)
		{
			GameObject go = new GameObject(name);
			FrameLoop.Unregister(go);
			go.m_asset = true;
			go.m_placeholder = true;
			Type script = FrameLoop.FindType(name, typeof(MonoBehaviour)) ?? ScriptEndingWith(name) ?? ScriptLoading(path);
			Component held = script == null ? null : go.AddComponent(script);
			if ((object)held != null)
				held.m_prefabScript = true;
			foreach (string child in Walked(path))
				go.transform.Find(child);
			if (script != null)
				foreach (string child in FoundByScript(script))
					go.transform.Find(child);
			HashSet<string> own;
			if (script != null && s_walkedOwn.TryGetValue(script.Name, out own))
				foreach (string child in own)
					go.transform.Find(child);
			HashSet<string> under;
			if (s_walkedUnder.TryGetValue(path.Replace('\\', '/'), out under) && under.Count > 0)
				go.m_walkedUnder = new List<string>(under);
			return go;
		}

		// The names the game's code looks for among a prefab copy's children by walking them, not by Find (the name its
		// walking helper is given, as AMisc.GetChild(go, "Expire"), or a name it compares a child's with), taken for the
		// prefabs loaded by a path in the same class: nested as the walk goes, from the object the script walks (its own,
		// the copy itself: T3Popup's bg, then bg's btnOK and its first child dfont). Those the code walks from a child
		// of the copy that it finds by path (SRound's PK under Cell0/L, its font1) each such child made holds.
		static Dictionary<string, HashSet<string>> s_walked;
		static Dictionary<string, HashSet<string>> s_walkedUnder;
		// What a script walks from the objects of its own fields (MPGame's _btnPredict.SetText("font2", ...)), by the
		// script's name: held by the blank prefab that holds it, under the children named like those fields.
		static Dictionary<string, HashSet<string>> s_walkedOwn;

		static IEnumerable<string> Walked(string path)
		{
			lock (s_scenes)
			{
				if (s_walked == null)
				{
					s_walked = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
					s_walkedUnder = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
					s_walkedOwn = new Dictionary<string, HashSet<string>>();
					List<MethodBase> walkers = new List<MethodBase>();
					foreach (Assembly asm in Scripts())
						foreach (Type type in FrameLoop.TypesOf(asm))
							foreach (MethodBase m in Methods(type, false))
								if (Array.Exists(m.GetParameters(), p => p.ParameterType == typeof(string)) && Calls(m, "GetChild") && Calls(m, "get_name"))
									walkers.Add(m);
					foreach (Assembly asm in Scripts())
						foreach (Type type in FrameLoop.TypesOf(asm))
						{
							if (type.DeclaringType != null)
								continue;
							List<string> prefabs = new List<string>(), names = new List<string>(), under = new List<string>(), own = new List<string>();
							foreach (Type t in Nested(type))
								foreach (MethodBase m in Methods(t, true))
								{
									bool walks = Calls(m, "GetChild") && Calls(m, "get_name");
									string constant = null;
									foreach ((System.Reflection.Emit.OpCode code, int token) in Instructions(m))
									{
										MethodBase called = constant != null && (code == System.Reflection.Emit.OpCodes.Call || code == System.Reflection.Emit.OpCodes.Callvirt) ? Resolve(() => m.Module.ResolveMethod(token)) : null;
										if (called != null && called.DeclaringType == typeof(Resources) && called.Name == "Load")
											prefabs.Add(constant);
										constant = code == System.Reflection.Emit.OpCodes.Ldstr ? Resolve(() => m.Module.ResolveString(token)) : null;
									}
									if (walks || walkers.Exists(w => Calls(m, w.Name)))
										Walk(m, walkers, walks, names, under, own);
								}
							if (own.Count > 0)
								s_walkedOwn[type.Name] = new HashSet<string>(own);
							foreach (string prefab in prefabs)
							{
								HashSet<string> set;
								if (!s_walked.TryGetValue(prefab, out set))
									s_walked[prefab] = set = new HashSet<string>();
								set.UnionWith(names);
								if (!s_walkedUnder.TryGetValue(prefab, out set))
									s_walkedUnder[prefab] = set = new HashSet<string>();
								set.UnionWith(under);
							}
						}
				}
				HashSet<string> walked;
				return s_walked.TryGetValue(path.Replace('\\', '/'), out walked) ? walked : (IEnumerable<string>)new string[0];
			}
		}

		// What a prefab's script looks up that its layout holds, held by the prefab under its copy: the objects it looks up
		// by a bare name, keeps in a field and hides at once (SCup.PreStart's SeasonBar, shown again with its season tab;
		// one made under the scene instead would stay there hidden, and the next copy's lookup, finding only that inactive
		// object, would give null), and the children it finds by a path from its copy's own name
		// (PopupTimeline.InstantiatePrefab names its copy "PopupTimeline", then finds "PopupTimeline/Popup", a child named
		// like a prefab, which a lookup does not make).
		static IEnumerable<string> FoundByScript(Type script)
		{
			List<string> names = new List<string>();
			foreach (MethodBase m in Methods(script, false))
			{
				List<(System.Reflection.Emit.OpCode code, int token)> il = new List<(System.Reflection.Emit.OpCode, int)>();
				foreach ((System.Reflection.Emit.OpCode code, int token) op in Instructions(m))
					if (op.code != System.Reflection.Emit.OpCodes.Nop)
						il.Add(op);
				for (int i = 0; i + 1 < il.Count; i++)
				{
					// ldstr name, call GameObject.Find
					if (il[i].code != System.Reflection.Emit.OpCodes.Ldstr || !Names(m, il[i + 1], typeof(GameObject), "Find"))
						continue;
					string name = Resolve(() => m.Module.ResolveString(il[i].token));
					if (name == null)
						continue;
					if (name.StartsWith(script.Name + "/"))
						names.Add(name.Substring(script.Name.Length + 1));
					// then stfld field; ldarg.0, ldfld field, ldc.i4.0, callvirt SetActive
					else if (name.IndexOf('/') < 0 && i + 6 < il.Count && il[i + 2].code == System.Reflection.Emit.OpCodes.Stfld && il[i + 4].code == System.Reflection.Emit.OpCodes.Ldfld
						&& il[i + 2].token == il[i + 4].token && Constant(il[i + 5]) == 0 && Names(m, il[i + 6], typeof(GameObject), "SetActive"))
						names.Add(name);
				}
			}
			return names;
		}

		// Whether an instruction calls that type's method of that name.
		static bool Names(MethodBase m, (System.Reflection.Emit.OpCode code, int token) op, Type type, string name)
		{
			if (op.code != System.Reflection.Emit.OpCodes.Call && op.code != System.Reflection.Emit.OpCodes.Callvirt)
				return false;
			MethodBase called = Resolve(() => m.Module.ResolveMethod(op.token));
			return called != null && called.DeclaringType == type && called.Name == name;
		}

		// An object a walk reaches: the copy itself (no parent), one found by path, or a child with the name it was last
		// compared with; a child taken by index is named like the one last compared among its parent's.
		sealed class WalkedChild
		{
			public WalkedChild parent;
			public string name;
			public string last;
			public bool found;
			public bool own;

			public string Path()
			{
				if (parent == null || name == null)
					return parent == null ? string.Empty : null;
				string path = parent.Path();
				return path == null ? null : path.Length == 0 ? name : path + "/" + name;
			}

			public WalkedChild Root()
			{
				return parent == null ? this : parent.Root();
			}
		}

		// The walks of a method, followed through its stack: each name compared with a walked child's (or given to a
		// walking helper) as a path from the object walked, the copy's (names) or a child found by path (under);
		// a name whose walk the method does not show stays at the top, as the walking helpers' do.
		static void Walk(MethodBase m, List<MethodBase> walkers, bool walks, List<string> names, List<string> under, List<string> own)
		{
			WalkedChild self = new WalkedChild();
			List<object> stack = new List<object>();
			Dictionary<int, object> locals = new Dictionary<int, object>();
			Dictionary<int, object> fields = new Dictionary<int, object>();
			object Pop() { object o = stack.Count > 0 ? stack[stack.Count - 1] : null; if (stack.Count > 0) stack.RemoveAt(stack.Count - 1); return o; }
			void Name(object subject, string name)
			{
				WalkedChild w = subject as WalkedChild;
				if (w != null && w.parent != null)
				{
					w.name = w.parent.last = name;
					string path = w.Path();
					if (path != null)
						(w.Root().found ? under : w.Root().own ? own : names).Add(path);
					return;
				}
				names.Add(name);
			}
			foreach ((System.Reflection.Emit.OpCode code, int token) in Instructions(m))
			{
				int local = Local((code, token)), stored = Stored((code, token));
				if (code == System.Reflection.Emit.OpCodes.Ldarg_0)
					stack.Add(m.IsStatic ? null : self);
				else if (code == System.Reflection.Emit.OpCodes.Ldstr)
					stack.Add(Resolve(() => m.Module.ResolveString(token)));
				else if (local >= 0)
					stack.Add(locals.TryGetValue(local, out object value) ? value : null);
				else if (stored >= 0)
					locals[stored] = Pop();
				else if (code == System.Reflection.Emit.OpCodes.Dup)
					stack.Add(stack.Count > 0 ? stack[stack.Count - 1] : null);
				else if (code == System.Reflection.Emit.OpCodes.Ldfld)
				{
					bool bSelf = Pop() == self;
					FieldInfo f = bSelf && !m.IsStatic ? Resolve(() => m.Module.ResolveField(token)) : null;
					if (bSelf && fields.TryGetValue(token, out object value))
						stack.Add(value);
					else if (f != null && f.DeclaringType.IsAssignableFrom(m.DeclaringType) && typeof(MonoBehaviour).IsAssignableFrom(m.DeclaringType) && typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
						stack.Add(new WalkedChild { parent = new WalkedChild { own = true }, name = f.Name });
					else
						stack.Add(null);
				}
				else if (code == System.Reflection.Emit.OpCodes.Stfld)
				{
					object value = Pop();
					if (Pop() == self)
						fields[token] = value;
				}
				else if (code == System.Reflection.Emit.OpCodes.Call || code == System.Reflection.Emit.OpCodes.Callvirt || code == System.Reflection.Emit.OpCodes.Newobj)
				{
					MethodBase called = Resolve(() => m.Module.ResolveMethod(token));
					if (called == null)
					{
						stack.Clear();
						continue;
					}
					object[] args = new object[called.GetParameters().Length + (called.IsStatic || code == System.Reflection.Emit.OpCodes.Newobj ? 0 : 1)];
					for (int i = args.Length - 1; i >= 0; i--)
						args[i] = Pop();
					Type returns = called is MethodInfo info ? info.ReturnType : called.DeclaringType;
					WalkedChild on = args.Length > 0 ? args[0] as WalkedChild : null;
					if (called.Name == "get_transform" || called.Name == "get_gameObject")
						stack.Add(args[0]);
					else if (called.DeclaringType == typeof(Transform) && called.Name == "GetChild")
						stack.Add(on == null ? null : new WalkedChild { parent = on, name = on.last });
					else if (called.Name == "get_name")
						stack.Add(new KeyValuePair<string, object>("name", on));
					else if (walks && called.DeclaringType == typeof(string) && (called.Name == "CompareTo" || called.Name == "op_Equality" || called.Name == "Equals") && args.Length == 2)
					{
						for (int i = 0; i < 2; i++)
							if (args[i] is string name && args[1 - i] is KeyValuePair<string, object> subject)
								Name(subject.Value, name);
						stack.Add(null);
					}
					// A walking helper given the object and a name (AMisc.GetChild(go, "Expire")), or one of a walked object's
					// own, given the name first (_btnPredict.SetText("font2", ...)).
					else if (walkers.Contains(called) && args.Length >= 2 && args[1] is string && (args.Length == 2 || on != null))
					{
						WalkedChild child = new WalkedChild { parent = on };
						Name(on == null ? null : child, (string)args[1]);
						stack.Add(on == null ? null : child);
					}
					else if (returns == typeof(Object) || returns == typeof(GameObject) || returns == typeof(Transform))
						stack.Add(called.Name == "Instantiate" || called.Name == "Load" ? new WalkedChild() : new WalkedChild { found = true });
					else if (returns != typeof(void))
						stack.Add(null);
				}
				else
				{
					string pop = code.StackBehaviourPop.ToString(), push = code.StackBehaviourPush.ToString();
					for (int i = pop == "Pop0" || pop == "Varpop" ? 0 : pop.Split('_').Length; i > 0; i--)
						Pop();
					for (int i = push == "Push0" || push == "Varpush" ? 0 : push.Split('_').Length; i > 0; i--)
						stack.Add(null);
					// Past a jump the stack is as the jump's target finds it: empty at a statement, the other arm of a ?:.
					if (code.FlowControl == System.Reflection.Emit.FlowControl.Branch || code.FlowControl == System.Reflection.Emit.FlowControl.Return || code.FlowControl == System.Reflection.Emit.FlowControl.Throw)
						stack.Clear();
				}
			}
		}

		static IEnumerable<Type> Nested(Type type)
		{
			yield return type;
			foreach (Type nested in type.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
				foreach (Type t in Nested(nested))
					yield return t;
		}

		// Whether a method body calls a method of that name.
		static bool Calls(MethodBase m, string name)
		{
			foreach ((System.Reflection.Emit.OpCode code, int token) in Instructions(m))
				if (code == System.Reflection.Emit.OpCodes.Call || code == System.Reflection.Emit.OpCodes.Callvirt)
				{
					MethodBase called = Resolve(() => m.Module.ResolveMethod(token));
					if (called != null && called.Name == name)
						return true;
				}
			return false;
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

		// For a prefab no script is named like: the script whose own static method loads it by a path it builds from a
		// constant (the folder and the name's start) and a name, and gives it back as that script
		// (SWCContinent.InstantiatePrefab: "Prefab/WChallenge/SWChallenge" + a continent's name).
		static List<(string prefix, Type script)> s_loading;

		static Type ScriptLoading(string path)
		{
			lock (s_scenes)
			{
				if (s_loading == null)
				{
					s_loading = new List<(string, Type)>();
					foreach (Assembly asm in Scripts())
						foreach (Type type in FrameLoop.TypesOf(asm))
							if (typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract)
								foreach (MethodBase m in Methods(type, false))
								{
									if (!m.IsStatic || ((MethodInfo)m).ReturnType != type || !Calls(m, "Load"))
										continue;
									// A constant joined to a name by the next call, which begins the prefab's name past its folder.
									string constant = null;
									foreach ((System.Reflection.Emit.OpCode code, int token) in Instructions(m))
										if (code == System.Reflection.Emit.OpCodes.Ldstr)
											constant = Resolve(() => m.Module.ResolveString(token));
										else if (constant != null && (code == System.Reflection.Emit.OpCodes.Call || code == System.Reflection.Emit.OpCodes.Callvirt))
										{
											MethodBase called = Resolve(() => m.Module.ResolveMethod(token));
											if (called != null && called.DeclaringType == typeof(string) && called.Name == "Concat" && constant.IndexOf('/') > 0 && !constant.EndsWith("/"))
												s_loading.Add((constant, type));
											constant = null;
										}
								}
				}
				path = path.Replace('\\', '/');
				List<(string prefix, Type script)> found = s_loading.FindAll(l => path.Length > l.prefix.Length && path.StartsWith(l.prefix, StringComparison.OrdinalIgnoreCase)
					&& path.IndexOf('/', l.prefix.Length) < 0);
				return found.Count > 0 && found.TrueForAll(l => l.script == found[0].script) ? found[0].script : null;
			}
		}

		// A scene's script that the code reaches only through its static instance, and by no name (SyncTime: no prefab,
		// no string and no other type's code names it, but AiManager.SpentTime shows SyncTime._this): held by the scene
		// whose own code calls a method that reads it (SMatch calls SpentTime), on a child named like it, awake as the
		// scene loads.
		static List<(Type script, HashSet<MethodBase> readers)> s_byInstance;

		internal static void HeldByScene(GameObject scene, Type sceneScript)
		{
			lock (s_scenes)
				if (s_byInstance == null)
					s_byInstance = ReachedByInstance();
			HashSet<MethodBase> called = new HashSet<MethodBase>();
			foreach (MethodBase m in Methods(sceneScript, true))
			{
				called.Add(m);
				foreach ((System.Reflection.Emit.OpCode code, int token) in Instructions(m))
					if (code.OperandType == System.Reflection.Emit.OperandType.InlineMethod)
						called.Add(Resolve(() => m.Module.ResolveMethod(token)));
			}
			foreach ((Type script, HashSet<MethodBase> readers) in s_byInstance)
				if (readers.Overlaps(called))
					scene.transform.Find(script.Name).gameObject.AddComponent(script);
		}

		static List<(Type, HashSet<MethodBase>)> ReachedByInstance()
		{
			Dictionary<Type, (FieldInfo instance, HashSet<MethodBase> readers)> candidates = new Dictionary<Type, (FieldInfo, HashSet<MethodBase>)>();
			const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (Assembly asm in Scripts())
				foreach (Type type in FrameLoop.TypesOf(asm))
					if (typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract && type.BaseType.Assembly == typeof(Object).Assembly && !Resources.PrefabNames().Contains(type.Name))
						foreach (FieldInfo f in type.GetFields(statics))
							if (f.FieldType == type)
								candidates[type] = (f, new HashSet<MethodBase>());
			Dictionary<string, Type> byName = new Dictionary<string, Type>();
			foreach (Type t in candidates.Keys)
				byName[t.Name] = t;
			HashSet<Type> named = new HashSet<Type>();
			foreach (Assembly asm in Scripts())
				foreach (Type type in FrameLoop.TypesOf(asm))
				{
					Type outer = type;
					while (outer.DeclaringType != null)
						outer = outer.DeclaringType;
					foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | statics))
						foreach (Type t in candidates.Keys)
							if (t != outer && Involves(f.FieldType, t))
								named.Add(t);
					foreach (MethodBase m in Methods(type, true))
						foreach ((System.Reflection.Emit.OpCode code, int token) in Instructions(m))
						{
							System.Reflection.Emit.OperandType operand = code.OperandType;
							if (operand == System.Reflection.Emit.OperandType.InlineString)
							{
								Type t;
								if (byName.TryGetValue(Resolve(() => m.Module.ResolveString(token)) ?? string.Empty, out t))
									named.Add(t);
								continue;
							}
							if (operand != System.Reflection.Emit.OperandType.InlineField && operand != System.Reflection.Emit.OperandType.InlineMethod && operand != System.Reflection.Emit.OperandType.InlineType && operand != System.Reflection.Emit.OperandType.InlineTok)
								continue;
							MemberInfo member = Resolve(() => m.Module.ResolveMember(token));
							foreach (KeyValuePair<Type, (FieldInfo instance, HashSet<MethodBase> readers)> c in candidates)
							{
								if (c.Key == outer || member == null)
									continue;
								if (member == c.Value.instance)
								{
									if (code == System.Reflection.Emit.OpCodes.Ldsfld)
										c.Value.readers.Add(m);
								}
								else if (member.DeclaringType == c.Key || (member is Type mentioned && Involves(mentioned, c.Key)) || (member is FieldInfo field && Involves(field.FieldType, c.Key))
									|| (member is MethodInfo method && method.IsGenericMethod && Array.Exists(method.GetGenericArguments(), a => Involves(a, c.Key))))
									named.Add(c.Key);
							}
						}
				}
			List<(Type, HashSet<MethodBase>)> found = new List<(Type, HashSet<MethodBase>)>();
			foreach (KeyValuePair<Type, (FieldInfo instance, HashSet<MethodBase> readers)> c in candidates)
				if (!named.Contains(c.Key) && c.Value.readers.Count > 0)
					found.Add((c.Key, c.Value.readers));
			return found;
		}

		// Whether a type is that one, or an array or generic type of it.
		static bool Involves(Type type, Type t)
		{
			return type == t || (type.HasElementType && Involves(type.GetElementType(), t)) || (type.IsGenericType && Array.Exists(type.GetGenericArguments(), a => Involves(a, t)));
		}

		// A component type a placeholder can be given: one that AddComponent takes.
		static bool Concrete(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour) && type != typeof(Transform);
		}

		// The component a placeholder lacks, added; null for a type that can't be added, but a blank MeshRenderer for the
		// engine's abstract Renderer (the 3D match's objects). As a scene's component has started long before the code
		// finds it, it starts at once, with the components made for its fields, all awake first; those a component being
		// filled gets start with it.
		internal static Component Supply(GameObject go, Type type)
		{
			if (type == typeof(Renderer))
				type = typeof(MeshRenderer);
			if (!Concrete(type))
				return null;
			int iFirst = FrameLoop.BehaviourCount;
			Component c = go.AddComponent(type);
			if (s_filling == null || s_filling.Count == 0)
				FrameLoop.StartFrom(iFirst);
			return c;
		}

		// The child of that name, made blank where missing; under a prefab's copy, holding what its code walks from it.
		internal static Transform Child(Transform parent, string name)
		{
			GameObject go = new GameObject(name);
			go.layer = parent.gameObject.layer;
			go.transform.SetParent(parent, false);
			if (parent.gameObject.m_walkedUnder != null)
				foreach (string walked in parent.gameObject.m_walkedUnder)
					go.transform.Find(walked);
			return go.transform;
		}

		// What GameObject.Find makes where nothing matches: the path under the placeholder its first part names (the newest
		// of that name, as a list's cell the code has just made), else under the newest scene's object.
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
					}
			for (int i = s_scenes.Count - 1; (object)under == null && i >= 0; i--)
				if (!s_scenes[i].m_destroyed && s_scenes[i].activeInHierarchy)
					under = s_scenes[i];
			if ((object)under == null)
				return null;
			Transform t = under.transform;
			bool made = false;
			for (int i = first; i < parts.Length; i++)
			{
				Transform next = t.FindChild(parts[i], false);
				// The code's own objects are not made under a live object; under a part this lookup made, the layout is
				// not known, and its object of that name is made (a list view's "Scroll" under the layout's "Group/List").
				if ((object)next == null && !made && MadeByCode(parts[i]))
					return null;
				made |= (object)next == null;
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
			foreach (Assembly asm in Scripts())
				foreach (Type type in FrameLoop.TypesOf(asm))
					foreach (MethodBase m in Methods(type, true))
					{
						string constant = null;
						foreach ((System.Reflection.Emit.OpCode code, int token) in Instructions(m))
						{
							if (code == System.Reflection.Emit.OpCodes.Ldstr)
							{
								constant = Resolve(() => m.Module.ResolveString(token));
								continue;
							}
							if (constant != null && (code == System.Reflection.Emit.OpCodes.Newobj || code == System.Reflection.Emit.OpCodes.Call || code == System.Reflection.Emit.OpCodes.Callvirt))
							{
								MethodBase called = Resolve(() => m.Module.ResolveMethod(token));
								if (called != null && ((called.IsConstructor && called.DeclaringType == typeof(GameObject)) || (called.Name == "set_name" && typeof(Object).IsAssignableFrom(called.DeclaringType))))
									names.Add(constant);
							}
							constant = null;
						}
					}
			return names;
		}

		// The fields a script's own methods set themselves, so the layout leaves them unset: those they test for null
		// before they store them (if (null == _listView) { _listView = ...; ... }) and those they store from a lookup
		// by path (_listView = GameObject.Find("P3/List").GetComponent<...>()).
		static readonly Dictionary<Type, HashSet<FieldInfo>> s_setWhenUnset = new Dictionary<Type, HashSet<FieldInfo>>();

		static HashSet<FieldInfo> FieldsSetWhenUnset(Type type)
		{
			lock (s_setWhenUnset)
			{
				HashSet<FieldInfo> fields;
				if (s_setWhenUnset.TryGetValue(type, out fields))
					return fields;
				fields = new HashSet<FieldInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodBase m in Methods(t, false))
					{
						List<(System.Reflection.Emit.OpCode code, int token)> il = new List<(System.Reflection.Emit.OpCode, int)>(Instructions(m));
						HashSet<FieldInfo> tested = new HashSet<FieldInfo>();
						for (int i = 0; i + 1 < il.Count; i++)
						{
							if (il[i].code != System.Reflection.Emit.OpCodes.Ldfld && il[i].code != System.Reflection.Emit.OpCodes.Stfld)
								continue;
							FieldInfo f = Resolve(() => m.Module.ResolveField(il[i].token));
							if (f == null)
								continue;
							if (il[i].code == System.Reflection.Emit.OpCodes.Stfld)
							{
								if (tested.Contains(f) || FoundByPath(m, il, i))
									fields.Add(f);
							}
							else if (NullTest(m, il, i + 1))
								tested.Add(f);
						}
					}
				s_setWhenUnset[type] = fields;
				return fields;
			}
		}

		// A store whose value comes, a few instructions before, from GameObject.Find or Transform.Find.
		static bool FoundByPath(MethodBase m, List<(System.Reflection.Emit.OpCode code, int token)> il, int iStore)
		{
			for (int i = iStore - 1; i >= 0 && i >= iStore - 6 && il[i].code != System.Reflection.Emit.OpCodes.Stfld; i--)
				if (il[i].code == System.Reflection.Emit.OpCodes.Call || il[i].code == System.Reflection.Emit.OpCodes.Callvirt)
				{
					MethodBase called = Resolve(() => m.Module.ResolveMethod(il[i].token));
					if (called != null && (called.DeclaringType == typeof(GameObject) || called.DeclaringType == typeof(Transform)) && (called.Name == "Find" || called.Name == "FindChild"))
						return true;
				}
			return false;
		}

		// A value just loaded tested for null: a branch on it, Unity's == or != or bool conversion, after ldnull or not.
		static bool NullTest(MethodBase m, List<(System.Reflection.Emit.OpCode code, int token)> il, int i)
		{
			if (il[i].code.Name.StartsWith("brtrue") || il[i].code.Name.StartsWith("brfalse"))
				return true;
			if (il[i].code == System.Reflection.Emit.OpCodes.Ldnull && i + 1 < il.Count)
				i++;
			if (il[i].code != System.Reflection.Emit.OpCodes.Call)
				return false;
			MethodBase called = Resolve(() => m.Module.ResolveMethod(il[i].token));
			return called != null && (called.Name == "op_Equality" || called.Name == "op_Inequality" || called.Name == "op_Implicit");
		}

		// How far the game's code reaches into a field holding an array or list: one past the largest constant index
		// (an enum's too), or the constant that bounds the loop whose counter indexes it; an element at least where
		// it reads one by another index (a field's value, a counter no count of its own bounds).
		static Dictionary<FieldInfo, int> s_reached;
		// A list the code fills one element for each of another's, in a loop over that one's count (_listData.Add(...)
		// and _listData[i] for i < _listStages.Count): that one holds as many as the code reaches in the list filled.
		static List<(FieldInfo filled, FieldInfo from)> s_inStep;

		static int Reached(FieldInfo field)
		{
			lock (s_setWhenUnset)
			{
				if (s_reached == null)
				{
					s_reached = new Dictionary<FieldInfo, int>();
					s_inStep = new List<(FieldInfo, FieldInfo)>();
					foreach (Assembly asm in Scripts())
						foreach (Type type in FrameLoop.TypesOf(asm))
							foreach (MethodBase m in Methods(type, false))
								Reach(m);
					foreach ((FieldInfo filled, FieldInfo from) in s_inStep)
					{
						int iFilled, iFrom;
						if (s_reached.TryGetValue(filled, out iFilled) && (!s_reached.TryGetValue(from, out iFrom) || iFrom < iFilled))
							s_reached[from] = iFilled;
					}
				}
				int n;
				return s_reached.TryGetValue(field, out n) ? n : 0;
			}
		}

		// Where the rules above leave a list's size unknown and a job reaches further into it: the size the game's code and
		// data imply, one row a field, with the line that implies it; a list of a base type names the class at each index;
		// a list of components the layout wires to the objects of another list of the same class names that list, and
		// holds the components those objects hold.
		static readonly (string strField, int iCount, string[] astrClass, string strOn)[] s_implied =
		{
			// InTrade.SetProbability: if (list.Count == 5), the five cards a trade takes at the most.
			("InTrade._PlayerList", 5, null, null),
			// LoginNet.ResponseEventInfo: for (int j = 0; j < 10; ++j), the ten players of each trade tier that
			// TradeList.Start's loops over _stPlayerlist[3] to [0] place in these.
			("TradeList._listSquadPlayer6", 10, null, null),
			("TradeList._listSquadPlayer7", 10, null, null),
			("TradeList._listSquadPlayer8", 10, null, null),
			("TradeList._listSquadPlayer9", 10, null, null),
			// CardMenuSelect.EfficedentAdapter.SetData: if( 5 < iSize ) iSize = 5, the cards of a row of the release
			// selection (the trade's rows hold three, InTrade.EfficedentAdapter.SetData: if (3 < num2)).
			("CardMenuSelectList._listSquadPlayer", 5, null, null),
			// CardMenuGrowth.SetStatus: for (; i < 4; i++) then _listCardMenuGrowthStat[i] once more, the fifth of its five
			// stats (_aiAbType = new int[] {0, 3, 2, 4, 1}).
			("CardMenuGrowth._listCardMenuGrowthStat", 5, null, null),
			// CardMenuGrowth.SetPosition: SCard._this._iCardMenuGrowthPositionSelect = 15 (a keeper's) then
			// _listCardMenuGrowthPosition[SCard._this._iCardMenuGrowthPositionSelect]: the sixteen positions.
			("CardMenuGrowth._listCardMenuGrowthPosition", 16, null, null),
			// CardMenuEvaluation.SetEvaluation: SetItem(0, _aiEvaluationList[0]) and SetItem(1, _aiEvaluationList[1]), the two
			// evaluations' slots (tags 5891, 5892) that SetItem(int iIndex, ...) fills.
			("CardMenuEvaluation._listEvaluationItemButton", 2, null, null),
			("CardMenuEvaluation._listEvaluationItemTitle", 2, null, null),
			("CardMenuEvaluation._listEvaluationItemDescription", 2, null, null),
			("CardMenuEvaluation._listEvaluationItemCurrencyValue", 2, null, null),
			("CardMenuEvaluation._listEvaluationItemCurrencyType", 2, null, null),
			// CardMenuEvaluation.SetPlayer: iIndex = i * 3 over aiEvaluation's four slots of three (ResponsePlayerEvaluation:
			// for (int i = 0; i < 4; ++i)), a row each, tags 5893 to 5896 (button.iTag - 5893, the slot).
			("CardMenuEvaluation._listEvaluationListBG", 4, null, null),
			("CardMenuEvaluation._listEvaluationListCheck", 4, null, null),
			("CardMenuEvaluation._listEvaluationListButton", 4, null, null),
			("CardMenuEvaluation._listEvaluationListFont1", 4, null, null),
			("CardMenuEvaluation._listEvaluationListFont2", 4, null, null),
			// SquadFieldMoveSub: row._iTeamFormatIdx >= 11 && row._iTeamFormatIdx < 18, then
			// _listBtnSub[listTemp[i]._iTeamFormatIdx - 11]: the bench's seven of the 18-player squad.
			("SquadFieldMoveSub._listBtnSub", 7, null, null),
			// ShopUseItemPlayerCard.OnTouchUp: _iFilterPoten = aFilterPoten[button.iTag-4110] over new int[]{0, 4, 5, 6},
			// the four filter buttons, tags 4110 to 4113.
			("ShopUseItemPlayerCard._listFilter", 4, null, null),
			// ShopUseItemLucky.OnTouchUp: _iSelectBallFirst = button.iTag - 8101 over tags 8101 to 8105, then
			// _listBallShadow[_iSelectBallFirst]: the five balls' shadows (its loops over the balls run to 5).
			("ShopUseItemLucky._listBallShadow", 5, null, null),
			// SCard.OnTouchUp and CardMenu(button.iTag - 8901): 0 (8901, profile) turns the card to its stats, as
			// CardMenuGrowth's own stat tab does; 1 (8902) is the enhancement SCard checks the card's grade for, the
			// power-up and fusion of CardMenuFusion; 2 (8903) keeps the card's side after an upgrade
			// (CardEffectUpgradeTrue), as CardMenuItem's item use turns it itself; 3 (8904) rebuilds the card list when
			// it closes (CardMenuBackAction2) and releases with type 1 (E_REQUEST_RELEASEPLAYER): CardMenuSelect's
			// release selection.
			("SCard._listCardMenu", 4, new[] { "CardMenuGrowth", "CardMenuFusion", "CardMenuItem", "CardMenuSelect" }, null),
			// ScheduleResultBonus.Number(..., listNumber, ...): if (6 < i) { break; } over the digits it writes to
			// listNumber[i], the seven digits of a match's reward in each of the four lists Update hands it.
			("ScheduleResultBonus._listFPNumber", 7, null, null),
			("ScheduleResultBonus._listFPBuffNumber", 7, null, null),
			("ScheduleResultBonus._listDPNumber", 7, null, null),
			("ScheduleResultBonus._listDPBuffNumber", 7, null, null),
			// SSquad.OnTouchUp: case SQUAD_BUTTON_SUBOPTION_TIME_1 to _6, SetTimeIndex(button.iTag - SQUAD_BUTTON_SUBOPTION_TIME_1)
			// over iTimeValue = new int[] { 10, 20, 30, 55, 65, 75 }: the six times; HEALTH_1 to _5 over { 90, 80, 70, 60, 50 },
			// the five fitness levels; POS_1 to _5 over the five _strPosName; POSAB_1 to _5, the grades A to E. Each a
			// button of the auto change set (SquadMenuSubItem.Start: _listTime[i]._obj = this).
			("SquadMenuSubItem._listTime", 6, null, null),
			("SquadMenuSubItem._listHealth", 5, null, null),
			("SquadMenuSubItem._listPos", 5, null, null),
			("SquadMenuSubItem._listPosAB", 5, null, null),
			// SquadMenuStrategy.ChangeMenu: _listButtonMenu[_iSquadMenuStrategyType], the fixed points' tab (7200, ChangeMenu(0))
			// and the tactics' (7201, ChangeMenu(1)), as _listMenuIn holds OverlappingIn and StrategyIn.
			("SquadMenuStrategy._listButtonMenu", 2, null, null),
			// SquadDesignation.doPenaltyKicker: doSelectSquadOfDesignation(findPlayerSquad[i], _listSquadDesignation[9 + i]) for i
			// up to 4, the last of the fourteen slots _aiGroup = new int[] { 1, 3, 2, 7, 4, 4, 5, 5, 6, 6, 7, 7, 7, 7 } groups.
			("SquadDesignation._listSquadDesignation", 14, null, null),
			// SquadDesignation.Init: SquadPlayer squadPlayer = SSquad._this._scrSquadField._listFieldScr[i] for the eleven
			// whose _stPlayer it sets from _listPlayerField[i], as SquadMenuStrategy.InitOverlapping reads
			// _listFieldGo[i].GetComponent<SquadPlayer>() (and takes back the -2 the designation leaves in its _iIndex):
			// the SquadPlayer of each _listFieldGo object.
			("SquadField._listFieldScr", 0, null, "_listFieldGo"),
		};

		// Where one script serves two prefabs and the code hands one of them what the other's fields need: the fields the
		// first prefab's layout does not hold, by prefab and field, with the line that shows it.
		static readonly (string strPrefab, string strField)[] s_unheld =
		{
			// MP2L/MP2R.OnTweenInComplete: a line-up out of a result takes Prefab/Match/CellLineup and
			// CellLineup.Set(stPlayer, null), which reads the match's figures where _fontGoal is set: the plain line-up
			// cell holds none of the result cell's (CellLineupResult) figures.
			("CellLineup", "CellLineup._fontGoal"),
		};

		static bool Unheld(Component c, FieldInfo f)
		{
			return Array.Exists(s_unheld, row => row.strPrefab == c.gameObject.name && row.strField == f.DeclaringType.Name + "." + f.Name);
		}

		static (string strField, int iCount, string[] astrClass, string strOn) Implied(FieldInfo f)
		{
			return Array.Find(s_implied, row => row.strField == f.DeclaringType.Name + "." + f.Name);
		}

		static void Reach(MethodBase m)
		{
			List<(System.Reflection.Emit.OpCode code, int token)> il = new List<(System.Reflection.Emit.OpCode, int)>(Instructions(m));
			for (int i = 0; i + 2 < il.Count; i++)
			{
				// An index that is a constant less a value (_listSort[5 - _iSortType]) reaches as far as the constant; one
				// that is a field's value (_list[_iIndex]) reaches an element at least.
				bool bLess = i + 4 < il.Count && Constant(il[i + 1]) >= 0 && il[i + 3].code == System.Reflection.Emit.OpCodes.Sub && Indexing(m, il[i + 4]);
				bool bField = i + 3 < il.Count && il[i + 1].code == System.Reflection.Emit.OpCodes.Ldarg_0 && il[i + 2].code == System.Reflection.Emit.OpCodes.Ldfld && Indexing(m, il[i + 3]);
				if (il[i].code != System.Reflection.Emit.OpCodes.Ldfld || !(bLess || bField || Indexing(m, il[i + 2])))
					continue;
				FieldInfo f = Resolve(() => m.Module.ResolveField(il[i].token));
				if (f == null || !(f.FieldType.IsArray || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))))
					continue;
				int n = Constant(il[i + 1]) + 1;
				int local = Local(il[i + 1]);
				n = Math.Max(n, Bound(il, local));
				int iLeftOut = local >= 0 ? BoundByCount(m, il, local, f) : -1;
				FieldInfo from = local >= 0 && Adds(m, il, f) ? CountBound(m, il, local) : null;
				if (from != null && from != f)
					s_inStep.Add((f, from));
				if (bField || (local >= 0 && iLeftOut < 0))
					n = Math.Max(n, 1);
				// A loop over all but the last k (i < _list.Count - 1, the last one read apart) reads one only where it
				// holds k + 1.
				if (iLeftOut > 0)
					n = Math.Max(n, iLeftOut + 1);
				// A grid's cell: a local stored from two loops' counters as row * width + column.
				for (int j = 5; local >= 0 && j < il.Count; j++)
					if (Stored(il[j]) == local && il[j - 1].code == System.Reflection.Emit.OpCodes.Add && il[j - 3].code == System.Reflection.Emit.OpCodes.Mul && Constant(il[j - 4]) > 0)
					{
						int iRows = Bound(il, Local(il[j - 5])), iColumns = Bound(il, Local(il[j - 2]));
						if (iRows > 0 && iColumns > 0)
							n = Math.Max(n, (iRows - 1) * Constant(il[j - 4]) + iColumns);
					}
				int known;
				if (n > 0 && (!s_reached.TryGetValue(f, out known) || known < n))
					s_reached[f] = n;
			}
		}

		// The constant a loop tests its counter against (counter, constant, then the branch or comparison), as a count.
		static int Bound(List<(System.Reflection.Emit.OpCode code, int token)> il, int local)
		{
			int n = 0;
			for (int j = 0; local >= 0 && j + 2 < il.Count; j++)
				if (Local(il[j]) == local && Constant(il[j + 1]) >= 0)
				{
					string branch = il[j + 2].code.Name;
					if (branch.StartsWith("blt") || branch.StartsWith("bge") || branch.StartsWith("clt"))
						n = Math.Max(n, Constant(il[j + 1]));
					else if (branch.StartsWith("ble") || branch.StartsWith("bgt") || branch.StartsWith("cgt"))
						n = Math.Max(n, Constant(il[j + 1]) + 1);
				}
			return n;
		}

		// The local an stloc form writes, -1 for any other instruction.
		static int Stored((System.Reflection.Emit.OpCode code, int token) op)
		{
			short v = op.code.Value;
			if (v >= 0x0A && v <= 0x0D)
				return v - 0x0A;
			if (op.code == System.Reflection.Emit.OpCodes.Stloc_S)
				return op.token & 0xFF;
			if (op.code == System.Reflection.Emit.OpCodes.Stloc)
				return op.token & 0xFFFF;
			return -1;
		}

		// A loop whose counter is tested against the field's own count or length (i < _list.Count), which reads no
		// element of an empty one: how many it leaves out at the end (i < _list.Count - 1: 1), -1 for no such loop.
		static int BoundByCount(MethodBase m, List<(System.Reflection.Emit.OpCode code, int token)> il, int local, FieldInfo f)
		{
			int iLeftOut = -1;
			foreach ((FieldInfo field, int iLess) in CountBounds(m, il, local))
				if (field == f)
					iLeftOut = Math.Max(iLeftOut, iLess);
			return iLeftOut;
		}

		// The field whose count or length a loop tests its counter against, null for none.
		static FieldInfo CountBound(MethodBase m, List<(System.Reflection.Emit.OpCode code, int token)> il, int local)
		{
			foreach ((FieldInfo field, int iLess) in CountBounds(m, il, local))
				return field;
			return null;
		}

		// Each test of the counter against a field's count or length (i < _list.Count, i < _list.Count - k): the field,
		// and how many the test leaves out at the end (k, else 0).
		static IEnumerable<(FieldInfo field, int iLess)> CountBounds(MethodBase m, List<(System.Reflection.Emit.OpCode code, int token)> il, int local)
		{
			for (int j = 0; j + 3 < il.Count; j++)
				if (Local(il[j]) == local && il[j + 1].code == System.Reflection.Emit.OpCodes.Ldarg_0 && il[j + 2].code == System.Reflection.Emit.OpCodes.Ldfld)
				{
					MethodBase called = il[j + 3].code == System.Reflection.Emit.OpCodes.Callvirt ? Resolve(() => m.Module.ResolveMethod(il[j + 3].token)) : null;
					if (il[j + 3].code != System.Reflection.Emit.OpCodes.Ldlen && (called == null || called.Name != "get_Count"))
						continue;
					bool bLess = j + 5 < il.Count && Constant(il[j + 4]) > 0 && il[j + 5].code == System.Reflection.Emit.OpCodes.Sub;
					int iToken = il[j + 2].token;
					yield return (Resolve(() => m.Module.ResolveField(iToken)), bLess ? Constant(il[j + 4]) : 0);
				}
		}

		// Whether the method adds to the list the field holds.
		static bool Adds(MethodBase m, List<(System.Reflection.Emit.OpCode code, int token)> il, FieldInfo f)
		{
			bool bLoaded = false;
			foreach ((System.Reflection.Emit.OpCode code, int token) in il)
				if (code == System.Reflection.Emit.OpCodes.Ldfld)
					bLoaded |= Resolve(() => m.Module.ResolveField(token)) == f;
				else if (bLoaded && code == System.Reflection.Emit.OpCodes.Callvirt)
				{
					MethodBase called = Resolve(() => m.Module.ResolveMethod(token));
					if (called != null && called.Name == "Add" && called.DeclaringType == f.FieldType)
						return true;
				}
			return false;
		}

		// An element read or written, or a list's indexer.
		static bool Indexing(MethodBase m, (System.Reflection.Emit.OpCode code, int token) op)
		{
			if (op.code.Name.StartsWith("ldelem") || op.code.Name.StartsWith("stelem"))
				return true;
			if (op.code != System.Reflection.Emit.OpCodes.Callvirt && op.code != System.Reflection.Emit.OpCodes.Call)
				return false;
			MethodBase called = Resolve(() => m.Module.ResolveMethod(op.token));
			return called != null && (called.Name == "get_Item" || called.Name == "set_Item");
		}

		// The value an ldc.i4 form pushes, -1 for any other instruction (or a negative constant).
		static int Constant((System.Reflection.Emit.OpCode code, int token) op)
		{
			short v = op.code.Value;
			if (v >= 0x16 && v <= 0x1E)
				return v - 0x16;
			if (op.code == System.Reflection.Emit.OpCodes.Ldc_I4_S)
				return (sbyte)(op.token & 0xFF);
			if (op.code == System.Reflection.Emit.OpCodes.Ldc_I4)
				return op.token;
			return -1;
		}

		// The local an ldloc form reads, -1 for any other instruction.
		static int Local((System.Reflection.Emit.OpCode code, int token) op)
		{
			short v = op.code.Value;
			if (v >= 0x06 && v <= 0x09)
				return v - 0x06;
			if (op.code == System.Reflection.Emit.OpCodes.Ldloc_S)
				return op.token & 0xFF;
			if (op.code == System.Reflection.Emit.OpCodes.Ldloc)
				return op.token & 0xFFFF;
			return -1;
		}

		static T Resolve<T>(Func<T> resolve) where T : class
		{
			try
			{
				return resolve();
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		static Dictionary<short, System.Reflection.Emit.OpCode> s_codes;

		// A method body's instructions, each with the 4-byte operand that follows it (0 for a shorter one).
		static IEnumerable<(System.Reflection.Emit.OpCode, int)> Instructions(MethodBase m)
		{
			if (s_codes == null)
			{
				Dictionary<short, System.Reflection.Emit.OpCode> codes = new Dictionary<short, System.Reflection.Emit.OpCode>();
				foreach (FieldInfo f in typeof(System.Reflection.Emit.OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					System.Reflection.Emit.OpCode code = (System.Reflection.Emit.OpCode)f.GetValue(null);
					codes[code.Value] = code;
				}
				s_codes = codes;
			}
			byte[] il = m.GetMethodBody()?.GetILAsByteArray();
			for (int i = 0; il != null && i < il.Length;)
			{
				short value = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[i + 1]) : il[i];
				System.Reflection.Emit.OpCode code;
				if (!s_codes.TryGetValue(value, out code))
					yield break;
				i += code.Size;
				int token = i + 4 <= il.Length ? BitConverter.ToInt32(il, i) : 0;
				yield return (code, token);
				i += code.OperandType == System.Reflection.Emit.OperandType.InlineSwitch ? 4 + 4 * token : OperandSize(code.OperandType);
			}
		}

		// The game's scripts: Unity builds them into Assembly-CSharp (and Assembly-CSharp-firstpass).
		static IEnumerable<Assembly> Scripts()
		{
			foreach (Assembly asm in FrameLoop.EngineAssemblies())
				if (asm.GetName().Name.StartsWith("Assembly-CSharp", StringComparison.Ordinal))
					yield return asm;
		}

		static IEnumerable<MethodBase> Methods(Type type, bool constructors)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (MethodInfo m in type.GetMethods(all))
				yield return m;
			if (constructors)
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

		static bool Serializable(Type ft)
		{
			return ft.IsClass && (ft.Attributes & TypeAttributes.Serializable) != 0 && !ft.IsAbstract && ft.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(ft) && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null;
		}

		// A new [Serializable] object as Unity's serializer gives it: no null in it where a [Serializable] class (or an
		// array element of one) is serialized, down to the serializer's depth limit.
		static object NewSerializable(Type type, int iDepth)
		{
			object o = Activator.CreateInstance(type);
			if (iDepth >= 7)
				return o;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))
					continue;
				Type ft = f.FieldType;
				if (Serializable(ft) && f.GetValue(o) == null)
					f.SetValue(o, NewSerializable(ft, iDepth + 1));
				else if (ft.IsArray && ft.GetArrayRank() == 1 && Serializable(ft.GetElementType()) && f.GetValue(o) is Array items)
					for (int i = 0; i < items.Length; i++)
						if (items.GetValue(i) == null)
							items.SetValue(NewSerializable(ft.GetElementType(), iDepth + 1), i);
			}
			return o;
		}

		// Before its Awake, a component a placeholder gets has its unset references to a GameObject or component (but
		// those it sets itself, below) set to children named like the fields, and its unset arrays and lists empty, as a prefab's are; its missing art (a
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
						if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) && (FieldsSetWhenUnset(type).Contains(f) || Unheld(c, f)))
							continue;
						if (ft == typeof(GameObject))
							f.SetValue(c, c.transform.Find(f.Name).gameObject);
						else if ((ft == typeof(Transform) || Concrete(ft)) && !s_filling.Exists(ft.IsAssignableFrom))
							f.SetValue(c, c.transform.Find(f.Name).gameObject.GetComponent(ft));
						else if (typeof(Object).IsAssignableFrom(ft) && !typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
							f.SetValue(c, Activator.CreateInstance(ft));
						// As Unity's serializer does, a field of a [Serializable] class of the game's holds a new one.
						else if (Serializable(ft))
							f.SetValue(c, NewSerializable(ft, 0));
					}
				// Arrays and lists: as many children as the code reaches in them, else empty; a list of images holds one
				// blank image.
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Type ft = f.FieldType;
						Type element = ft.IsArray && ft.GetArrayRank() == 1 ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
						if (element == null || f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))
							continue;
						IList items = f.GetValue(c) as IList;
						bool bReference = element == typeof(GameObject) || element == typeof(Transform) || element == typeof(Renderer) || (Concrete(element) && !s_filling.Exists(element.IsAssignableFrom));
						bool bImage = typeof(Texture).IsAssignableFrom(element) && element.IsAssignableFrom(typeof(Texture2D));
						if (!bReference && !bImage)
						{
							if (items == null)
								f.SetValue(c, ft.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(ft));
							continue;
						}
						int iCount = items == null ? 0 : items.Count;
						if (iCount > 0 && (!ft.IsArray || Array.Exists((object[])items, o => o != null)))
							continue;
						(string strField, int iCount, string[] astrClass, string strOn) implied = Implied(f);
						IList on = implied.strOn == null ? null : t.GetField(implied.strOn, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(c) as IList;
						iCount = bImage ? 1 : on != null ? on.Count : Math.Max(Math.Max(iCount, Reached(f)), implied.iCount);
						if (items == null || ft.IsArray)
							f.SetValue(c, items = ft.IsArray ? Array.CreateInstance(element, iCount) : (IList)Activator.CreateInstance(ft));
						for (int i = 0; i < iCount; i++)
						{
							Type held = implied.astrClass == null ? element : FrameLoop.FindType(implied.astrClass[i], element);
							GameObject go = !bReference ? null : on != null ? (GameObject)on[i] : c.transform.Find(f.Name + i).gameObject;
							object item = !bReference ? new Texture2D(1, 1) : element == typeof(GameObject) ? go : (object)go.GetComponent(held);
							if (ft.IsArray)
								items[i] = item;
							else
								items.Add(item);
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
