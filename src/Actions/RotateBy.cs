using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Turns the target about Z by an angle in degrees (localEulerAngles.z; positive is
	/// counter-clockwise) over time.
	/// </summary>
	public class RotateBy : ActionInterval
	{
		private float m_angle;
		private float m_from;

		private RotateBy(float duration, float angle)
		{
			m_duration = duration;
			m_angle = angle;
		}

		public static RotateBy Create(float duration, float angle)
		{
			return new RotateBy(duration, angle);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_from = target.transform.localEulerAngles.z;
		}

		public override void Update(float t)
		{
			Vector3 angles = m_target.transform.localEulerAngles;
			angles.z = m_from + m_angle * t;
			m_target.transform.localEulerAngles = angles;
		}
	}
}
