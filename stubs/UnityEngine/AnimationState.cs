// Stand-in for UnityEngine.AnimationState: the playback state of one clip in an Animation. Its time runs with the
// game clock (Time.time) at speed while it plays; a clip that runs past its end (or, played backwards, past 0)
// stops and rewinds to 0, as Unity does with a clip that does not loop.
namespace UnityEngine
{
	public class AnimationState
	{
		AnimationClip m_clip;
		string m_name;
		float m_time;
		float m_stamp;
		float m_speed = 1f;
		bool m_playing;

		internal AnimationState(AnimationClip clip, string name)
		{
			m_clip = clip;
			m_name = name;
		}

		public AnimationClip clip { get { return m_clip; } }
		public string name { get { return m_name; } }
		public float length { get { return m_clip.length; } }

		// Whether the state plays.
		public bool enabled
		{
			get
			{
				Advance();
				return m_playing;
			}
			set
			{
				Advance();
				m_playing = value;
			}
		}

		public float speed
		{
			get { return m_speed; }
			set
			{
				Advance();
				m_speed = value;
			}
		}

		public float time
		{
			get
			{
				Advance();
				return m_time;
			}
			set
			{
				Advance();
				m_time = value;
			}
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		// Brings m_time up to the game clock.
		void Advance()
		{
			float now = Time.time;
			if (m_playing)
			{
				m_time += (now - m_stamp) * m_speed;
				if ((m_speed > 0f && m_time >= length) || (m_speed < 0f && m_time <= 0f))
				{
					m_playing = false;
					m_time = 0f;
				}
			}
			m_stamp = now;
		}
	}
}
