using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Moves the target by an offset in its parent's space (localPosition) over time.
	/// </summary>
	public class MoveBy : ActionInterval
	{
		private Vector3 m_delta;
		private Vector3 m_from;

		private MoveBy(float duration, Vector3 delta)
		{
			m_duration = duration;
			m_delta = delta;
		}

		public static MoveBy Create(float duration, Vector3 delta)
		{
			return new MoveBy(duration, delta);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_from = target.transform.localPosition;
		}

		public override void Update(float t)
		{
			m_target.transform.localPosition = m_from + m_delta * t;
		}
	}
}
