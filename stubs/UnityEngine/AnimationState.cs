// Stand-in for UnityEngine.AnimationState: the playback state of one clip in an Animation. Nothing is animated;
// enabled, speed and time keep the values set.
namespace UnityEngine
{
	public class AnimationState
	{
		AnimationClip m_clip;

		internal AnimationState(AnimationClip clip)
		{
			m_clip = clip;
		}

		public float length { get { return m_clip.length; } }
		public bool enabled { get; set; }
		public float speed { get; set; }
		public float time { get; set; }
	}
}
