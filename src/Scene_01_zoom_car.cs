/*
 * Drives the car zoom, where the car key opens the door to reveal a saw to find and a link to the
 * bag zoom. ValidateLayers keeps the view in step with flags set elsewhere: the bag zoom's
 * open-bag and find-bell flags and Scene_02_zoom_door's open-door flag. It runs at Start, after
 * the saw is found and whenever a nested zoom closes. The zoom disables itself only once both the
 * saw and the bell have been found.
 */
using UnityEngine;

public class Scene_01_zoom_car : ZoomSceneWide
{
    [SerializeField] ActiveZone m_zoneApplyCarKey;
    [SerializeField] ActiveZone m_zoneFindSaw;
    [SerializeField] ActiveZone m_zoneZoomBag;

    [SerializeField] Sprite m_layerSaw;
    [SerializeField] Sprite m_layerOpenBag;    
    [SerializeField] Sprite m_layerBagMask;

    [SerializeField] CompositionSequence m_animationClosedDoorCar;
    [SerializeField] CompositionSequence m_animationInsideCar;
    [SerializeField] CompositionSequence m_animationOpenDoor;

    [SerializeField] CompositionSequence m_animSnow;

    public const string GS_01_ZOOM_CAR_OPEN_DOOR = "gs_01_zoom_car_open_door";
    public const string SOUND_01_CAR_INTERNOISE = "01/01_car_internoise";

    public override void Awake()
    {
        base.Awake();

        CreateZoomLink(m_zoneZoomBag, "01_zoom_bag");
        m_zoneFindSaw.Hide();
        m_zoneZoomBag.Hide();
        m_layerOpenBag.Hide();        
        m_layerBagMask.Hide();
        ShowTipOnClick(m_zoneApplyCarKey, "01_zoom_car_closed_door", "01_zoom_car_closed_door1");
        m_animationInsideCar.StopAndHide();
        m_animationOpenDoor.StopAndHide();
    }

    public override void Start()
    {
        base.Start();
        PlaySound(SOUND_01_CAR_INTERNOISE, true);
        AddApplyToolTask("01_car_key", m_zoneApplyCarKey, (Task task) =>
        {
            m_zoneApplyCarKey.Hide();
            if (!task.complete)
            {
                // The door flag is set only on the fresh path; after the door sequence,
                // Close(m_closeButton) leaves the zoom. The restored path swaps the closed-door
                // sequence for the inside-car one without closing.
                GameState.Set(GS_01_ZOOM_CAR_OPEN_DOOR);
                PlayAnimWithSound(m_animationOpenDoor, m_sounds["open_door"], false)
                .onFinish += (finish) =>
                            {
                                m_zoneFindSaw.Show();
                                m_zoneZoomBag.Show();
                                Close(m_closeButton);
                            };
            }
            else
            {
                m_zoneFindSaw.Show();
                m_zoneZoomBag.Show();
                m_animationClosedDoorCar.StopAndHide();
                m_animationInsideCar.ShowAndPlay();
            }           
        }, false);

        AddFindToolTask("01_medical_saw", m_layerSaw.gameObject, m_zoneFindSaw, (Task task) =>
        {
            GameState.SetIfNot("01_zoom_car_find_saw");         
            ValidateLayers();
        });

        ValidateLayers();
	}

    /// <summary>
    /// Re-running ValidateLayers here shows the open bag after the player returns from the bag
    /// zoom, and may disable this zoom.
    /// </summary>
    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    void ValidateLayers()
    {
        if(GameState.Has("01_zoom_bag_open_bag"))
        {
            m_layerOpenBag.Show();            
        }

        // The snow sequence is paused once the door zoom has been opened with the saw.
        if(GameState.Has(Scene_02_zoom_door.GS_02_ZOOM_DOOR_OPEN_DOOR))
        {
            m_animSnow.Pause();
        }

        // Both finds are required: with the saw found but not the bell, this view stays active.
        if (GameState.Has("01_zoom_car_find_saw") && GameState.Has("01_zoom_bag_find_bell"))
        {
            DisableAt(ZoomDisablingTime);
        }

    }
}
