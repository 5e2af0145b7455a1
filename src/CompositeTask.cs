using System.Collections.Generic;

/// <summary>
/// A task that completes when all its subtasks are complete. It is not saved: built from subtasks
/// restored as complete, it starts complete, and a handler attached then is called at once.
/// </summary>
public class CompositeTask : Task
{
	private List<Task> m_subTasks = new List<Task>();

	public CompositeTask(string name) : base(name, false)
	{
	}

	public List<Task> subTasks
	{
		get { return m_subTasks; }
	}

	public void AddSubtask(Task task)
	{
		m_subTasks.Add(task);
		task.AddParent(this);
		// Building the list only restores the state: no handler runs here, but a composite inside
		// a composite tells its parents.
		complete = AllSubtasksComplete();
	}

	internal void OnSubtaskComplete()
	{
		if (!complete && AllSubtasksComplete())
		{
			Complete();
		}
	}

	private bool AllSubtasksComplete()
	{
		if (m_subTasks.Count == 0)
		{
			return false;
		}
		foreach (Task task in m_subTasks)
		{
			if (!task.complete)
			{
				return false;
			}
		}
		return true;
	}
}
