using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Moves the target in a straight line to a position in its parent's space (localPosition, z
	/// included) over time.
	/// </summary>
	public class LocalMoveTo : ActionInterval
	{
		private Vector3 m_to;
		private Vector3 m_from;

		private LocalMoveTo(float duration, Vector3 to)
		{
			m_duration = duration;
			m_to = to;
		}

		public static LocalMoveTo Create(float duration, Vector3 to)
		{
			return new LocalMoveTo(duration, to);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_from = target.transform.localPosition;
		}

		public override void Update(float t)
		{
			m_target.transform.localPosition = m_from + (m_to - m_from) * t;
		}
	}
}
