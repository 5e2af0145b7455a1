using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keyframe animator of a composition element (AnimatedLogo, Beholder). Keys are set per trace
/// on the composition's time line: opacity (GameElement.opacity), position (GameElement.pos) and
/// rotation (Sprite.angle, degrees about Z), linear in between; SetLifeTime shows the element
/// only inside [from, to] of that time line.
/// Driving: Play() starts at time 0. Without manualUpdate the animator advances itself each
/// frame until animationTime; with manualUpdate its owner (the CompositionSequence) sets `time`
/// each frame and the values for that time are applied at once.
/// </summary>
public class Animator : MonoBehaviour
{
	public enum Trace
	{
		Opacity,
		Position,
		Rotation
	}

	private struct Key
	{
		public float time;
		public Vector2 value;
	}

	private Dictionary<Trace, List<Key>> m_keys = new Dictionary<Trace, List<Key>>();
	private bool m_playing;
	private float m_time;
	private bool m_hasLifeTime;
	private float m_lifeFrom;
	private float m_lifeTo;
	private bool m_alive = true;
	private GameElement m_element;
	private Sprite m_sprite;

	public bool manualUpdate
	{
		get;
		set;
	}

	/// <summary>
	/// Length of the animation in seconds: the end of the life time if one is set, else the time
	/// of the last key.
	/// </summary>
	public float animationTime
	{
		get
		{
			if (m_hasLifeTime)
			{
				return m_lifeTo;
			}
			float end = 0;
			foreach (List<Key> keys in m_keys.Values)
			{
				if (keys.Count > 0)
				{
					end = Mathf.Max(end, keys[keys.Count - 1].time);
				}
			}
			return end;
		}
	}

	/// <summary>
	/// Current point on the time line; setting it applies the keyed values for that point.
	/// </summary>
	public float time
	{
		get { return m_time; }
		set
		{
			m_time = value;
			Apply(m_time);
		}
	}

	public void Reserve(Trace trace, int count)
	{
		GetKeys(trace).Capacity = Mathf.Max(GetKeys(trace).Capacity, count);
	}

	public void SetKey(Trace trace, float time, float value)
	{
		SetKey(trace, time, new Vector2(value, 0));
	}

	public void SetKey(Trace trace, float time, Vector2 value)
	{
		List<Key> keys = GetKeys(trace);
		Key key = new Key();
		key.time = time;
		key.value = value;
		int index = keys.Count;
		while (index > 0 && keys[index - 1].time > time)
		{
			index--;
		}
		keys.Insert(index, key);
	}

	public void SetLifeTime(float from, float to)
	{
		m_hasLifeTime = true;
		m_lifeFrom = from;
		m_lifeTo = to;
	}

	public void Play()
	{
		m_playing = true;
		time = 0;
	}

	private void Update()
	{
		if (!m_playing || manualUpdate)
		{
			return;
		}
		time = m_time + Time.deltaTime;
		if (m_time >= animationTime)
		{
			m_playing = false;
		}
	}

	private List<Key> GetKeys(Trace trace)
	{
		List<Key> keys;
		if (!m_keys.TryGetValue(trace, out keys))
		{
			keys = new List<Key>();
			m_keys.Add(trace, keys);
		}
		return keys;
	}

	private void Apply(float time)
	{
		if (m_element == null)
		{
			m_element = GetComponent<GameElement>();
			m_sprite = GetComponent<Sprite>();
		}
		if (m_hasLifeTime)
		{
			bool alive = time >= m_lifeFrom && time <= m_lifeTo;
			// Only a change is applied, so Show/Hide calls from the scene in between stand.
			if (alive != m_alive && m_element != null)
			{
				m_element.visible = alive;
			}
			m_alive = alive;
		}
		List<Key> keys;
		if (m_keys.TryGetValue(Trace.Opacity, out keys) && keys.Count > 0)
		{
			m_element.opacity = Sample(keys, time).x;
		}
		if (m_keys.TryGetValue(Trace.Position, out keys) && keys.Count > 0)
		{
			m_element.pos = Sample(keys, time);
		}
		if (m_keys.TryGetValue(Trace.Rotation, out keys) && keys.Count > 0)
		{
			m_sprite.angle = Sample(keys, time).x;
		}
	}

	private static Vector2 Sample(List<Key> keys, float time)
	{
		if (time <= keys[0].time)
		{
			return keys[0].value;
		}
		for (int i = 1; i < keys.Count; i++)
		{
			if (time <= keys[i].time)
			{
				Key a = keys[i - 1];
				Key b = keys[i];
				float t = (time - a.time) / (b.time - a.time);
				return a.value + (b.value - a.value) * t;
			}
		}
		return keys[keys.Count - 1].value;
	}
}
