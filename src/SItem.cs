/*
 * Keeps an item's occupied cell and its neighbouring items and springs, and finds the Sprite on
 * its own game object once, then reuses it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SItem : MonoBehaviourEx
{

    public SCell occupiedCell;

    private Sprite m_selfSprite = null;

    public List<SItem> closeinItems = new List <SItem>();
    public List<Spring> closeinWebs = new List<Spring>();

    public Sprite selfSprite
    {
        get
        {
            if (m_selfSprite == null)
            {
                m_selfSprite = gameObject.GetComponent<Sprite>();
            }

            return m_selfSprite;
        }
    }

}
