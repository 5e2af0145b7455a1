using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Base of every action: a piece of timed behaviour that an ActionManager runs on a GameObject.
	/// The manager calls StartWithTarget once, then Step every frame until isDone. Step returns
	/// the part of the frame time the action did not need, so a Sequence can hand it on to the next
	/// action.
	/// </summary>
	public abstract class Action
	{
		protected GameObject m_target;

		/// <summary>
		/// Length in seconds; 0 for instant actions, infinity for endless ones.
		/// </summary>
		public virtual float duration
		{
			get { return 0; }
		}

		public abstract bool isDone { get; }

		public virtual void StartWithTarget(GameObject target)
		{
			m_target = target;
		}

		/// <summary>
		/// Advances by dt seconds and returns the time left over once the action is done (0 while
		/// it runs).
		/// </summary>
		public abstract float Step(float dt);
	}
}
