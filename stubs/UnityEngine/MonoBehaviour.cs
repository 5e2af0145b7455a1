// Stand-in for UnityEngine.MonoBehaviour: a script component. The player loop (PlayerLoop, driven by Host) finds
// Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/OnDisable/OnDestroy by name through reflection, on the
// most-derived declaration and at any access level. Coroutines, Invoke and print live here too.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_onEnableCalled;

		internal void DoAwake()
		{
			if (!m_awoken)
			{
				m_awoken = true;
				PlayerLoop.Call(this, "Awake");
			}
		}

		internal void DoEnable()
		{
			if (m_awoken && enabled && !m_onEnableCalled)
			{
				m_onEnableCalled = true;
				PlayerLoop.Call(this, "OnEnable");
			}
		}

		internal void DoDisable()
		{
			if (m_onEnableCalled)
			{
				m_onEnableCalled = false;
				PlayerLoop.Call(this, "OnDisable");
			}
		}

		internal void DoDestroy()
		{
			PlayerLoop.StopCoroutines(this, null);
			PlayerLoop.CancelInvoke(this, null);
			if (m_awoken)
			{
				m_awoken = false;
				PlayerLoop.Call(this, "OnDestroy");
			}
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Runs the routine up to its first yield now, the rest frame by frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return PlayerLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = PlayerLoop.CallMessage(this, methodName, value) as IEnumerator;
			return routine != null ? PlayerLoop.StartCoroutine(this, routine, methodName) : null;
		}

		public void StopCoroutine(string methodName)
		{
			PlayerLoop.StopCoroutines(this, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			PlayerLoop.StopCoroutine(routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.Stop();
			}
		}

		public void StopAllCoroutines()
		{
			PlayerLoop.StopCoroutines(this, null);
		}

		public void Invoke(string methodName, float time)
		{
			PlayerLoop.Invoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			PlayerLoop.Invoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			PlayerLoop.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			PlayerLoop.CancelInvoke(this, methodName);
		}

		public bool IsInvoking()
		{
			return PlayerLoop.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return PlayerLoop.IsInvoking(this, methodName);
		}
	}
}
