using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Changes the target's opacity to a value over time. A target with a GameElement fades
	/// through GameElement.opacity; any other target fades the alpha of the material colours of
	/// its renderers (its own and its children's).
	/// </summary>
	public class FadeTo : ActionInterval
	{
		private float m_to;
		private float m_from;
		private GameElement m_element;
		private Renderer[] m_renderers;

		protected FadeTo(float duration, float to)
		{
			m_duration = duration;
			m_to = to;
		}

		public static FadeTo Create(float duration, float to)
		{
			return new FadeTo(duration, to);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_element = target.GetComponent<GameElement>();
			if (m_element != null)
			{
				m_from = m_element.opacity;
			}
			else
			{
				m_renderers = target.GetComponentsInChildren<Renderer>();
				m_from = m_renderers.Length > 0 ? m_renderers[0].material.color.a : m_to;
			}
		}

		public override void Update(float t)
		{
			float opacity = m_from + (m_to - m_from) * t;
			if (m_element != null)
			{
				m_element.opacity = opacity;
				return;
			}
			foreach (Renderer renderer in m_renderers)
			{
				Color color = renderer.material.color;
				color.a = opacity;
				renderer.material.color = color;
			}
		}
	}
}
