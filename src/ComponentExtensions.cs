using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers on any Component or Transform: descendants by type or name, the object's action manager,
/// local z.
/// </summary>
public static class ComponentExtensions
{
	/// <summary>
	/// The ActionManager of the component's object, added on first use.
	/// </summary>
	public static Actions.ActionManager GetActionManager(this Component c)
	{
		Actions.ActionManager manager = c.GetComponent<Actions.ActionManager>();
		if (manager == null)
		{
			manager = c.gameObject.AddComponent<Actions.ActionManager>();
		}
		return manager;
	}

	/// <summary>
	/// The first descendant named name (only direct children when recursive is false), or null.
	/// </summary>
	public static GameObject GetChild(this Component c, string name, bool recursive = true)
	{
		Transform found = FindChild(c.transform, name, recursive);
		return found != null ? found.gameObject : null;
	}

	/// <summary>
	/// Components of type T on the descendants; the component's own object is not included.
	/// </summary>
	public static List<T> GetObjects<T>(this Component c, bool includeInactive) where T : Component
	{
		List<T> result = new List<T>();
		foreach (T item in c.GetComponentsInChildren<T>(includeInactive))
		{
			if (item.gameObject != c.gameObject)
			{
				result.Add(item);
			}
		}
		return result;
	}

	public static void SetLocalZ(this Transform t, float z)
	{
		Vector3 p = t.localPosition;
		p.z = z;
		t.localPosition = p;
	}

	internal static Transform FindChild(Transform parent, string name, bool recursive)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}
		}
		if (recursive)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform found = FindChild(parent.GetChild(i), name, true);
				if (found != null)
				{
					return found;
				}
			}
		}
		return null;
	}
}
