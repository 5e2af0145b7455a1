// Stand-in for UnityEngine.GameObject: a named node with a Transform and components, active flags, layer and tag,
// and lookup by name. All live GameObjects are kept in creation order; a prefab placeholder from Resources is an
// asset, outside that list, until it is instantiated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static List<GameObject> s_all = new List<GameObject>();

		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_isAsset;
		bool m_destroying;
		Transform m_transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			m_transform = (Transform)AddComponentRaw(typeof(Transform));
			s_all.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept as the layer here, whereas Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is kept as the tag here, whereas Unity rejects a tag that is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag { get; set; }

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
				{
					if (!t.gameObject.m_activeSelf || t.gameObject.m_isAsset)
					{
						return false;
					}
				}
				return true;
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (was != activeInHierarchy)
			{
				PropagateActivation(!was);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform child in m_transform.m_children.ToArray())
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		// Runs Awake (or stops the coroutines) over the part of the hierarchy whose activeInHierarchy just changed.
		internal void PropagateActivation(bool nowActive)
		{
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (activeInHierarchy != nowActive)
				{
					return;
				}
				if (mb == null || mb.m_destroyed)
				{
					continue;
				}
				if (nowActive)
				{
					mb.DoAwake();
				}
				else
				{
					PlayerLoop.StopCoroutines(mb);
				}
			}
			foreach (Transform child in m_transform.m_children.ToArray())
			{
				if (child.gameObject.m_activeSelf && !child.m_destroyed)
				{
					child.gameObject.PropagateActivation(nowActive);
				}
			}
		}

		// Awake of every behaviour in a hierarchy that has just been built (Instantiate, scene load).
		internal void AwakeNewHierarchy()
		{
			if (activeInHierarchy)
			{
				PropagateActivation(true);
			}
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				PlayerLoop.Register(mb);
			}
			return c;
		}

		// Awake runs at once when the object is active (as in Unity), except while a scene is being built.
		// A TextMesh brings a MeshRenderer along, as Unity's [RequireComponent] does.
		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentRaw(componentType);
			if (c is TextMesh && GetComponent<Renderer>() == null)
			{
				AddComponentRaw(typeof(MeshRenderer));
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !BlankScene.building && activeInHierarchy)
			{
				mb.DoAwake();
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> result = new List<Component>();
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && type.IsInstanceOfType(c))
				{
					result.Add(c);
				}
			}
			return result.ToArray();
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in GetComponents(typeof(T)))
			{
				result.Add((T)(object)c);
			}
			return result.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type, false);
			return all.Length > 0 ? all[0] : null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		// This object and its descendants, depth first; inactive ones only when asked.
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> result = new List<Component>();
			CollectComponents(type, includeInactive, result);
			return result.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++)
			{
				result[i] = (T)(object)all[i];
			}
			return result;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		void CollectComponents(Type type, bool includeInactive, List<Component> result)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && type.IsInstanceOfType(c))
				{
					result.Add(c);
				}
			}
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.CollectComponents(type, includeInactive, result);
			}
		}

		// An active object by name.
		public static GameObject Find(string name)
		{
			// A name containing '/' is compared whole here, whereas Unity's GameObject.Find reads
			// it as a path down the hierarchy.
			foreach (GameObject go in s_all)
			{
				if (!go.m_destroyed && go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		internal void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.DoDestroy();
			}
			c.m_destroyed = true;
			m_components.Remove(c);
		}

		// OnDestroy over the whole hierarchy; then it is detached and gone.
		internal void DestroyHierarchy()
		{
			if (m_destroying)
			{
				return;
			}
			List<GameObject> all = new List<GameObject>();
			CollectHierarchy(all);
			foreach (GameObject go in all)
			{
				go.m_destroying = true;
			}
			foreach (GameObject go in all)
			{
				foreach (Component c in go.m_components.ToArray())
				{
					if (c is MonoBehaviour)
					{
						((MonoBehaviour)c).DoDestroy();
					}
				}
			}
			foreach (GameObject go in all)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
				{
					c.m_destroyed = true;
				}
			}
			s_all.RemoveAll(IsDestroyed);
			m_transform.SetParentRaw(null);
		}

		static bool IsDestroyed(GameObject go)
		{
			return go.m_destroyed;
		}

		void CollectHierarchy(List<GameObject> all)
		{
			all.Add(this);
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.CollectHierarchy(all);
			}
		}
	}
}
