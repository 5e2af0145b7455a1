using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Multiplies the target's x and y scale (localScale) by a factor over time. Reverse gives the
	/// action that scales back by the inverse factor.
	/// </summary>
	public class ScaleBy : ActionInterval
	{
		private float m_factor;
		private Vector3 m_from;

		private ScaleBy(float duration, float factor)
		{
			m_duration = duration;
			m_factor = factor;
		}

		public static ScaleBy Create(float duration, float factor)
		{
			return new ScaleBy(duration, factor);
		}

		public SingleAction Reverse()
		{
			return new ScaleBy(m_duration, 1 / m_factor);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_from = target.transform.localScale;
		}

		public override void Update(float t)
		{
			float factor = 1 + (m_factor - 1) * t;
			m_target.transform.localScale = new Vector3(m_from.x * factor, m_from.y * factor, m_from.z);
		}
	}
}
