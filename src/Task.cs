using System.Collections.Generic;

/// <summary>
/// One step of a scene's quest. A task is named after its GameState key: a task whose key is set
/// starts complete (restored from the profile). Completing it sets the key, calls onComplete while
/// complete is still false (a live completion), then sets complete and tells the composites holding
/// it. A handler attached to a task that is already complete is called at once, with complete true
/// (a replay), so scene code rebuilds its layers the same way on every visit.
/// </summary>
public class Task
{
	private string m_name;
	private bool m_complete;
	private bool m_persistent;
	private System.Action<Task> m_onComplete;
	private List<CompositeTask> m_parents = new List<CompositeTask>();

	public Task(string name) : this(name, true)
	{
	}

	protected Task(string name, bool persistent)
	{
		m_name = name;
		m_persistent = persistent;
		m_complete = persistent && GameState.Has(name);
	}

	public string name
	{
		get { return m_name; }
	}

	/// <summary>
	/// Setting it to true by hand (scene code does so for tasks it completes itself) also tells the
	/// composites holding the task; it neither calls onComplete nor writes GameState.
	/// </summary>
	public bool complete
	{
		get { return m_complete; }
		set
		{
			bool was = m_complete;
			m_complete = value;
			if (value && !was)
			{
				NotifyParents();
			}
		}
	}

	public System.Action<Task> onComplete
	{
		get { return m_onComplete; }
		set
		{
			System.Delegate[] oldList = m_onComplete != null ? m_onComplete.GetInvocationList() : new System.Delegate[0];
			System.Delegate[] newList = value != null ? value.GetInvocationList() : new System.Delegate[0];
			// += appends to the old list; only the appended handlers are new. Anything else is a
			// replacement, whose handlers are all new.
			int firstAdded = newList.Length >= oldList.Length ? oldList.Length : 0;
			for (int i = 0; i < firstAdded; i++)
			{
				if (!newList[i].Equals(oldList[i]))
				{
					firstAdded = 0;
				}
			}

			m_onComplete = value;

			if (m_complete)
			{
				for (int i = firstAdded; i < newList.Length; i++)
				{
					((System.Action<Task>)newList[i])(this);
				}
			}
		}
	}

	/// <summary>
	/// A live completion: GameState key, onComplete (complete still false), then complete.
	/// Does nothing for a task that is already complete.
	/// </summary>
	public void Complete()
	{
		if (m_complete)
		{
			return;
		}
		if (m_persistent)
		{
			GameState.Set(m_name);
		}
		if (m_onComplete != null)
		{
			m_onComplete(this);
		}
		complete = true;
	}

	internal void AddParent(CompositeTask parent)
	{
		m_parents.Add(parent);
	}

	private void NotifyParents()
	{
		foreach (CompositeTask parent in m_parents.ToArray())
		{
			parent.OnSubtaskComplete();
		}
	}
}
