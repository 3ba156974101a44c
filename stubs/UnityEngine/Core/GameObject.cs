// Part of the stand-in for the Unity engine: GameObject (name, active flags, tag, layer, components, Find, messages, copy of a tree).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_dontDestroyOnLoad;
		internal bool m_destroying;
		// A placeholder (Placeholders.cs) gives what the code looks for; an asset (a prefab) is never active itself.
		internal bool m_placeholder;
		internal bool m_asset;
		// What the code walks from a child of a prefab's copy that it finds by path: each child made under it holds these.
		internal List<string> m_walkedUnder;
		Transform _transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, null)
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			FrameLoop.Register(this);
			if (components != null)
				foreach (Type type in components)
					AddComponent(type);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf || m_asset)
					return false;
				Transform parent = _transform.m_parent;
				return (object)parent == null || parent.m_gameObject.activeInHierarchy;
			}
		}

		// The Unity 4 property: reads the state in the hierarchy, sets the object's own flag.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		// A scene's object, a blank prefab or its copy, or an object under one of them.
		internal bool IsPlaceholder
		{
			get
			{
				for (Transform t = _transform; (object)t != null; t = t.m_parent)
					if (t.m_gameObject.m_placeholder)
						return true;
				return false;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			m_activeSelf = value;
			ActivationChanged();
		}

		// Brings every behaviour of this tree in line with its active state: Awake/OnEnable or OnDisable.
		internal void ActivationChanged()
		{
			bool active = activeInHierarchy;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_destroyed)
					continue;
				if (active)
					mb.Activate();
				else
				{
					mb.UpdateLive();
					FrameLoop.StopCoroutines(mb);
				}
			}
			foreach (Transform child in _transform.m_children.ToArray())
				child.m_gameObject.ActivationChanged();
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
				FrameLoop.Register(mb);
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			// As Unity does, the components a RequireComponent names are added first where missing.
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && GetComponent(t) == null)
						AddComponent(t);
			// Where the code adds to a blank prefab's copy the script the copy holds for being named like it, the layout
			// held none: the held one goes first.
			foreach (Component held in m_components.ToArray())
				if (held.m_prefabScript && held.GetType() == componentType)
					held.DestroyNow();
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(componentType, true);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			Attach(c);
			if (IsPlaceholder)
				Placeholders.Fill(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && activeInHierarchy)
				mb.Activate();
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type type = FrameLoop.FindType(className, typeof(Component));
			if (type == null)
			{
				Debug.LogError("AddComponent: class '" + className + "' not found");
				return null;
			}
			return AddComponent(type);
		}

		public Component GetComponent(Type type)
		{
			Component found = FindComponent(type);
			return (object)found == null && IsPlaceholder ? Placeholders.Supply(this, type) : found;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
					return c;
			// A placeholder gives the one it lacks by its class's name as by its type.
			Type named = IsPlaceholder ? FrameLoop.FindType(type, typeof(Component)) : null;
			return named == null ? null : Placeholders.Supply(this, named);
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c))
					found.Add(c);
			return found.ToArray();
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_components)
				if (!c.m_destroyed && c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			Component found = FindInChildren(type);
			if ((object)found != null || !IsPlaceholder || GetComponentsInChildren(type, true).Length > 0)
				return found;
			return Placeholders.Supply(this, type);
		}

		Component FindInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component c = FindComponent(type);
			if ((object)c != null)
				return c;
			foreach (Transform child in _transform.m_children)
			{
				c = child.m_gameObject.FindInChildren(type);
				if ((object)c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found);
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = (T)(object)found[i];
			return result;
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c))
					found.Add(c);
			foreach (Transform child in _transform.m_children)
				child.m_gameObject.CollectInChildren(type, includeInactive, found);
		}

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, true, options, false);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options, false);
		}

		public void BroadcastMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, true);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			Messages.Send(this, methodName, parameter, true, SendMessageOptions.RequireReceiver, true);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			Messages.Send(this, methodName, parameter, true, options, true);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options, true);
		}

		// An active object by name, or by a path of names "A/B" ("/A/B" starts at a root); where nothing, not even an
		// inactive object, has that path, it is made as placeholders.
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = (rooted ? name.Substring(1) : name).Split('/');
			return FindLive(parts, rooted, true) ?? (FindLive(parts, rooted, false) == null ? Placeholders.Make(parts) : null);
		}

		internal static GameObject FindLive(string[] parts, bool rooted, bool active)
		{
			foreach (GameObject go in FrameLoop.LiveObjects())
			{
				if (go.name != parts[parts.Length - 1] || (active && !go.activeInHierarchy))
					continue;
				Transform t = go._transform.m_parent;
				int i = parts.Length - 2;
				for (; i >= 0; i--)
				{
					if ((object)t == null || t.name != parts[i])
						break;
					t = t.m_parent;
				}
				if (i < 0 && (!rooted || (object)t == null))
					return go;
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if (m_destroying)
				return;
			m_destroying = true;
			foreach (Component c in m_components.ToArray())
				c.Removing();
			foreach (Transform child in _transform.m_children.ToArray())
				child.m_gameObject.DestroyNow();
			foreach (Component c in m_components)
				c.m_destroyed = true;
			m_destroyed = true;
			Transform parent = _transform.m_parent;
			if ((object)parent != null)
				parent.m_children.Remove(_transform);
			_transform.m_parent = null;
			FrameLoop.Unregister(this);
		}

		internal override Object CloneObject(Vector3? position, Quaternion? rotation)
		{
			return CloneTree(new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), position, rotation);
		}

		// A root copy of this tree, at the given place or where the original is; map takes each original to its copy.
		internal GameObject CloneTree(Dictionary<Object, Object> map, Vector3? position, Quaternion? rotation)
		{
			GameObject copy = CopyTree(null, map);
			copy._transform.m_localPosition = position ?? _transform.position;
			copy._transform.m_localRotation = rotation ?? _transform.rotation;
			copy.name = name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					Cloning.CopyFields(pair.Key, pair.Value, map);
			copy.ActivationChanged();
			return copy;
		}

		// Objects and components of the tree, not yet awake; fields are copied once every copy exists.
		internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, null);
			copy.m_activeSelf = m_activeSelf;
			copy.m_placeholder = m_placeholder;
			copy.m_walkedUnder = m_walkedUnder;
			copy.layer = layer;
			copy.tag = tag;
			copy.hideFlags = hideFlags;
			map[this] = copy;
			Transform t = copy._transform;
			map[_transform] = t;
			t.m_localPosition = _transform.m_localPosition;
			t.m_localRotation = _transform.m_localRotation;
			t.m_localScale = _transform.m_localScale;
			if ((object)parent != null)
			{
				t.m_parent = parent;
				parent.m_children.Add(t);
			}
			foreach (Component c in m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component cc = Cloning.NewComponent(c.GetType());
				if ((object)cc == null)
					continue;
				map[c] = cc;
				cc.m_prefabScript = c.m_prefabScript;
				Behaviour b = c as Behaviour;
				if ((object)b != null)
					((Behaviour)cc).m_enabled = b.m_enabled;
				copy.Attach(cc);
			}
			foreach (Transform child in _transform.m_children)
				child.m_gameObject.CopyTree(t, map);
			return copy;
		}
	}
}
