using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MouseParallax : MonoBehaviourEx
{
    /// <summary>
    /// Maximum shifting amount.
    /// </summary>
    [SerializeField]
    public Vector2 m_maxShift = new Vector2(96f, 54f);

    /// <summary>
    /// The background object.
    /// </summary>
    [SerializeField]
    private GameObject m_background;

    /// <summary>
    /// Layers of background sorted by z depth.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_layers;

    /// <summary>
    /// Start position of the layers.
    /// </summary>
    protected Dictionary<GameObject, Vector3> m_startPositions = new Dictionary<GameObject, Vector3>();

    /// <summary>
    /// Central point of screen.
    /// </summary>
    [SerializeField]
    private Vector2 m_centralPoint = new Vector2(960, 540);

    /// <summary>
    /// Background upscaling according to max shift. Also defines properly the initial position of background.
    /// </summary>
    public virtual void Start()
    {
        if (GetComponent<ZoomScene>() == null)
        {
			// The scale is enlarged by the maximum shift; for example a width of 1920 with a shift
			// of 96 gives 2016/1920 = 1.05, so shifting never shows an edge.
			transform.localScale = new Vector3((m_maxShift.x + App.ScreenWidth) / App.ScreenWidth,
                (m_maxShift.y + App.ScreenHeight) / App.ScreenHeight, 1.0f);

                // We have to decrease background shifting to preserve not to go over the screen boundaries when mouse is on screen edge.
            transform.position -= new Vector3(m_maxShift.x / 2f, m_maxShift.y / 2f);
        }

        // After sorting, m_layers[0] has the lowest z, and DoUpdate measures every depth ratio
        // against it.
        m_layers.Sort(new Comparison<GameObject>(CompareZ));

        foreach (GameObject layer in m_layers)
        {
			// Start positions are recorded only once, so a layer added earlier through Addlayer
			// keeps its stored position.
			if (!m_startPositions.ContainsKey (layer)) {
				m_startPositions.Add (layer, layer.transform.position);
			}
          
        }
    }

    /// <summary>
    /// Update the position of children.
    /// </summary>
    public override void DoUpdate(float timeDelta)
    {
        base.DoUpdate(timeDelta);

        var mousePos = Vector2.zero;
        mousePos.x = Mathf.Clamp(App.mousePosition2D.x, 0, App.ScreenWidth);
        mousePos.y = Mathf.Clamp(App.mousePosition2D.y, 0, App.ScreenHeight);

        // Depth of the first layer, used as the unit for the others; if it sits at the
        // background's z, this is zero and the ratio below divides by zero.
        float backgroundZDepth = Math.Abs(m_layers[0].transform.position.z - m_background.transform.position.z);
        Vector2 posShift = mousePos - m_centralPoint;
        foreach (var layer in m_layers)
        {
            if (layer != null)
            {
                // The mouse offset from the center is normalized per axis; with the center at
                // mid-screen it ranges from -0.5 to 0.5.
                Vector2 shift = new Vector2(posShift.x / App.ScreenWidth, posShift.y / App.ScreenHeight);
                // Each layer's shift is scaled by its depth relative to the first layer, so layers
                // farther from the background move more.
                shift *= Mathf.Abs(layer.transform.position.z - m_background.transform.position.z) / backgroundZDepth;
                // Layers move opposite to the mouse and are positioned from their start position,
                // so no drift builds up between updates.
                layer.transform.position = m_startPositions[layer] - new Vector3(shift.x * m_maxShift.x, shift.y * m_maxShift.y, 0.0f);
            }
        }
    }

    /// <summary>
    /// Comparer of two game objects by z depth.
    /// </summary>
    /// <returns>1 if a's z is greater than b's one, -1 otherwise.</returns>
    private static int CompareZ(GameObject a, GameObject b)
    {
        // The comparer never returns 0, so layers with equal z are placed in no fixed order.
        return (a.transform.position.z > b.transform.position.z) ? 1 : -1;
    }

    public void Addlayer(GameObject obj)
    {
		if (obj != null) {

			if (m_layers.Contains (obj)) {
				m_startPositions[obj]=obj.transform.position;
			
			} else {
				m_layers.Add (obj);
				
				if (!m_startPositions.ContainsKey (obj)) {
					
					Vector3	 temp=obj.transform.position;
					// The full position is stored, so the layer keeps its start z.
					m_startPositions.Add (obj, temp);
				}
			}

		} else {
			LOG.LogWarning ("Paralax not modified");
        }
    }
}
