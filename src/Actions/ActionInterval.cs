using UnityEngine;

namespace Actions
{
	/// <summary>
	/// An action that lasts a given time. Each Step turns the elapsed time into a progress value
	/// from 0 to 1 and hands it to Update, which sets the target's property for that point.
	/// EaseOut calls Update directly with a reshaped progress. Sequence, Spawn and Repeat step
	/// their inner actions instead and have no Update of their own.
	/// </summary>
	public abstract class ActionInterval : SingleAction
	{
		protected float m_duration;
		protected float m_elapsed;

		public override float duration
		{
			get { return m_duration; }
		}

		public override bool isDone
		{
			get { return m_elapsed >= m_duration; }
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_elapsed = 0;
		}

		public override float Step(float dt)
		{
			m_elapsed += dt;
			Update(m_duration > 0 ? Mathf.Min(1, m_elapsed / m_duration) : 1);
			return isDone ? m_elapsed - m_duration : 0;
		}

		/// <summary>
		/// Applies the state at progress t (0 = start, 1 = end).
		/// </summary>
		public virtual void Update(float t)
		{
		}
	}
}
