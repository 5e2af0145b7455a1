using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every framework component. Unity's Update becomes DoUpdate(Time.deltaTime), which stops
/// while the component is frozen; timers and actions are run on the component's object.
/// </summary>
public class MonoBehaviourEx : MonoBehaviour
{
	private bool m_frozen = false;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	void Update()
	{
		if (!m_frozen)
		{
			DoUpdate(Time.deltaTime);
		}
	}

	public virtual void DoUpdate(float timeDelta)
	{
	}

	/// <summary>
	/// True between Freeze and UnFreeze: no DoUpdate, and a MouseResponder ignores the mouse.
	/// </summary>
	protected bool frozen
	{
		get { return m_frozen; }
	}

	/// <summary>
	/// Does nothing while already frozen (and UnFreeze nothing while not frozen), so an OnFreeze
	/// that freezes every component in its children, itself among them, ends.
	/// </summary>
	public void Freeze()
	{
		if (!m_frozen)
		{
			OnFreeze();
		}
	}

	public void UnFreeze()
	{
		if (m_frozen)
		{
			OnUnFreeze();
		}
	}

	/// <summary>
	/// Does the freezing; overrides call the base and then freeze what they own.
	/// </summary>
	public virtual void OnFreeze()
	{
		m_frozen = true;
	}

	public virtual void OnUnFreeze()
	{
		m_frozen = false;
	}

	/// <summary>
	/// Destroys the whole game object (at the end of the frame, as Object.Destroy does).
	/// </summary>
	public virtual void Destroy()
	{
		Object.Destroy(gameObject);
	}

	/// <summary>
	/// Told to every component under a screen that is being left, before the screen goes.
	/// </summary>
	public void WillDestroy()
	{
	}

	public List<T> GetObjects<T>() where T : Component
	{
		return GetObjects<T>(false);
	}

	/// <summary>
	/// Components of type T on the descendants, not on this object itself.
	/// </summary>
	public List<T> GetObjects<T>(bool includeInactive) where T : Component
	{
		return ComponentExtensions.GetObjects<T>(this, includeInactive);
	}

	/// <summary>
	/// Adds a Timer component to this object that calls callback once after time seconds. Callers
	/// that pass userData pass null; nothing reads it.
	/// </summary>
	public Timer AddTimer(float time, System.Action<Timer> callback, object userData = null)
	{
		Timer timer = gameObject.AddComponent<Timer>();
		timer.Init(time, callback);
		return timer;
	}

	/// <summary>
	/// Runs the action on this object through its ActionManager.
	/// </summary>
	public void RunAction(Actions.Action action)
	{
		RunAction(action, gameObject);
	}

	public void RunAction(Actions.Action action, GameObject target)
	{
		target.transform.GetActionManager().RunAction(action);
	}
}
