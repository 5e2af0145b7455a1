/*
 * Keeps a cell's current item and its neighbouring cells, and finds the ActiveZone on the same
 * game object once, then reuses it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCell : MonoBehaviourEx
{

    public SItem currentItem;

    private ActiveZone m_selfZone = null;

    public List<SCell> closeinCells = new List<SCell>();

    public ActiveZone selfZone
    {
        get
        {
            if (m_selfZone == null)
            {
                m_selfZone = gameObject.GetComponent<ActiveZone>();
            }

            return m_selfZone;
        }
    }
}
