/*
 * Draws the hole under the garage, with links to the balloon and fireburner zooms and back up to
 * the garage. Every item layer starts hidden in Awake. ValidateLayers runs on Start and after each
 * zoom closes, rebuilding those layers from GameState flags set inside the two zooms.
 */
using UnityEngine;

public class Scene_30_zoom_hole : QuestScene
{
    [SerializeField] private ActiveZone m_zoneZoomBaloon;
    [SerializeField] private ActiveZone m_zoneZoomFireburner;
    [SerializeField] private ActiveZone m_portal30ChildhoodGarage;

    [SerializeField] private Sprite m_layerCan;
    [SerializeField] private Sprite m_layerHose;
    [SerializeField] private Sprite m_layerHoseInserted;
    [SerializeField] private Sprite m_layerValve;

    public override void Awake()
    {
        base.Awake();
        m_layerCan.Hide();
        m_layerHose.Hide();
        m_layerHoseInserted.Hide();
        m_layerValve.Hide();

        CreateLevelLink(m_portal30ChildhoodGarage, "30_childhood_garage", Cursor.Type.MoveUp);
        CreateZoomLink(m_zoneZoomBaloon, "30_zoom_baloon");
        CreateZoomLink(m_zoneZoomFireburner, "30_zoom_fireburner");
    }

    public override void Start()
    {
        base.Start();
        PlaySound(m_sounds["30_internoise"], true);
        ValidateLayers();
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    private void ValidateLayers()
    {
        if (GameState.Has("30_zoom_baloon_valve_applied"))
        {
            m_layerValve.Show();
        }

        if (GameState.Has("30_zoom_baloon_hose_inserted"))
        {
            m_layerHose.Show();
        }

        // Runs after the loose-hose check, so when both flags are set the hose connected to the
        // burner replaces the loose-hose layer.
        if (GameState.Has("30_zoom_fireburner_hose_inserted"))
        {
            m_layerHose.Hide();
            m_layerHoseInserted.Show();
        }

        if (GameState.Has("30_zoom_fireburner_can_applied"))
        {
            m_layerCan.Show();
        }

        // Runs after the can-applied check, so a can that was placed and then taken ends up
        // hidden.
        if (GameState.Has("30_zoom_fireburner_can_found"))
        {
            m_layerCan.Hide();
        }
    }
}
