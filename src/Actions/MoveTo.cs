using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Moves the target in a straight line to a world position (z included) over time.
	/// </summary>
	public class MoveTo : ActionInterval
	{
		private Vector3 m_to;
		private Vector3 m_from;

		private MoveTo(float duration, Vector3 to)
		{
			m_duration = duration;
			m_to = to;
		}

		public static MoveTo Create(float duration, Vector3 to)
		{
			return new MoveTo(duration, to);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_from = target.transform.position;
		}

		public override void Update(float t)
		{
			m_target.transform.position = m_from + (m_to - m_from) * t;
		}
	}
}
