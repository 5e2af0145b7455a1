using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A composition: plays its child CompositionElements over duration seconds. currentTime runs forward
/// (Play) or backward (PlayBackwards) each frame, wrapping when cyclic; every step puts each direct
/// child element in its state for that time (nested sequences pass it on). A non-cyclic play that
/// reaches its end stops and raises onFinish once (cleared before it is called). A sequence with
/// manualUpdate is driven by its parent sequence instead of running itself.
/// </summary>
public class CompositionSequence : CompositionElement
{
	private bool m_running = false;
	private int m_direction = 1;
	private float m_delay = 0;

	public new System.Action<CompositionSequence> onFinish;

	public float duration
	{
		get;
		set;
	}

	public bool cyclic
	{
		get;
		set;
	}

	public float currentTime
	{
		get;
		private set;
	}

	/// <summary>
	/// An empty sequence driven by the sequence it is put under (set manualUpdate false for a root).
	/// </summary>
	public static CompositionSequence Create()
	{
		CompositionSequence sequence = new GameObject("composition").AddComponent<CompositionSequence>();
		sequence.manualUpdate = true;
		return sequence;
	}

	#region Control

	/// <summary>
	/// Plays forward from the current time (from the start when a non-cyclic play had reached its end).
	/// </summary>
	public void Play()
	{
		if (!cyclic && currentTime >= duration)
		{
			currentTime = 0;
		}
		m_direction = 1;
		m_delay = 0;
		m_running = true;
		paused = false;
		UpdateChildren(currentTime);
	}

	/// <summary>
	/// Plays forward after waiting delay seconds.
	/// </summary>
	public void PlayAt(float delay)
	{
		Play();
		m_delay = delay;
	}

	/// <summary>
	/// Plays backward from the current time (from the end when it stands at the start).
	/// </summary>
	public void PlayBackwards()
	{
		if (currentTime <= 0)
		{
			currentTime = duration;
		}
		m_direction = -1;
		m_delay = 0;
		m_running = true;
		paused = false;
		UpdateChildren(currentTime);
	}

	/// <summary>
	/// Stops where it is; Play goes on from there.
	/// </summary>
	public void Pause()
	{
		m_running = false;
	}

	public void Stop()
	{
		m_running = false;
		m_delay = 0;
	}

	public void StopAndHide()
	{
		Stop();
		Hide();
	}

	/// <summary>
	/// Puts the composition in its end state (or its start state) without playing.
	/// </summary>
	public void Rewind(bool toEnd = true)
	{
		currentTime = toEnd ? duration : 0;
		UpdateChildren(currentTime);
	}

	public void ShowAndPlay(string sound = null)
	{
		Show();
		Play();
		if (!string.IsNullOrEmpty(sound))
		{
			AudioSystem.PlaySound(sound);
		}
	}

	#endregion

	#region Time line

	public override void DoUpdate(float timeDelta)
	{
		base.DoUpdate(timeDelta);
		if (!manualUpdate && m_running && !paused)
		{
			Step(timeDelta);
		}
	}

	private void Step(float timeDelta)
	{
		if (m_delay > 0)
		{
			m_delay -= timeDelta;
			if (m_delay > 0)
			{
				return;
			}
			timeDelta = -m_delay;
			m_delay = 0;
		}
		float time = currentTime + m_direction * timeDelta;
		bool finished = false;
		if (m_direction > 0 && time >= duration)
		{
			if (cyclic)
			{
				time = duration > 0 ? time % duration : 0;
			}
			else
			{
				time = duration;
				finished = true;
			}
		}
		else if (m_direction < 0 && time <= 0)
		{
			if (cyclic)
			{
				time = duration > 0 ? duration + time % duration : 0;
			}
			else
			{
				time = 0;
				finished = true;
			}
		}
		currentTime = time;
		UpdateChildren(currentTime);
		if (finished)
		{
			m_running = false;
			System.Action<CompositionSequence> handler = onFinish;
			onFinish = null;
			if (handler != null)
			{
				handler(this);
			}
		}
	}

	/// <summary>
	/// Driven by the parent sequence: its own animator follows the parent's time line, its children
	/// follow this sequence's own time (wrapped or clamped to duration).
	/// </summary>
	public override void UpdateAt(float time)
	{
		base.UpdateAt(time);
		if (cyclic)
		{
			currentTime = duration > 0 ? time % duration : 0;
		}
		else
		{
			currentTime = Mathf.Clamp(time, 0, duration);
		}
		UpdateChildren(currentTime);
	}

	private void UpdateChildren(float time)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			CompositionElement element = transform.GetChild(i).GetComponent<CompositionElement>();
			if (element != null && element.manualUpdate)
			{
				element.UpdateAt(time);
			}
		}
	}

	#endregion

	#region Building

	/// <summary>
	/// Moves each child named by a key of parentsInfo under the descendant named by its value,
	/// keeping its place on screen.
	/// </summary>
	public void ResolveParentInfo(Dictionary<string, string> parentsInfo)
	{
		foreach (KeyValuePair<string, string> link in parentsInfo)
		{
			Transform child = ComponentExtensions.FindChild(transform, link.Key, true);
			Transform parent = ComponentExtensions.FindChild(transform, link.Value, true);
			if (child != null && parent != null)
			{
				child.parent = parent;
			}
		}
	}

	/// <summary>
	/// Children were placed from the composition's bottom-left corner; shifts them by the hot spot so
	/// they keep their place around the pivot.
	/// </summary>
	public void CorrectChildPosForHotSpot()
	{
		Vector3 shift = new Vector3(hotSpot.x, hotSpot.y, 0);
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).localPosition -= shift;
		}
	}

	#endregion
}
