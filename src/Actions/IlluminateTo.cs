using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Changes the "_Illumination" float of the target's material (the sprite shaders' glow) to a
	/// value over time, starting from the value the material holds.
	/// </summary>
	public class IlluminateTo : ActionInterval
	{
		private const string c_property = "_Illumination";

		private float m_to;
		private float m_from;

		private IlluminateTo(float duration, float to)
		{
			m_duration = duration;
			m_to = to;
		}

		public static IlluminateTo Create(float duration, float to)
		{
			return new IlluminateTo(duration, to);
		}

		public override void StartWithTarget(GameObject target)
		{
			base.StartWithTarget(target);
			m_from = target.renderer.material.GetFloat(c_property);
		}

		public override void Update(float t)
		{
			m_target.renderer.material.SetFloat(c_property, m_from + (m_to - m_from) * t);
		}

		/// <summary>
		/// A fresh copy to run on another target.
		/// </summary>
		public IlluminateTo Clone()
		{
			return new IlluminateTo(m_duration, m_to);
		}
	}
}
