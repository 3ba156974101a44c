// Part of the stand-in for the Unity engine: script messages (Awake, Update, SendMessage ...) found by name whatever their access.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> s_methods = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

		// The script's own method of that name and argument count, up to MonoBehaviour.
		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			return s_methods.GetOrAdd((type, name, argCount), key =>
			{
				for (Type t = key.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == key.Item2 && !m.IsGenericMethodDefinition && m.GetParameters().Length == key.Item3)
							return m;
				return null;
			});
		}

		internal static bool Callback(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			if (m == null)
				return false;
			Call(mb, m, null);
			return true;
		}

		internal static bool Callback(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name, 1);
			if (m == null)
				return false;
			Call(mb, m, new object[] { arg });
			return true;
		}

		// Calls a message; an exception is logged, as Unity does; a method returning IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try
			{
				result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e, mb);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
				FrameLoop.StartCoroutine(mb, routine);
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool broadcast)
		{
			if (!Deliver(go, name, value, hasValue, broadcast) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static bool Deliver(GameObject go, string name, object value, bool hasValue, bool broadcast)
		{
			if (go.m_destroyed || !go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_destroyed)
					continue;
				object[] args = null;
				MethodInfo m = hasValue ? Find(mb.GetType(), name, 1) : null;
				if (m != null)
				{
					Type p = m.GetParameters()[0].ParameterType;
					if (value == null ? p.IsValueType : !p.IsInstanceOfType(value))
						m = null;
					else
						args = new object[] { value };
				}
				if (m == null)
					m = Find(mb.GetType(), name, 0);
				if (m == null)
					continue;
				received = true;
				Call(mb, m, args);
			}
			if (broadcast)
				foreach (Transform child in go.transform.m_children.ToArray())
					received |= Deliver(child.m_gameObject, name, value, hasValue, true);
			return received;
		}
	}
}
