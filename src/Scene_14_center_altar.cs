/*
 * Runs the central altar scene, reached from the dreamworld hub, with links to the two side zooms,
 * the aqualung zoom and the rings minigame. Awake hides the layers that only flags may reveal and
 * starts each star element looping at random through PlayRand. Start adds two beholder eyes and
 * calls ValidateLayers. ValidateLayers also runs each time a zoom closes, so flags set inside a
 * zoom show here without reloading the scene. It only shows or hides objects according to
 * GameState flags.
 */
using UnityEngine;

public class Scene_14_center_altar : QuestScene {
    [SerializeField] private ActiveZone m_portal_back;
    [SerializeField] private ActiveZone m_zoneZoomLeft;
    [SerializeField] private ActiveZone m_zoneZoomRight;
    [SerializeField] private ActiveZone m_zoneZoomAqualung;
    [SerializeField] private ActiveZone m_zoneMgRings;
    [SerializeField] private CompositionSequence m_animStars1;
    [SerializeField] private CompositionSequence m_animStars2;
    [SerializeField] Sprite m_layerBallon;
    [SerializeField] Sprite m_layerFlippers;
    [SerializeField] private Sprite m_layerMask;
    [SerializeField] private Sprite m_layerSuit;
    [SerializeField] private Sprite m_layerAltarLeftGreen;
    [SerializeField] private Sprite m_layerAltarRightGreen;
    [SerializeField] private Sprite m_layerBackgroundGreen;
    [SerializeField] private Sprite m_layerBackgroundRightGreen;

    [SerializeField] private GameObject m_aqualung;

    [SerializeField] private Sprite m_layerPliers;

    [SerializeField] private Sprite m_layerLeftTop;
    [SerializeField] private Sprite m_layerLeftTopOpen;
    [SerializeField] private Sprite m_layerRightTop;
    [SerializeField] private Sprite m_layerRightTopOpen;

    [SerializeField] private Sprite m_layerSnow;
    [SerializeField] private Sprite m_layerFire;
    [SerializeField] private Sprite m_layerIceAxe;
    [SerializeField] private Sprite m_layerIceAxeHandle;
    
    [SerializeField] CompositionElement m_beholder1hide;
	[SerializeField] CompositionElement m_beholder1come;
	[SerializeField] CompositionElement m_beholder1idle;
	[SerializeField] CompositionElement m_beholder2hide;
	[SerializeField] CompositionElement m_beholder2come;
	[SerializeField] CompositionElement m_beholder2idle;
	[SerializeField] private ActiveZone m_zoneBeholder1hide;
	[SerializeField] private ActiveZone m_zoneBeholder1idle;
	[SerializeField] private ActiveZone m_zoneBeholder2hide;
	[SerializeField] private ActiveZone m_zoneBeholder2idle;

