using UnityEngine;

/// <summary>
/// Component that calls its callback once timeToFire seconds have passed (again and again when
/// repeating), then removes itself. Counting stops while the timer is frozen.
/// </summary>
public class Timer : MonoBehaviourEx
{
	private float m_time;
	private bool m_repeat;
	private System.Action<Timer> m_callback;

	/// <summary>
	/// Seconds left before the callback; setting it restarts the wait.
	/// </summary>
	public float timeToFire
	{
		get;
		set;
	}

	public void Init(float time, System.Action<Timer> callback, bool repeat = false)
	{
		m_time = time;
		m_repeat = repeat;
		m_callback = callback;
		timeToFire = time;
	}

	public override void DoUpdate(float timeDelta)
	{
		if (m_callback == null)
		{
			return;
		}
		timeToFire -= timeDelta;
		if (timeToFire <= 0)
		{
			System.Action<Timer> callback = m_callback;
			if (m_repeat)
			{
				timeToFire += m_time;
			}
			else
			{
				Destroy();
			}
			callback(this);
		}
	}

	/// <summary>
	/// Removes only the timer, not the object it sits on.
	/// </summary>
	public override void Destroy()
	{
		m_callback = null;
		Object.Destroy(this);
	}
}
