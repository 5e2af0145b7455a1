using UnityEngine;

/// <summary>
/// Hidden-object item to find: clicking the item (its MouseResponder is the trigger) completes the
/// task, unless the item is enclosed (not reachable yet). The tag is the GameState key.
/// </summary>
public class FindObjectTask : Task
{
	private GameObject m_reference;
	private MouseResponder m_trigger;

	public FindObjectTask(string tag, GameObject reference) : base(tag)
	{
		m_reference = reference;
		m_trigger = reference.GetComponent<MouseResponder>();
		m_trigger.onMouseClick += OnTriggerClick;
	}

	public GameObject reference
	{
		get { return m_reference; }
	}

	public MouseResponder trigger
	{
		get { return m_trigger; }
	}

	public bool enclosed
	{
		get;
		set;
	}

	private void OnTriggerClick(MouseResponder responder)
	{
		if (enclosed)
		{
			return;
		}
		Complete();
	}
}
