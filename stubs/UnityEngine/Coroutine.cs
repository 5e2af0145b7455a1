// Stand-in for UnityEngine.Coroutine: a running routine of a MonoBehaviour. The game's routines yield null only,
// so each yield waits for the next frame; PlayerLoop advances it.
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal bool m_done;
		internal int m_lastFrame = -1;
		IEnumerator m_routine;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		internal void Stop()
		{
			m_done = true;
		}

		// Runs up to the next yield; an exception ends it and is logged.
		internal void Advance()
		{
			m_lastFrame = Time.frameCount;
			try
			{
				m_done = !m_routine.MoveNext();
			}
			catch (Exception e)
			{
				m_done = true;
				Debug.LogException(e);
			}
		}
	}
}
