using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Turns the target about Z to a world angle in degrees (eulerAngles.z) over time, the short
	/// way round.
	/// </summary>
	public class RotateTo : ActionInterval
	{
		private float m_to;
		private float m_from;
		private float m_delta;

		private RotateTo(float duration, float to)
		{
			m_duration = duration;
			m_to = to;
		}

		public static RotateTo Create(float duration, float to)
		{
			return new RotateTo(duration, to);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_from = target.transform.eulerAngles.z;
			m_delta = ((m_to - m_from) % 360 + 540) % 360 - 180;
		}

		public override void Update(float t)
		{
			Vector3 angles = m_target.transform.eulerAngles;
			angles.z = m_from + m_delta * t;
			m_target.transform.eulerAngles = angles;
		}
	}
}
