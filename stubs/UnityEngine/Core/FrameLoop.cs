// Part of the stand-in for the Unity engine: the frame loop that the host drives (what Unity's player loop does each frame).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class FrameLoop
	{
		// Unity's runtime carries every code page (the game decodes Lua text as code page 949).
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterCodePages()
		{
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		}

		sealed class InvokeEntry
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
			internal float repeat;
			internal bool cancelled;
		}

		sealed class PendingLoad
		{
			internal string name;
			internal bool additive;
			internal AsyncOperation operation;
		}

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<PendingLoad> s_loads = new List<PendingLoad>();
		static readonly ConcurrentDictionary<string, Type> s_types = new ConcurrentDictionary<string, Type>();
		static string s_persistentDataPath;
		static Thread s_mainThread;

		// Where Application.persistentDataPath points: set here, else $UNITY_PERSISTENT_DATA_PATH, else <current dir>/PersistentData.
		public static string PersistentDataPath
		{
			get
			{
				if (!string.IsNullOrEmpty(s_persistentDataPath))
					return s_persistentDataPath;
				string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (!string.IsNullOrEmpty(env))
					return env;
				return Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
			}
			set { s_persistentDataPath = value; }
		}

		// Host side: a root object of the first scene, made before its behaviours are added (a placeholder, as a scene's objects are).
		public static GameObject SceneObject(string name)
		{
			return Placeholders.SceneObject(name);
		}

		// Host side: how a scene the host lays out itself (the first scene) is made again when the code loads it by name.
		public static void SceneLayout(string name, Action layout)
		{
			s_layouts[name] = layout;
		}

		static readonly Dictionary<string, Action> s_layouts = new Dictionary<string, Action>();

		// Set by Application.Quit; Run stops, and the host ends with Quit().
		public static bool QuitRequested { get; set; }

		internal static bool IsMainThread
		{
			get
			{
				Thread main = s_mainThread;
				return main == null || main == Thread.CurrentThread;
			}
		}

		// One frame: time, finished WWW fetches, scene loads, Start, Update, coroutines, Invoke, UnitySendMessage, LateUpdate, end of frame, Destroy.
		public static void Step(float deltaTime = 1f / 30f)
		{
			s_mainThread = Thread.CurrentThread;
			Time.Advance(deltaTime);
			WWW.PublishFetched();
			RunLoads();
			StartFrom(0);
			RunUpdates("Update");
			RunCoroutines(false);
			RunInvokes();
			AndroidJavaStandIn.DeliverQueued();
			RunUpdates("LateUpdate");
			Input.EndFrame();
			RunCoroutines(true);
			RunDestroys();
		}

		// Steps until that much frame time has passed (or Application.Quit is called).
		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float passed = 0f; passed < seconds - 1e-5f && !QuitRequested; passed += deltaTime)
				Step(deltaTime);
		}

		// OnApplicationQuit on every live behaviour.
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_destroyed && mb.m_awoken && mb.m_gameObject.activeInHierarchy)
					Messages.Callback(mb, "OnApplicationQuit");
		}

		// OnApplicationPause(paused) on every live behaviour, as when the app goes to or comes back from the background.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_destroyed && mb.m_awoken && mb.m_gameObject.activeInHierarchy)
					Messages.Callback(mb, "OnApplicationPause", paused);
		}

		// Destroys every object at once and clears time, queues and log callbacks.
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && (object)go.transform.m_parent == null)
					go.DestroyNow();
			s_objects.Clear();
			lock (s_behaviours)
				s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_loads.Clear();
			AndroidJavaStandIn.ResetState();
			Placeholders.Reset();
			Resources.UnloadUnusedAssets();
			Application.ClearLogCallbacks();
			Time.Reset();
			QuitRequested = false;
			s_mainThread = null;
		}

		internal static int BehaviourCount
		{
			get { return s_behaviours.Count; }
		}

		// Start, now, for the live behaviours registered from that index on that have not started.
		internal static void StartFrom(int iFirst)
		{
			MonoBehaviour[] behaviours = Behaviours();
			for (int i = iFirst; i < behaviours.Length; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (!mb.m_destroyed && !mb.m_started && mb.m_live)
				{
					mb.m_started = true;
					Messages.Callback(mb, "Start");
				}
			}
		}

		static void RunUpdates(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_destroyed && mb.m_started && mb.m_live)
					Messages.Callback(mb, message);
		}

		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			s_objects.Remove(go);
		}

		internal static void Register(MonoBehaviour mb)
		{
			lock (s_behaviours)
				s_behaviours.Add(mb);
		}

		internal static void Unregister(MonoBehaviour mb)
		{
			lock (s_behaviours)
				s_behaviours.Remove(mb);
		}

		// The behaviours as they stand. The game's code also adds behaviours from a thread of the pool (a file read's
		// callback, which .NET runs there), while a frame goes through them.
		static MonoBehaviour[] Behaviours()
		{
			lock (s_behaviours)
				return s_behaviours.ToArray();
		}

		// Every GameObject not yet destroyed, in creation order (read only).
		internal static List<GameObject> LiveObjects()
		{
			return s_objects;
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			List<Object> due = new List<Object>();
			s_destroys.RemoveAll(pair =>
			{
				if (pair.Value > Time.time)
					return false;
				due.Add(pair.Key);
				return true;
			});
			foreach (Object obj in due)
				obj.DestroyNow();
		}

		internal static void QueueLoad(string name, bool additive, AsyncOperation operation)
		{
			s_loads.Add(new PendingLoad { name = name, additive = additive, operation = operation });
		}

		// A scene is a root object of its name holding the script class of that name; a plain load first clears the old scene.
		static void RunLoads()
		{
			PendingLoad[] loads = s_loads.ToArray();
			s_loads.Clear();
			foreach (PendingLoad load in loads)
			{
				if (!load.additive)
					foreach (GameObject go in s_objects.ToArray())
						if (!go.m_destroyed && (object)go.transform.m_parent == null && !go.m_dontDestroyOnLoad)
							go.DestroyNow();
				Action layout;
				if (s_layouts.TryGetValue(load.name, out layout))
					layout();
				else
				{
					GameObject root = Placeholders.SceneObject(load.name);
					Type script = FindType(load.name, typeof(MonoBehaviour));
					if (script != null)
					{
						root.AddComponent(script);
						Placeholders.HeldByScene(root, script);
					}
				}
				if (load.operation != null)
					load.operation.m_done = true;
			}
		}

		// A loaded class by name (or full name) derived from baseType, searched in the assemblies that use the engine.
		internal static Type FindType(string name, Type baseType)
		{
			Type found;
			string key = baseType.FullName + ":" + name;
			if (s_types.TryGetValue(key, out found))
				return found;
			foreach (Assembly asm in EngineAssemblies())
				foreach (Type t in TypesOf(asm))
					if ((t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t) && !t.IsAbstract)
					{
						s_types[key] = t;
						return t;
					}
			return null;
		}

		// The engine and every assembly that uses it, loading the ones the loaded ones refer to (a plugin assembly may not be loaded yet).
		internal static List<Assembly> EngineAssemblies()
		{
			Assembly engine = typeof(Object).Assembly;
			string engineName = engine.GetName().Name;
			List<Assembly> result = new List<Assembly>();
			HashSet<string> seen = new HashSet<string>();
			Queue<Assembly> todo = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			while (todo.Count > 0)
			{
				Assembly asm = todo.Dequeue();
				if (asm.IsDynamic || !seen.Add(asm.FullName))
					continue;
				AssemblyName[] refs = asm.GetReferencedAssemblies();
				if (asm != engine && Array.Find(refs, n => n.Name == engineName) == null)
					continue;
				result.Add(asm);
				foreach (AssemblyName n in refs)
				{
					try
					{
						todo.Enqueue(Assembly.Load(n));
					}
					catch (Exception)
					{
					}
				}
			}
			return result;
		}

		internal static Type[] TypesOf(Assembly asm)
		{
			try
			{
				return asm.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return Array.FindAll(e.Types, t => t != null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			s_coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in s_coroutines)
				if (co.m_owner == (object)owner && co.m_root == routine)
					co.Finish();
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines)
				if (co.m_owner == (object)owner)
					co.Finish();
		}

		// Runs the coroutine to its next yield; a yielded IEnumerator runs nested, at once.
		static void Advance(Coroutine co)
		{
			while (!co.m_done)
			{
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, co.m_owner);
					co.Finish();
					return;
				}
				if (co.m_done)
					return;
				if (!more)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0)
						co.Finish();
					continue;
				}
				object wait = top.Current;
				IEnumerator nested = wait as IEnumerator;
				if (nested != null)
				{
					co.m_stack.Push(nested);
					continue;
				}
				co.m_wait = wait;
				co.m_waitFrame = Time.frameCount;
				WaitForSeconds seconds = wait as WaitForSeconds;
				co.m_waitUntil = seconds == null ? 0f : Time.time + seconds.m_seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			object wait = co.m_wait;
			if (wait is WaitForEndOfFrame || Time.frameCount <= co.m_waitFrame)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= co.m_waitUntil;
			if (wait is Coroutine)
				return ((Coroutine)wait).m_done;
			if (wait is IAwaitable)
				return ((IAwaitable)wait).Done;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done)
					continue;
				if (co.m_owner.m_destroyed)
				{
					co.Finish();
					continue;
				}
				if (endOfFrame ? co.m_wait is WaitForEndOfFrame : Ready(co))
					Advance(co);
			}
			s_coroutines.RemoveAll(co => co.m_done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in s_invokes)
				if (e.owner == (object)owner && (method == null || e.method == method))
					e.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in s_invokes)
				if (!e.cancelled && e.owner == (object)owner && (method == null || e.method == method))
					return true;
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (e.cancelled || Time.time < e.at)
					continue;
				if (e.owner.m_destroyed)
				{
					e.cancelled = true;
					continue;
				}
				if (e.repeat > 0f)
					e.at += e.repeat;
				else
					e.cancelled = true;
				MethodInfo m = Messages.Find(e.owner.GetType(), e.method, 0);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else
					Messages.Call(e.owner, m, null);
			}
			s_invokes.RemoveAll(e => e.cancelled);
		}
	}
}