    //=================================
    public override void Awake() {
        base.Awake();

        m_layerMask.Hide();
        m_layerFlippers.Hide();

        m_layerLeftTopOpen.Hide();
        m_layerRightTopOpen.Hide();

        m_layerFire.Hide();
        m_layerSnow.Hide();
        m_layerIceAxeHandle.Hide();

        m_layerAltarLeftGreen.Hide();
        m_layerAltarRightGreen.Hide();
        m_layerBackgroundGreen.Hide();
        m_layerBackgroundRightGreen.Hide();

        // The sequences themselves are stopped; each element then has manualUpdate cleared and is
        // scheduled on its own by PlayRand, so the stars blink out of step.
        m_animStars1.StopAndHide();
        m_animStars2.StopAndHide();
        foreach(var anim in m_animStars1.GetObjects<CompositionElement>()) {
            anim.manualUpdate = false;
            PlayRand(anim);
        }
        foreach (var anim in m_animStars2.GetObjects<CompositionElement>()) {
            anim.manualUpdate = false;
            PlayRand(anim);
        }

        CreateLevelLink(m_portal_back, "13_dreamworld_3", Cursor.Type.MoveDown);

        CreateZoomLink(m_zoneZoomLeft, "14_zoom_left");
        CreateZoomLink(m_zoneZoomRight, "14_zoom_right");
        CreateZoomLink(m_zoneZoomAqualung, "14_zoom_aqualung");
        CreateMGLink(m_zoneMgRings, "14_mg_rings");
    }
    // ************************************************
    public override void Start() {
        base.Start();

        Beholder.AddBeholderEye(name, 16, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name, 19, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
        Beholder.SetLevelBeholdersCount(name, 2);

        ValidateLayers();
    }

    /// <summary>
    /// Runs after the base close handling, so anything changed in the zoom (items found, signs
    /// inserted, plates opened) is reflected at once.
    /// </summary>
    public override void OnZoomClose(ZoomScene zoom) {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    private void ValidateLayers() {
        if (GameState.Has("14_mg_rings_sphere_find")) {
            m_zoneMgRings.Hide();
        }

        if (GameState.Has("14_zoom_aqualung_mask_applied")) {
            m_layerMask.Show();
        }
        
        if (GameState.Has("14_zoom_aqualung_flippers_applied")) {
            m_layerFlippers.Show();
        }
        if (GameState.Has("14_zoom_aqualung_found")) {
            // The aqualung is a GameObject rather than a sprite layer, so it is deactivated
            // instead of hidden.
            m_aqualung.SetActive(false);
        }

        if (GameState.Has("14_zoom_left_pliers_found")) {
            m_layerPliers.Hide();
        }        
        // A found axe outranks an applied handle: once the axe is taken both of its layers hide,
        // and otherwise an applied handle makes the handle layer show.
        if (GameState.Has("14_zoom_left_ice_axe_found")) {
            m_layerIceAxe.Hide();
            m_layerIceAxeHandle.Hide();
        } else if (GameState.Has("14_zoom_left_handle_applyed")) {
            m_layerIceAxeHandle.Show();
        }

        // The open plate outranks the inserted sign, matching the zooms, where opening the plate
        // hides the sign layer.
        if (GameState.Has("14_zoom_right_open_plate")) {
            m_layerFire.Hide();
            m_layerRightTop.Hide();
            m_layerRightTopOpen.Show();
        } else if ( GameState.Has("14_zoom_right_fire_sign_inserted")) {
            m_layerFire.Show();
        }
        if (GameState.Has("14_zoom_left_open_plate")) {
            m_layerSnow.Hide();
            m_layerLeftTop.Hide();
            m_layerLeftTopOpen.Show();
        } else if (GameState.Has("14_zoom_left_snowflake_sign_inserted")) {
            m_layerSnow.Show();
        }

        // Each side's green layers light up once its part is found, the same flags the dreamworld
        // hub uses for its green plates.
        if (GameState.Has("17_zoom_floor_chip_found")) {
            m_layerBackgroundRightGreen.Show();
            m_layerAltarRightGreen.Show();
        }
        if (GameState.Has("10_zoom_bridge_clock_part_found")) {
            m_layerBackgroundGreen.Show();
            m_layerAltarLeftGreen.Show();
        }

        // The left zoom stays reachable after its button so its remaining pickups can still be
        // taken; the right one hides once its button is pushed and its pliers are found.
        if (GameState.Has("14_zoom_right_button_pushed") && GameState.Has("14_zoom_left_pliers_found")) {
            m_zoneZoomRight.Hide();
        }
    }

    /// <summary>
    /// Loops forever for each element: it waits a random time between 0 and 5 seconds, shows and
    /// plays the element, then hides it after animator.animationTime and schedules the next round.
    /// For example, a 3.2 s wait and a 0.8 s animation give a 4 s cycle, followed by a new random
    /// wait.
    /// </summary>
    void PlayRand(CompositionElement anim) {
        anim.AddTimer(Randomizer.Float(0, 5), (finish) => {
            anim.Show();
            anim.paused = false;
            anim.animator.Play();
            anim.AddTimer(anim.animator.animationTime, (timer) => {
                anim.Hide();
                PlayRand(anim);
            });
        });
        
    }
}
