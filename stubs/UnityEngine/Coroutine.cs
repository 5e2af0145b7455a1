// Stand-in for UnityEngine.Coroutine: a running routine of a MonoBehaviour. It keeps a stack of nested IEnumerators
// and what it waits for (a frame, WaitForSeconds, another Coroutine, an AsyncOperation); PlayerLoop advances it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal string m_methodName;
		internal IEnumerator m_routine;
		internal bool m_done;
		internal int m_lastFrame = -1;
		Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		float m_resumeTime;
		object m_waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_owner = owner;
			m_routine = routine;
			m_methodName = methodName;
			m_stack.Push(routine);
		}

		internal void Stop()
		{
			m_done = true;
		}

		internal bool Ready
		{
			get
			{
				if (Time.time < m_resumeTime)
				{
					return false;
				}
				Coroutine c = m_waitFor as Coroutine;
				if (c != null && !c.m_done)
				{
					return false;
				}
				AsyncOperation a = m_waitFor as AsyncOperation;
				return a == null || a.isDone;
			}
		}

		// Runs until the next yield that has to wait; a yielded IEnumerator runs nested, in place.
		internal void Advance()
		{
			m_lastFrame = Time.frameCount;
			m_waitFor = null;
			while (!m_done)
			{
				IEnumerator top = m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					m_done = true;
					Debug.LogException(e);
					return;
				}
				if (!more)
				{
					m_stack.Pop();
					m_done = m_stack.Count == 0;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					m_stack.Push((IEnumerator)current);
					continue;
				}
				if (current is WaitForSeconds)
				{
					m_resumeTime = Time.time + ((WaitForSeconds)current).m_seconds;
				}
				else
				{
					m_waitFor = current;
				}
				return;
			}
		}
	}
}
