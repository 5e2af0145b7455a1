/*
 * Runs the antenna location: it links to the wire zoom and back to 108_barrack_street, registers
 * two collectible eyes, offers a crowbar to find and shows a tip on the antenna that depends on
 * whether the wire is done. The ice and wire layers follow flags set in Scene_110_zoom_wire, so
 * ValidateLayers runs after Start and again whenever a zoom closes.
 */
using AnimationOrTween;
using UnityEngine;

public class Scene_110_antenna : QuestScene
{
    [SerializeField] ActiveZone m_zoneZoomWire;

    [SerializeField] ActiveZone m_portalBack;

    [SerializeField] Sprite m_layerCrowbar;
    [SerializeField] ActiveZone m_zoneFindCrowbsr;
    [SerializeField] ActiveZone m_zoneAntennaTip;

    [SerializeField] ActiveZone m_zoneComeBeh1;
    [SerializeField] ActiveZone m_zoneTakeBeh1;

    [SerializeField] ActiveZone m_zoneComeBeh2;
    [SerializeField] ActiveZone m_zoneTakeBeh2;
    
    [SerializeField] Sprite m_layerHideBeh1;
    [SerializeField] Sprite m_layerComeBeh1;
    [SerializeField] Sprite m_layerIdleBeh1;

    [SerializeField] Sprite m_layerHideBeh2;
    [SerializeField] Sprite m_layerComeBeh2;
    [SerializeField] Sprite m_layerIdleBeh2;
    
    [SerializeField] Sprite m_layerIce;
    [SerializeField] Sprite m_layerWire1;
    [SerializeField] Sprite m_layerWire2;

    public override void Awake()
    {
        base.Awake();
        CreateZoomLink(m_zoneZoomWire, "110_zoom_wire");
        CreateLevelLink(m_portalBack, "108_barrack_street", Cursor.Type.MoveDown);
    }

    public override void Start()
    {
        base.Start();
        Beholder.AddBeholderEye(name, 250, m_zoneComeBeh1, m_layerHideBeh1, m_layerComeBeh1, m_zoneTakeBeh1, m_layerIdleBeh1);
        Beholder.AddBeholderEye(name, 251, m_zoneComeBeh2, m_layerHideBeh2, m_layerComeBeh2, m_zoneTakeBeh2, m_layerIdleBeh2);
        // The level count of 2 matches the two eyes, 250 and 251, added just above.
        Beholder.SetLevelBeholdersCount(name, 2);

        // The defaults go first, because ValidateLayers can only hide or swap from them and never
        // brings the ice back.
        m_layerIce.Show();
        m_layerWire1.Show();
        m_layerWire2.Hide();

        m_zoneAntennaTip.cursor = Cursor.Type.Zoom;
        m_zoneAntennaTip.onMouseClick += OnZoneTipClick;

        AddFindToolTask("110_crowbar", m_layerCrowbar.gameObject, m_zoneFindCrowbsr,
                    (task) => { });

        ValidateLayers();
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    void ValidateLayers()
    {
        if (GameState.Has("110_boil_applyed") == true)
            m_layerIce.Hide();

        if (GameState.Has("110_wire_complite") == true)
        {
            m_layerWire1.Hide();
            m_layerWire2.Show();
        }
        
    }

    public void OnZoneTipClick(MouseResponder ms)
	{
	    // The text is chosen at click time, so it follows the current 110_wire_complite flag.
	    if (GameState.Has("110_wire_complite") == true)
	        ShowTip("110_antenna_click_work", true);
	    else
            ShowTip("110_antenna_click_unwork", true);
	}
}
