using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Scales the target (localScale) to a value over time. The uniform form sets x and y to the
	/// factor and keeps z.
	/// </summary>
	public class ScaleTo : ActionInterval
	{
		private Vector3 m_to;
		private bool m_uniform;
		private Vector3 m_from;
		private Vector3 m_end;

		private ScaleTo(float duration, Vector3 to, bool uniform)
		{
			m_duration = duration;
			m_to = to;
			m_uniform = uniform;
		}

		public static ScaleTo Create(float duration, Vector3 to)
		{
			return new ScaleTo(duration, to, false);
		}

		public static ScaleTo Create(float duration, float to)
		{
			return new ScaleTo(duration, new Vector3(to, to, to), true);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_from = target.transform.localScale;
			m_end = m_uniform ? new Vector3(m_to.x, m_to.y, m_from.z) : m_to;
		}

		public override void Update(float t)
		{
			m_target.transform.localScale = m_from + (m_end - m_from) * t;
		}
	}
}
