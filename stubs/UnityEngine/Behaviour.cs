// Stand-in for UnityEngine.Behaviour: a component that can be switched on and off. Switching a MonoBehaviour on
// an active object runs its OnEnable/OnDisable.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
				{
					return;
				}
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy)
				{
					if (value)
					{
						mb.DoEnable();
					}
					else
					{
						mb.DoDisable();
					}
				}
			}
		}
	}
}
