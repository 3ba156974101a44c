// Part of the stand-in for the Unity engine: MonoBehaviour (script callbacks found by name, coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_live;

		// Awake once, when the object is first active; then OnEnable if enabled.
		internal void Activate()
		{
			if (m_destroyed)
				return;
			if (!m_awoken)
			{
				m_awoken = true;
				Messages.Callback(this, "Awake");
			}
			UpdateLive();
		}

		// OnEnable/OnDisable when "enabled and active" changes.
		internal void UpdateLive()
		{
			bool live = m_awoken && !m_destroyed && m_enabled && (object)m_gameObject != null && !m_gameObject.m_destroying && m_gameObject.activeInHierarchy;
			if (live == m_live)
				return;
			m_live = live;
			Messages.Callback(this, live ? "OnEnable" : "OnDisable");
		}

		internal override void EnabledChanged()
		{
			UpdateLive();
		}

		internal override void Removing()
		{
			if (m_live)
			{
				m_live = false;
				Messages.Callback(this, "OnDisable");
			}
			if (m_awoken)
				Messages.Callback(this, "OnDestroy");
			FrameLoop.StopCoroutines(this);
			FrameLoop.CancelInvokes(this, null);
			FrameLoop.Unregister(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if ((object)m_gameObject == null || !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return FrameLoop.StartCoroutine(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			FrameLoop.StopCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Finish();
		}

		// Stops the coroutines started by this method name; only StartCoroutine(string) names them, and the game starts none so.
		public void StopCoroutine(string methodName)
		{
		}

		public void StopAllCoroutines()
		{
			FrameLoop.StopCoroutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			FrameLoop.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			FrameLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			FrameLoop.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			FrameLoop.CancelInvokes(this, methodName);
		}

		public bool IsInvoking()
		{
			return FrameLoop.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return FrameLoop.IsInvoking(this, methodName);
		}
	}
}
