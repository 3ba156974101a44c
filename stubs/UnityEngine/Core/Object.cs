// Part of the stand-in for the Unity engine: UnityEngine.Object, the base of every engine object (identity, destroy, instantiate, Unity's null test).
using System;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		static int s_lastId;

		int _id;
		string _name = string.Empty;
		internal bool m_destroyed;

		public Object()
		{
			_id = Interlocked.Increment(ref s_lastId);
		}

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return _id;
		}

		public override int GetHashCode()
		{
			return _id;
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return Same(this, (Object)other);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Unity's test: a destroyed object compares equal to null.
		static bool Same(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_destroyed;
			bool bNull = (object)b == null || b.m_destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b)
		{
			return Same(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !Same(a, b);
		}

		public static implicit operator bool(Object exists)
		{
			return !Same(exists, null);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null)
				return;
			FrameLoop.QueueDestroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj == null)
				return;
			obj.DestroyNow();
		}

		/// <summary>
		/// allowDestroyingAssets is ignored here, so an asset is destroyed too; Unity refuses to
		/// destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			DestroyImmediate(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if ((object)go == null)
				return;
			// This marks the root of the hierarchy; Unity acts only on a root object, or on a
			// component of one, and warns otherwise.
			go.transform.root.gameObject.m_dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if ((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			return original.CloneObject(null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			return original.CloneObject(position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in FrameLoop.LiveObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					return go;
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c))
						return c;
			}
			return null;
		}

		// Every active object or component of that type, in creation order.
		public static Object[] FindObjectsOfType(Type type)
		{
			System.Collections.Generic.List<Object> found = new System.Collections.Generic.List<Object>();
			foreach (GameObject go in FrameLoop.LiveObjects().ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		// Destroys at once; GameObject and Component run the callbacks.
		internal virtual void DestroyNow()
		{
			m_destroyed = true;
		}

		// A copy with a new identity; GameObject and Component copy their tree.
		internal virtual Object CloneObject(Vector3? position, Quaternion? rotation)
		{
			Object copy = (Object)MemberwiseClone();
			copy._id = Interlocked.Increment(ref s_lastId);
			copy.name = name + "(Clone)";
			return copy;
		}
	}
}
