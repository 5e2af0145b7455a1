/*
 * On Start, stores the parent's GameElement, if it has one, in m_parent as a weak reference, so
 * the page does not keep its parent alive.
 */
using UnityEngine;
using System;

public class JournalPage : GameElement
{
	// Use this for initialization
	void Start ()
	{
        Transform parent = transform.parent;
        if (parent != null)
        {
            GameElement component = parent.GetComponent<GameElement>();
            if (component != null)
            {
                m_parent = new WeakReference(component);
            }
        }
	}
}
