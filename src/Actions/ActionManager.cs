using System.Collections.Generic;
using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Component that runs actions on its GameObject. RunAction starts an action at once (its
	/// first step comes with the next Update); every Update steps each running action by
	/// Time.deltaTime and drops the finished ones. Actions may start or remove actions on the same
	/// manager from their callbacks.
	/// </summary>
	public class ActionManager : MonoBehaviour
	{
		private List<Action> m_actions = new List<Action>();

		public void RunAction(Action action)
		{
			action.StartWithTarget(gameObject);
			m_actions.Add(action);
		}

		public void RemoveAction(Action action)
		{
			m_actions.Remove(action);
		}

		public void RemoveAllActions()
		{
			m_actions.Clear();
		}

		/// <summary>
		/// Removes the running actions of type T (a FadeOut inside a Sequence is not one of them).
		/// </summary>
		public void RemoveAllActionByType<T>() where T : Action
		{
			m_actions.RemoveAll(a => a is T);
		}

		private void Update()
		{
			float dt = Time.deltaTime;
			List<Action> running = new List<Action>(m_actions);
			foreach (Action action in running)
			{
				// A callback earlier in this frame may have removed it.
				if (!m_actions.Contains(action))
				{
					continue;
				}
				action.Step(dt);
				if (action.isDone)
				{
					m_actions.Remove(action);
				}
			}
		}
	}
}
