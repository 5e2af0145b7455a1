// Stand-in for UnityEngine.Component: something attached to a GameObject, with Unity 4's shortcut properties
// (transform, renderer, collider, camera) and the GetComponent family forwarded to its GameObject.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public Renderer renderer { get { return m_gameObject.GetComponent<Renderer>(); } }
		public Collider collider { get { return m_gameObject.GetComponent<Collider>(); } }
		public Camera camera { get { return m_gameObject.GetComponent<Camera>(); } }

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>(false);
		}
	}
}
