// Stand-in for UnityEngine.Animation: plays AnimationClips by name (an AnimationState per clip).
// An Animation that was given no clip, as on a blank object the level loader made for a scene's field, has a
// placeholder clip of one second named "default", as the scene would have set one.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		AnimationClip m_clip;
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

		public AnimationClip clip
		{
			get
			{
				if (m_clip == null)
				{
					clip = new AnimationClip("default", 1f);
				}
				return m_clip;
			}
			set
			{
				m_clip = value;
				if (value != null && !m_states.ContainsKey(value.name))
				{
					AddClip(value, value.name);
				}
			}
		}

		// The state of the clip of that name; null when there is none.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return m_states.TryGetValue(name, out state) ? state : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_states[newName] = new AnimationState(clip);
		}

		// Plays the default clip from its current time.
		public bool Play()
		{
			return Play(clip.name);
		}

		// Plays the named clip from its current time and stops the others; false when there is no such clip.
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null)
			{
				return false;
			}
			foreach (AnimationState state in m_states.Values)
			{
				state.enabled = state == target;
			}
			return true;
		}
	}
}
