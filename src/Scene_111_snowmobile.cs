/*
 * Runs the snowmobile location, which links to the panel, door and gas tank zooms, back to
 * 107_polar and to the cabin hidden-object scene. Its layers mirror flags set by those zooms: the
 * gas tank stages, the opened door, the opened hatch and the finished cabin scene. Awake sets the
 * default hidden state, Start adds the finds and eyes, and ValidateLayers reapplies the flags
 * after Start and after each zoom closes. The third eye counted here, 254, is registered by
 * Scene_111_zoom_gas_tank under this scene's name.
 */
using AnimationOrTween;
using UnityEngine;

public class Scene_111_snowmobile : QuestScene
{
    [SerializeField] Sprite m_layerKettle;
    [SerializeField] Sprite m_container;
    [SerializeField] Sprite m_coverOpened;
    [SerializeField] Sprite m_doorClosed;
    [SerializeField] CompositionSequence m_doorOpened2;
    [SerializeField] Sprite m_hatchClosed;
	[SerializeField] Sprite m_hose;
	[SerializeField] GameContainer m_openHatch;
    [SerializeField] ActiveZone m_zoneZoomPanel;
    [SerializeField] ActiveZone m_zoneZoomDoor;
    [SerializeField] ActiveZone m_zoneZoomGasTank;
    [SerializeField] ActiveZone m_zoneZoomDoorToHO;

    [SerializeField] ActiveZone m_portalBack;

    [SerializeField] ActiveZone m_zoneFindMirror;
    [SerializeField] Sprite m_layerBrokenMirror;

    [SerializeField] Sprite m_layerDart;
    [SerializeField] ActiveZone m_zoneFindDart;
    [SerializeField] ActiveZone m_zoneFindKettle;

    [SerializeField] ActiveZone m_zoneComeBeh1;
    [SerializeField] ActiveZone m_zoneTakeBeh1;

    [SerializeField] ActiveZone m_zoneComeBeh2;
    [SerializeField] ActiveZone m_zoneTakeBeh2;

    [SerializeField] Sprite m_layerHideBeh1;
    [SerializeField] Sprite m_layerComeBeh1;
    [SerializeField] Sprite m_layerIdlebeh1;

    [SerializeField] Sprite m_layerHideBeh2;
    [SerializeField] Sprite m_layerComeBeh2;
    [SerializeField] Sprite m_layerIdlebeh2;



    public override void Awake()
    {
        base.Awake();
        CreateZoomLink(m_zoneZoomPanel, "111_zoom_panel");
        CreateZoomLink(m_zoneZoomDoor, "111_zoom_door");
        CreateZoomLink(m_zoneZoomGasTank, "111_zoom_gas_tank");
        CreateLevelLink(m_portalBack, "107_polar", Cursor.Type.MoveDown);
        CreateHOLink(m_zoneZoomDoorToHO, "111_cabina_ho");

        m_openHatch.Hide();
        m_hose.Hide();
        m_doorOpened2.StopAndHide();
        m_coverOpened.Hide();
        m_container.Hide();
        // The cabin hidden-object link stays hidden until ValidateLayers sees the door flag
        // 111_apply_key.
        m_zoneZoomDoorToHO.Hide();

        m_layerDart.Hide();
        m_zoneFindDart.Hide();

        m_zoneFindMirror.Show();
        m_zoneZoomDoor.Hide();
        
    }

    public override void Start()
    {
        base.Start();
        Beholder.AddBeholderEye(name, 252, m_zoneComeBeh1, m_layerHideBeh1, m_layerComeBeh1, m_zoneTakeBeh1, m_layerIdlebeh1);
        Beholder.AddBeholderEye(name, 253, m_zoneComeBeh2, m_layerHideBeh2, m_layerComeBeh2, m_zoneTakeBeh2, m_layerIdlebeh2);
        Beholder.SetLevelBeholdersCount(name, 3);
        
        AddFindToolTask("108_Kettle", m_layerKettle.gameObject, m_zoneFindKettle, null);
        m_findDart = AddFindToolTask("102_sleeping_dart", m_layerDart.gameObject, m_zoneFindDart, null);

        AddFindToolTask("104_part_mirror", m_layerBrokenMirror.gameObject, m_zoneFindMirror,
                (task) =>
                    {
                        m_zoneZoomDoor.Show();
                    });
        
        // The first Start sets 107_first_passage and the second sets 107_second_passage. After
        // that, neither changes.
        if (GameState.Has("107_first_passage") == false)
        {
            GameState.Set("107_first_passage");
        }
        else if (GameState.Has("107_second_passage") == false)
        {
            GameState.Set("107_second_passage");
        }

        


        // This must follow the AddFindToolTask calls, since ValidateLayers reads
        // m_findDart.complete.
        ValidateLayers();
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    void ValidateLayers()
    {
        if(GameState.Has("111_gastank_cover_opened") == true)
			m_coverOpened.Show();
		if (GameState.Has("111_gastank_hose_inserted") == true)
			m_hose.Show();
        if(GameState.Has("111_gastank_canister_setted") == true)
			m_container.Show();
		// A taken canister overrides the earlier shows, so these checks must keep this order.
		if(GameState.Has("111_gastank_canister_taken") == true)
        {
			m_container.Hide();
			m_hose.Hide();
        }

        if (GameState.Has("111_apply_key") == true)
        {
            m_zoneZoomDoor.Hide();
            m_doorClosed.Hide();
            // The door animation is rewound before playing each time the flag is seen, including
            // after every zoom close.
            m_doorOpened2.Rewind(false);
            m_doorOpened2.ShowAndPlay();
            m_zoneZoomDoorToHO.Show();
        }
        // When the cabin scene is done and the hook is not yet held, a one second timer adds the
        // hook and shows it on the found-tool screen. The inventory is then reloaded.
        if (GameState.Has("111_cabin_ho_complite") == true && Tools.Have("108_hook") == false)
        {
            AddTimer(1f, (Timer) =>
            {
                ToolFoundScreen.Show(Tools.Add("108_hook"), c=>
					{
						InventoryPanel.Reload(withFlyingTools: true);
					}, true);
            }
			);
        }
        if (GameState.Has("111_cabin_ho_complite") == true)
            m_zoneZoomDoorToHO.Hide();

        if (GameState.Has("111_panel_open") == true)
        {
            m_openHatch.Show();
            m_hatchClosed.Hide();
            // The dart is offered only while its find task is not complete.
            if (!m_findDart.complete)
            {
                m_layerDart.Show();
                m_zoneFindDart.Show();
            }
        }
    }  

    private FindToolTask m_findDart;
}
