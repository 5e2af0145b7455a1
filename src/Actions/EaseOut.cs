using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Runs a timed action fast at first and slowing towards the end: progress t becomes
	/// t^(1/rate) (rate 2: half of the way is covered after a quarter of the time).
	/// </summary>
	public class EaseOut : ActionInterval
	{
		private ActionInterval m_action;
		private float m_rate;

		private EaseOut(ActionInterval action, float rate)
		{
			m_action = action;
			m_rate = rate;
			m_duration = action.duration;
		}

		public static EaseOut Create(Action action, float rate)
		{
			return new EaseOut((ActionInterval)action, rate);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_action.StartWithTarget(target);
		}

		public override void Update(float t)
		{
			m_action.Update((float)System.Math.Pow(t, 1 / m_rate));
		}
	}
}
