/*
 * Starts every inner action on the same target, then steps each unfinished one by the whole frame
 * time, and hands back leftover time only once all have ended.
 */
using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Runs its actions side by side on the same target; done when the longest one is.
	/// </summary>
	public class Spawn : ActionInterval
	{
		private Action[] m_actions;

		private Spawn(Action[] actions)
		{
			m_actions = actions;
			foreach (Action action in actions)
			{
				// The duration is the longest inner one's: 1 s and 2.5 s give 2.5 s.
				m_duration = Mathf.Max(m_duration, action.duration);
			}
		}

		public static Spawn Create(params Action[] actions)
		{
			return new Spawn(actions);
		}

		public override bool isDone
		{
			get
			{
				foreach (Action action in m_actions)
				{
					if (!action.isDone)
					{
						return false;
					}
				}
				return true;
			}
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			foreach (Action action in m_actions)
			{
				action.StartWithTarget(target);
			}
		}

		public override float Step(float dt)
		{
			float rest = dt;
			foreach (Action action in m_actions)
			{
				if (!action.isDone)
				{
					// The smallest leftover among actions stepped this frame wins: dt 0.1 with
					// leftovers 0.05 and 0.02 gives 0.02.
					rest = Mathf.Min(rest, action.Step(dt));
				}
			}
			// With no inner actions, isDone is true and the whole dt comes back.
			return isDone ? rest : 0;
		}
	}
}
