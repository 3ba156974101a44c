// Part of the stand-in for the Unity engine: Component and Behaviour (what sits on a GameObject).
using System;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject m_gameObject;
		// The script a blank prefab holds because it is named like it (Placeholders.BlankPrefab), and its copies.
		internal bool m_prefabScript;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return (object)m_gameObject == null ? null : m_gameObject.transform; }
		}

		public override string name
		{
			get { return (object)m_gameObject == null ? base.name : m_gameObject.name; }
			set
			{
				if ((object)m_gameObject == null)
					base.name = value;
				else
					m_gameObject.name = value;
			}
		}

		public Component GetComponent(Type type)
		{
			// A destroyed component keeps its m_gameObject, so these forwarding calls still answer
			// after Destroy. Unity throws a MissingReferenceException for them.
			return m_gameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return m_gameObject.GetComponent(type);
		}

		public Component[] GetComponents(Type type)
		{
			return m_gameObject.GetComponents(type);
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return m_gameObject.GetComponentInChildren(type);
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return m_gameObject.GetComponentsInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			m_gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			m_gameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName)
		{
			m_gameObject.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			m_gameObject.BroadcastMessage(methodName, parameter);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			m_gameObject.BroadcastMessage(methodName, parameter, options);
		}

		// Called before a component goes away (alone or with its object): behaviours get OnDisable/OnDestroy.
		internal virtual void Removing()
		{
		}

		internal override void DestroyNow()
		{
			if (m_destroyed)
				return;
			if ((object)m_gameObject == null)
			{
				m_destroyed = true;
				return;
			}
			if (this is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Removing();
			m_destroyed = true;
			m_gameObject.m_components.Remove(this);
		}

		internal override Object CloneObject(Vector3? position, Quaternion? rotation)
		{
			if ((object)m_gameObject == null)
				return base.CloneObject(position, rotation);
			System.Collections.Generic.Dictionary<Object, Object> map = new System.Collections.Generic.Dictionary<Object, Object>(System.Collections.Generic.ReferenceEqualityComparer.Instance);
			m_gameObject.CloneTree(map, position, rotation);
			Object copy;
			map.TryGetValue(this, out copy);
			return copy;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				EnabledChanged();
			}
		}

		internal virtual void EnabledChanged()
		{
		}
	}
}
