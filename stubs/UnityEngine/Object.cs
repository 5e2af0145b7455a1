// Stand-in for UnityEngine.Object: the base of everything the engine owns. Names, Unity's "fake null"
// (a destroyed object compares equal to null and converts to false), Destroy (at the end of the frame, with OnDestroy),
// Instantiate (a deep copy of a GameObject hierarchy with its components) and FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;

		// Objects that are neither GameObjects nor components (textures, meshes, clips), held weakly: they live
		// until destroyed or no longer referenced.
		static readonly List<WeakReference> s_assets = new List<WeakReference>();
		static int s_assetsPruneAt = 1024;

		public Object()
		{
			if (!(this is GameObject) && !(this is Component))
			{
				if (s_assets.Count >= s_assetsPruneAt)
				{
					PruneAssets();
					s_assetsPruneAt = Math.Max(1024, s_assets.Count * 2);
				}
				s_assets.Add(new WeakReference(this));
			}
		}

		static void PruneAssets()
		{
			s_assets.RemoveAll(r => { Object o = (Object)r.Target; return o == null || o.m_destroyed; });
		}

		// A component shares its GameObject's name.
		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && c.m_gameObject != null ? c.m_gameObject.name : m_name;
			}
			set
			{
				Component c = this as Component;
				if (c != null && c.m_gameObject != null)
				{
					c.m_gameObject.name = value;
				}
				else
				{
					m_name = value;
				}
			}
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.m_destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		// The object goes at the end of the frame in which t seconds (game time) have passed.
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
			{
				PlayerLoop.QueueDestroy(obj, Time.time + t);
			}
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				go.DestroyHierarchy();
			}
			else if (c != null)
			{
				if (!(c is Transform))
				{
					c.gameObject.DestroyComponent(c);
				}
			}
			else
			{
				obj.m_destroyed = true;
			}
		}

		// Live objects of the type on active GameObjects (GameObjects themselves when the type is GameObject), and live
		// assets of the type.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			PruneAssets();
			foreach (WeakReference r in s_assets)
			{
				Object asset = (Object)r.Target;
				if (asset != null && type.IsInstanceOfType(asset))
				{
					result.Add(asset);
				}
			}
			foreach (GameObject go in GameObject.s_all)
			{
				if (go.m_destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					result.Add(go);
				}
				foreach (Component c in go.m_components)
				{
					if (type.IsInstanceOfType(c))
					{
						result.Add(c);
					}
				}
			}
			return result.ToArray();
		}

		// The game copies GameObjects only.
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneHierarchy(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			clone.AwakeNewHierarchy();
			return clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Transform t = ((GameObject)Instantiate(original)).transform;
			t.position = position;
			t.rotation = rotation;
			return t.gameObject;
		}

		// Builds the GameObjects and blank components of the copy; fields are copied once every counterpart exists.
		static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.m_activeSelf = source.m_activeSelf;
			clone.layer = source.layer;
			clone.tag = source.tag;
			Transform st = source.transform;
			Transform ct = clone.transform;
			ct.SetParentRaw(parent);
			ct.m_localPosition = st.m_localPosition;
			ct.m_localRotation = st.m_localRotation;
			ct.m_localScale = st.m_localScale;
			foreach (Component c in source.m_components)
			{
				if (!(c is Transform))
				{
					map[c] = clone.AddComponentRaw(c.GetType());
				}
			}
			foreach (Transform child in st.m_children)
			{
				CloneHierarchy(child.gameObject, ct, map);
			}
			return clone;
		}

		// Shallow copy of the component's own fields (engine bookkeeping excluded); references into the copied
		// hierarchy, also inside arrays and lists, point at their copies.
		static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
				{
					continue;
				}
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(target, Remap(f.GetValue(source), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null)
			{
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1 && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)
				&& typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}
	}
}
