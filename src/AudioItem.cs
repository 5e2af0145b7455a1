using UnityEngine;

/// <summary>
/// One sound on a child object (made by AudioHost / AudioSystem). Nothing is heard on this
/// machine, but the timing is kept: a playing item runs for its clip's length (the AudioClip
/// under Resources, 1 s when there is none), loops when cyclic, and otherwise stops and raises
/// onFinish at the end. Stop does not raise onFinish. Volume fades are tracked the same way.
/// </summary>
public class AudioItem : MonoBehaviourEx
{
	const float DEFAULT_LENGTH = 1.0f;
	const float DEFAULT_FADE_TIME = 1.0f;

	public System.Action<AudioItem> onFinish;

	bool m_cyclic = false;
	bool m_playing = false;
	bool m_waiting = false;
	bool m_destroyOnFinish = false;
	float m_length = DEFAULT_LENGTH;
	float m_time = 0;
	float m_delay = 0;
	float m_volume = 1;
	float m_fadeTarget = 1;
	float m_fadeSpeed = 0;
	bool m_stopAfterFade = false;

	/// <summary>
	/// Takes the clip length from the AudioClip at this Resources path.
	/// </summary>
	public void Init(string resourcePath)
	{
		AudioClip clip = Resources.Load(resourcePath, typeof(AudioClip)) as AudioClip;
		m_length = (clip != null && clip.length > 0) ? clip.length : DEFAULT_LENGTH;
	}

	public bool cyclic
	{
		get { return m_cyclic; }
		set { m_cyclic = value; }
	}

	/// <summary>
	/// True from Play until the end (or Stop), and while a PlayAt delay runs.
	/// </summary>
	public bool isPlaying
	{
		get { return m_playing || m_waiting; }
	}

	/// <summary>
	/// The volume heard: the fade's level, 0 while AudioSystem is muted.
	/// </summary>
	public float volume
	{
		get { return AudioSystem.muted ? 0 : m_volume; }
	}

	/// <summary>
	/// Destroys the item's object once it has finished (multi-shot sounds).
	/// </summary>
	public bool destroyOnFinish
	{
		get { return m_destroyOnFinish; }
		set { m_destroyOnFinish = value; }
	}

	/// <summary>
	/// Starts from the beginning at full volume.
	/// </summary>
	public void Play()
	{
		m_waiting = false;
		m_playing = true;
		m_time = 0;
		m_volume = 1;
		m_fadeSpeed = 0;
		m_stopAfterFade = false;
	}

	/// <summary>
	/// Starts from the beginning after delay seconds.
	/// </summary>
	public void PlayAt(float delay)
	{
		if (delay <= 0)
		{
			Play();
			return;
		}
		m_playing = false;
		m_waiting = true;
		m_delay = delay;
	}

	public void Stop()
	{
		m_playing = false;
		m_waiting = false;
		m_fadeSpeed = 0;
		m_stopAfterFade = false;
	}

	/// <summary>
	/// Raises the volume from 0 to 1 over a second.
	/// </summary>
	public void FadeIn()
	{
		m_volume = 0;
		m_fadeTarget = 1;
		m_fadeSpeed = 1 / DEFAULT_FADE_TIME;
		m_stopAfterFade = false;
	}

	/// <summary>
	/// Lowers the volume to 0 over time seconds, then stops.
	/// </summary>
	public void FadeOut(float time)
	{
		if (time <= 0)
		{
			Stop();
			return;
		}
		m_fadeTarget = 0;
		m_fadeSpeed = m_volume / time;
		m_stopAfterFade = true;
	}

	/// <summary>
	/// Unparents the item so it outlives the screen it was made for.
	/// </summary>
	public void Detach()
	{
		transform.parent = null;
	}

	public override void DoUpdate(float timeDelta)
	{
		base.DoUpdate(timeDelta);

		if (m_waiting)
		{
			m_delay -= timeDelta;
			if (m_delay > 0)
				return;
			float late = -m_delay;
			Play();
			timeDelta = late;
		}

		if (!m_playing)
			return;

		if (m_fadeSpeed > 0)
		{
			if (m_volume < m_fadeTarget)
				m_volume = Mathf.Min(m_fadeTarget, m_volume + m_fadeSpeed * timeDelta);
			else
				m_volume = Mathf.Max(m_fadeTarget, m_volume - m_fadeSpeed * timeDelta);
			if (m_volume == m_fadeTarget)
			{
				m_fadeSpeed = 0;
				if (m_stopAfterFade)
				{
					Stop();
					return;
				}
			}
		}

		m_time += timeDelta;
		if (m_time < m_length)
			return;

		if (m_cyclic)
		{
			m_time = m_time % m_length;
			return;
		}

		m_playing = false;
		m_time = m_length;
		if (onFinish != null)
			onFinish(this);
		if (m_destroyOnFinish && !isPlaying)
			Destroy();
	}
}
