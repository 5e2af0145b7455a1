using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Changes the target's colour (alpha included) to a value over time: SpriteBase.color when
	/// the target has a SpriteBase, else the colour of its renderer's material (text meshes).
	/// </summary>
	public class TintTo : ActionInterval
	{
		private Color m_to;
		private Color m_from;
		private SpriteBase m_sprite;

		private TintTo(float duration, Color to)
		{
			m_duration = duration;
			m_to = to;
		}

		public static TintTo Create(float duration, Color to)
		{
			return new TintTo(duration, to);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_sprite = target.GetComponent<SpriteBase>();
			m_from = m_sprite != null ? m_sprite.color : target.renderer.material.color;
		}

		public override void Update(float t)
		{
			Color color = new Color(m_from.r + (m_to.r - m_from.r) * t,
			                        m_from.g + (m_to.g - m_from.g) * t,
			                        m_from.b + (m_to.b - m_from.b) * t,
			                        m_from.a + (m_to.a - m_from.a) * t);
			if (m_sprite != null)
			{
				m_sprite.color = color;
			}
			else
			{
				m_target.renderer.material.color = color;
			}
		}
	}
}
