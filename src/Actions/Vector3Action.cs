using System.Reflection;
using UnityEngine;

namespace Actions
{
	/// <summary>
	/// Animates a named Vector3 property of a given Transform ("position", "localScale",
	/// "localEulerAngles", ...) from one value to another over time, whatever object the action
	/// runs on.
	/// </summary>
	public class Vector3Action : ActionInterval
	{
		private PropertyInfo m_property;
		private Transform m_transform;
		private Vector3 m_from;
		private Vector3 m_to;

		private Vector3Action(PropertyInfo property, Transform transform, float duration, Vector3 from, Vector3 to)
		{
			m_property = property;
			m_transform = transform;
			m_duration = duration;
			m_from = from;
			m_to = to;
		}

		public static Vector3Action Create(string property, Transform transform, float duration, Vector3 from, Vector3 to)
		{
			return new Vector3Action(typeof(Transform).GetProperty(property), transform, duration, from, to);
		}

		public override void Update(float t)
		{
			m_property.SetValue(m_transform, m_from + (m_to - m_from) * t, null);
		}
	}
}
