// Part of the stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject; no Java here, calls go to C# classes marked [AndroidJavaStandIn].
// A call with no stand-in does nothing, logs the Java member it stood in for and returns the default.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AndroidJavaStandInAttribute : Attribute
	{
		public AndroidJavaStandInAttribute(string javaClass)
		{
			JavaClass = javaClass;
		}

		public string JavaClass { get; }
	}

	public static class AndroidJNI
	{
		// No Java VM to attach to; 0 is JNI's "ok".
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}

	// The registry of Java-side stand-ins, and the way they answer (UnitySendMessage), as a Java plugin does.
	public static class AndroidJavaStandIn
	{
		static readonly object s_lock = new object();
		static Dictionary<string, Type> s_standIns;
		static readonly Dictionary<string, object> s_shared = new Dictionary<string, object>();
		static readonly ConcurrentQueue<string[]> s_messages = new ConcurrentQueue<string[]>();

		// Queued from any thread; delivered on the next frame as GameObject.Find(objectName).SendMessage(methodName, message).
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			s_messages.Enqueue(new string[] { objectName, methodName, message });
		}

		internal static void DeliverQueued()
		{
			string[] m;
			while (s_messages.TryDequeue(out m))
			{
				GameObject go = GameObject.FindLive(m[0].Split('/'), false, true);
				if (go == null)
					Debug.Log("UnitySendMessage: no object '" + m[0] + "' for " + m[1]);
				else
					go.SendMessage(m[1], m[2]);
			}
		}

		internal static void ResetState()
		{
			string[] m;
			while (s_messages.TryDequeue(out m))
			{
			}
			lock (s_lock)
				s_shared.Clear();
		}

		internal static Type Find(string javaClass)
		{
			lock (s_lock)
			{
				if (s_standIns == null)
				{
					s_standIns = new Dictionary<string, Type>();
					foreach (Assembly asm in FrameLoop.EngineAssemblies())
						foreach (Type t in FrameLoop.TypesOf(asm))
						{
							AndroidJavaStandInAttribute a = t.GetCustomAttribute<AndroidJavaStandInAttribute>(false);
							if (a != null)
								s_standIns[a.JavaClass] = t;
						}
				}
				Type type;
				s_standIns.TryGetValue(javaClass, out type);
				return type;
			}
		}

		// The one instance that static calls on a Java class go to (none for a static C# class).
		internal static object Shared(string javaClass, Type type)
		{
			lock (s_lock)
			{
				object instance;
				if (!s_shared.TryGetValue(javaClass, out instance))
				{
					instance = type.IsAbstract ? null : Activator.CreateInstance(type, true);
					s_shared[javaClass] = instance;
				}
				return instance;
			}
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_className;
		internal readonly Type m_type;
		internal readonly object m_instance;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_className = className;
			m_type = AndroidJavaStandIn.Find(className);
			if (m_type == null)
			{
				Missing("<init>");
				return;
			}
			args = args ?? new object[0];
			// The first constructor whose parameter count matches is used. Unity picks the Java
			// constructor by the signature it builds from the argument types.
			foreach (ConstructorInfo c in m_type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (c.GetParameters().Length == args.Length)
				{
					m_instance = c.Invoke(BindingFlags.DoNotWrapExceptions, null, Arguments(c.GetParameters(), args), null);
					return;
				}
			Missing("<init>");
		}

		internal AndroidJavaObject(string className, Type type, object instance)
		{
			m_className = className;
			m_type = type;
			m_instance = instance;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			bool found;
			object result = Invoke(methodName, args, out found);
			return Result<T>(result, found, methodName);
		}

		/// <summary>
		/// Call and CallStatic share one lookup here, which takes static and instance methods alike
		/// and picks the first one whose parameter count matches. Unity's CallStatic reaches only
		/// static Java methods, Call only instance ones, and both match by argument types.
		/// </summary>
		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			bool found;
			object result = Invoke(methodName, args, out found);
			return Result<T>(result, found, methodName);
		}

		public T Get<T>(string fieldName)
		{
			bool found;
			object result = Read(fieldName, out found);
			return Result<T>(result, found, fieldName);
		}

		public T GetStatic<T>(string fieldName)
		{
			// This reads instance fields and properties as well. Unity's GetStatic reads only a
			// static Java field.
			return Get<T>(fieldName);
		}

		public void Set<T>(string fieldName, T val)
		{
			MemberInfo member = Member(fieldName);
			if (member is FieldInfo)
				((FieldInfo)member).SetValue(((FieldInfo)member).IsStatic ? null : m_instance, val);
			else if (member is PropertyInfo)
				((PropertyInfo)member).SetValue(m_instance, val);
			else
				Missing(fieldName);
		}

		public void SetStatic<T>(string fieldName, T val)
		{
			Set(fieldName, val);
		}

		/// <summary>
		/// This does nothing here, whereas Unity's Dispose frees the reference to the Java object.
		/// </summary>
		public void Dispose()
		{
		}

		void Missing(string member)
		{
			// Unity would throw an AndroidJavaException where the Java class or member cannot be
			// found. Here the call only logs, and the caller gets a default value.
			Debug.Log("AndroidJava: " + m_className + "." + member + " stood in by nothing");
		}

		void Invoke(string methodName, object[] args)
		{
			bool found;
			Invoke(methodName, args, out found);
			if (!found)
				Missing(methodName);
		}

		object Invoke(string methodName, object[] args, out bool found)
		{
			found = false;
			if (m_type == null)
				return null;
			args = args ?? new object[0];
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			foreach (MethodInfo m in m_type.GetMethods(all))
			{
				if (m.Name != methodName || m.IsGenericMethodDefinition || m.GetParameters().Length != args.Length || (!m.IsStatic && m_instance == null))
					continue;
				found = true;
				return m.Invoke(m.IsStatic ? null : m_instance, BindingFlags.DoNotWrapExceptions, null, Arguments(m.GetParameters(), args), null);
			}
			return null;
		}

		MemberInfo Member(string name)
		{
			if (m_type == null)
				return null;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			FieldInfo f = m_type.GetField(name, all);
			if (f != null && (f.IsStatic || m_instance != null))
				return f;
			PropertyInfo p = m_type.GetProperty(name, all);
			if (p != null && (p.GetMethod == null || p.GetMethod.IsStatic || m_instance != null))
				return p;
			return null;
		}

		object Read(string name, out bool found)
		{
			MemberInfo member = Member(name);
			found = member != null;
			if (member is FieldInfo)
				return ((FieldInfo)member).GetValue(((FieldInfo)member).IsStatic ? null : m_instance);
			if (member is PropertyInfo)
				return ((PropertyInfo)member).GetValue(m_instance);
			return null;
		}

		// Java objects passed in reach the stand-in as its own objects unless it asks for AndroidJavaObject; numbers convert.
		static object[] Arguments(ParameterInfo[] parameters, object[] args)
		{
			object[] result = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				Type p = parameters[i].ParameterType;
				object a = args[i];
				if (a is AndroidJavaObject && !p.IsInstanceOfType(a))
					a = ((AndroidJavaObject)a).m_instance;
				else if (a != null && !p.IsInstanceOfType(a) && a is IConvertible && (p.IsPrimitive || p == typeof(string)))
					a = Convert.ChangeType(a, p);
				result[i] = a;
			}
			return result;
		}

		T Result<T>(object result, bool found, string member)
		{
			if (!found)
			{
				Missing(member);
				if (typeof(T) == typeof(AndroidJavaObject))
					return (T)(object)new AndroidJavaObject(m_className + "." + member, null, null);
				return default(T);
			}
			if (result == null)
				return default(T);
			if (result is T)
				return (T)result;
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				AndroidJavaStandInAttribute a = result.GetType().GetCustomAttribute<AndroidJavaStandInAttribute>(false);
				return (T)(object)new AndroidJavaObject(a != null ? a.JavaClass : result.GetType().FullName, result.GetType(), result);
			}
			return (T)Convert.ChangeType(result, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, AndroidJavaStandIn.Find(className), Shared(className))
		{
		}

		static object Shared(string className)
		{
			Type type = AndroidJavaStandIn.Find(className);
			return type == null ? null : AndroidJavaStandIn.Shared(className, type);
		}
	}
}
