using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Runs an action the given number of times, restarting it on the same target each time; a
	/// negative count repeats for ever (TutorialDisplay passes -1).
	/// </summary>
	public class Repeat : ActionInterval
	{
		private Action m_action;
		private int m_times;
		private int m_count;

		protected Repeat(Action action, int times)
		{
			m_action = action;
			m_times = times;
			m_duration = times < 0 ? float.PositiveInfinity : action.duration * times;
		}

		public static Repeat Create(Action action, int times)
		{
			return new Repeat(action, times);
		}

		public override bool isDone
		{
			get { return m_times >= 0 && m_count >= m_times; }
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_count = 0;
			m_action.StartWithTarget(target);
		}

		public override float Step(float dt)
		{
			while (true)
			{
				dt = m_action.Step(dt);
				if (!m_action.isDone)
				{
					return 0;
				}
				m_count++;
				if (isDone)
				{
					return dt;
				}
				m_action.StartWithTarget(m_target);
			}
		}
	}
}
