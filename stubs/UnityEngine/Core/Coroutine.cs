// Part of the stand-in for the Unity engine: coroutine handles and the things a coroutine can wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	// Something a coroutine waits on until it is done (WWW, AsyncOperation).
	internal interface IAwaitable
	{
		bool Done { get; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// A scene load; done on the frame that loads it.
	public class AsyncOperation : YieldInstruction, IAwaitable
	{
		internal bool m_done;

		bool IAwaitable.Done
		{
			get { return m_done; }
		}

		public bool isDone
		{
			get { return m_done; }
		}

		public float progress
		{
			get { return m_done ? 1f : 0f; }
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_root;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		internal int m_waitFrame;
		internal float m_waitUntil;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_root = routine;
			m_stack.Push(routine);
		}

		internal void Finish()
		{
			m_done = true;
			m_stack.Clear();
			m_wait = null;
		}
	}
}
