// Part of the stand-in for the Unity engine: the field copy behind Instantiate (what Unity serializes, references inside the copied tree remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // Unity's serializer honours [NonSerialized] and [Serializable]

namespace UnityEngine
{
	internal static class Cloning
	{
		internal static Component NewComponent(Type type)
		{
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
				return null;
			}
		}

		// Engine components copy every field but their play state ([NonSerialized]); a script copies its public and [SerializeField] fields that Unity can serialize.
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			CopyFields(src, dst, map, 0);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool isEngine = t.Assembly == engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized)
						continue;
					if (!isEngine)
					{
						if (f.IsInitOnly)
							continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
							continue;
						if (!Serialized(f.FieldType))
							continue;
					}
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth, isEngine));
				}
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (typeof(Delegate).IsAssignableFrom(t))
				return false;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serialized(t.GetElementType());
			if (t.IsGenericType)
				return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Object).Assembly)
				return t.IsValueType;
			if (t.Assembly == typeof(object).Assembly)
				return false;
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth, bool shallow)
		{
			// A null field stays null in the copy. Unity's serializer gives the copy a new empty
			// List or serializable class object instead.
			if (v == null)
				return null;
			Object o = v as Object;
			if ((object)o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			if (shallow)
				return v;
			Type t = v.GetType();
			Array a = v as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map, depth, false), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
					copy.Add(CopyValue(item, map, depth, false));
				return copy;
			}
			// Plain nested objects are copied only 7 levels deep, and deeper ones are shared by
			// reference. Unity's serializer stops at a depth of 10.
			if (!t.IsValueType && t != typeof(string) && depth < 7)
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}
	}
}
