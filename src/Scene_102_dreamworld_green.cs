/*
 * Sets up the green dreamworld scene. Awake wires two level links and one zoom link, and a tip is
 * shown on the first visit. Start registers three beholder eyes under this scene's name, sets the
 * scene's beholder count and adds a click tip on the sphere zone. ValidateLayers runs from Start
 * and again whenever a zoom closes.
 */
using System;
using UnityEngine;

public class Scene_102_dreamworld_green : QuestScene
{
    [SerializeField]
    ActiveZone m_zoneZoomBoat;
    [SerializeField]
    ActiveZone m_portalForwardDumpGreen;
    [SerializeField]
    ActiveZone m_zoneStairsGreen;
    [SerializeField]
    ActiveZone m_zoneSphereTip;

    [SerializeField]
    Sprite m_com;
    [SerializeField]
    Sprite m_hide;
    [SerializeField]
    Sprite m_idle;

    [SerializeField]
    Sprite m_com2;
    [SerializeField]
    Sprite m_com3;
    [SerializeField]
    Sprite m_hide2;
    [SerializeField]
    Sprite m_hide3;
    [SerializeField]
    Sprite m_idle2;
    [SerializeField]
    Sprite m_idle3;

    [SerializeField]
    ActiveZone m_zoneHide;
    [SerializeField]
    ActiveZone m_zoneIdle;

    [SerializeField]
    ActiveZone m_zoneHide2;
    [SerializeField]
    ActiveZone m_zoneHide3;
    [SerializeField]
    ActiveZone m_zoneIdle2;
    [SerializeField]
    ActiveZone m_zoneIdle3;

    public override void Awake()
    {
        base.Awake();
        CreateLevelLink(m_portalForwardDumpGreen, "104_dump_green", Cursor.Type.MoveUp);
        CreateLevelLink(m_zoneStairsGreen, "103_stairs_green", Cursor.Type.MoveLeftUp);
        CreateZoomLink(m_zoneZoomBoat, "102_zoom_boat");
    }

    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();
        ShowTip("102_dreamworld_green_first_visit", true);
    }

    public override void Start()
    {
        base.Start();

        // Each call passes the scene name, an eye id (115 to 117), the hide zone with its sprite,
        // the come sprite, and then the idle zone with its sprite. The three calls differ only in
        // these values.
        Beholder.AddBeholderEye(name, 115, m_zoneHide, m_hide, m_com, m_zoneIdle, m_idle);

        Beholder.AddBeholderEye(name, 116, m_zoneHide2, m_hide2, m_com2, m_zoneIdle2, m_idle2);
        Beholder.AddBeholderEye(name, 117, m_zoneHide3, m_hide3, m_com3, m_zoneIdle3, m_idle3);

        Beholder.SetLevelBeholdersCount(name, 4);
        ShowTipOnClick(m_zoneSphereTip, "102_dreamworld_green_sphere_click");
        ValidateLayers();
    }


    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    void ValidateLayers()
    {

    }
}
