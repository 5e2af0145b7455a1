using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Instant action: calls a function once and ends in the same step.
	/// </summary>
	public class CallFunc : SingleAction
	{
		private System.Action m_func;
		private bool m_done;

		private CallFunc(System.Action func)
		{
			m_func = func;
		}

		public static CallFunc Create(System.Action func)
		{
			return new CallFunc(func);
		}

		public override bool isDone
		{
			get { return m_done; }
		}

		public override float Step(float dt)
		{
			if (!m_done)
			{
				m_done = true;
				m_func();
			}
			return dt;
		}
	}
}
