using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Moves the target along a cubic Bezier curve in world space: from where it stands, bent by
	/// the control points c1 and c2, to the end point (the shape of BezierConfig).
	/// </summary>
	public class BezierTo : ActionInterval
	{
		private Vector3 m_to;
		private Vector3 m_control1;
		private Vector3 m_control2;
		private Vector3 m_from;

		private BezierTo(float duration, Vector3 to, Vector3 control1, Vector3 control2)
		{
			m_duration = duration;
			m_to = to;
			m_control1 = control1;
			m_control2 = control2;
		}

		public static BezierTo Create(float duration, Vector3 to, Vector3 control1, Vector3 control2)
		{
			return new BezierTo(duration, to, control1, control2);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_from = target.transform.position;
		}

		public override void Update(float t)
		{
			float u = 1 - t;
			m_target.transform.position = m_from * (u * u * u) + m_control1 * (3 * u * u * t)
				+ m_control2 * (3 * u * t * t) + m_to * (t * t * t);
		}
	}
}
