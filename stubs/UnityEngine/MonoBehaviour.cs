// Stand-in for UnityEngine.MonoBehaviour: a script component. The player loop (PlayerLoop, driven by Host) finds
// Awake/Start/FixedUpdate/Update/LateUpdate/OnDestroy by name through reflection, on the
// most-derived declaration and at any access level. StartCoroutine, Invoke and print live here too.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;

		internal void DoAwake()
		{
			if (!m_awoken)
			{
				m_awoken = true;
				PlayerLoop.Call(this, "Awake");
			}
		}

		internal void DoDestroy()
		{
			PlayerLoop.StopCoroutines(this);
			PlayerLoop.CancelInvoke(this);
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
			return PlayerLoop.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			PlayerLoop.Invoke(this, methodName, time);
		}
	}
}
