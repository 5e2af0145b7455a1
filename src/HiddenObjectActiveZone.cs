using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A part of a hidden-object scene whose items can be taken only while it is open (a shelf, a
/// chest): clicking triggerIn opens it once it is activated, clicking triggerOut closes it.
/// While closed its items ignore the mouse, and the inversed items (those the open part covers)
/// take it; open, the other way round. Until Activate, a tip holder over triggerIn takes the clicks
/// (the scene shows a tip on it). Found items leave the lists (RemoveObjFromList).
/// </summary>
public class HiddenObjectActiveZone
{
	private GameElement m_triggerIn;
	private GameElement m_triggerOut;
	private GameElement m_tipInHolder;
	private List<Sprite> m_objects;
	private List<Sprite> m_inversedObjects = new List<Sprite>();
	private bool m_open;
	private bool m_activated;

	public HiddenObjectActiveZone(GameElement triggerIn, GameElement triggerOut, List<Sprite> objects)
	{
		m_triggerIn = triggerIn;
		m_triggerOut = triggerOut;
		m_objects = new List<Sprite>(objects);

		foreach (Sprite sprite in m_objects)
		{
			HOItem item = sprite.GetComponent<HOItem>();
			if (item != null)
			{
				item.zone = this;
			}
		}

		m_triggerIn.onMouseClick += OnTriggerIn;
		m_tipInHolder = CreateTipHolder(m_triggerIn);
		// Scene_25_old_ship_ho's chest has no triggerOut.
		if (m_triggerOut != null)
		{
			m_triggerOut.onMouseClick += OnTriggerOut;
		}
	}

	public GameElement triggerIn
	{
		get { return m_triggerIn; }
	}

	public GameElement tipInHolder
	{
		get { return m_tipInHolder; }
	}

	public bool open
	{
		get { return m_open; }
	}

	public bool activated
	{
		get { return m_activated; }
	}

	public void Activate()
	{
		m_activated = true;
		m_tipInHolder.Hide();
	}

	public void Open()
	{
		m_open = true;
		Apply();
	}

	public void Close()
	{
		m_open = false;
		Apply();
	}

	public void SetInversedObjects(List<Sprite> objects)
	{
		m_inversedObjects = new List<Sprite>(objects);
		Apply();
	}

	/// <summary>
	/// Takes the item of a find task off the lists (used as the task's onComplete).
	/// </summary>
	public void RemoveObjFromList(Task task)
	{
		FindObjectTask findTask = (FindObjectTask)task;
		m_objects.RemoveAll(s => s == null || s.gameObject == findTask.reference);
		m_inversedObjects.RemoveAll(s => s == null || s.gameObject == findTask.reference);
	}

	private void OnTriggerIn(MouseResponder responder)
	{
		if (m_activated)
		{
			Open();
		}
	}

	private void OnTriggerOut(MouseResponder responder)
	{
		Close();
	}

	private void Apply()
	{
		foreach (Sprite sprite in m_objects)
		{
			if (sprite != null)
			{
				sprite.ignoreMouse = !m_open;
			}
		}
		foreach (Sprite sprite in m_inversedObjects)
		{
			if (sprite != null)
			{
				sprite.ignoreMouse = m_open;
			}
		}
	}

	/// <summary>
	/// A zone just in front of triggerIn with the same box.
	/// </summary>
	private static GameElement CreateTipHolder(GameElement trigger)
	{
		GameObject go = new GameObject(trigger.name + "_tip");
		go.transform.parent = trigger.transform;
		go.transform.localPosition = new Vector3(0, 0, -1);
		ActiveZone holder = go.AddComponent<ActiveZone>();
		BoxCollider box = trigger.GetComponent<BoxCollider>();
		if (box != null)
		{
			go.AddComponent<BoxCollider>().size = box.size;
		}
		return holder;
	}
}
