using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Runs its actions one after the other on the same target. Time an action leaves over in a
	/// frame goes to the next one, so instant actions (CallFunc) fire in the frame the previous
	/// action ends.
	/// </summary>
	public class Sequence : ActionInterval
	{
		private Action[] m_actions;
		private int m_index;

		private Sequence(Action[] actions)
		{
			m_actions = actions;
			foreach (Action action in actions)
			{
				m_duration += action.duration;
			}
		}

		public static Sequence Create(params Action[] actions)
		{
			return new Sequence(actions);
		}

		public override bool isDone
		{
			get { return m_index >= m_actions.Length; }
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_index = 0;
			if (m_actions.Length > 0)
			{
				m_actions[0].StartWithTarget(target);
			}
		}

		public override float Step(float dt)
		{
			while (m_index < m_actions.Length)
			{
				dt = m_actions[m_index].Step(dt);
				if (!m_actions[m_index].isDone)
				{
					return 0;
				}
				m_index++;
				if (m_index < m_actions.Length)
				{
					m_actions[m_index].StartWithTarget(m_target);
				}
			}
			return dt;
		}
	}
}
