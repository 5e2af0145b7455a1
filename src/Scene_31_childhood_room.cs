/*
 * Sets up the childhood room: links to the home, its hidden-object scene and two zooms, and
 * registers three beholder eyes. It also runs random ambient animations and offers a knife to find
 * and a Benny trigger that plays a movie. The HO link stays hidden until
 * 31_zoom_bed_flashlight_applied is set. From then on, ValidateLayers, run on Start and after each
 * zoom closes, shows the link, loads the HO scene while it has no visited flag, and hands out
 * 31_key after the HO is completed.
 */
using UnityEngine;

public class Scene_31_childhood_room : QuestScene
{
    [SerializeField] private ActiveZone          m_portal_29ChildhoodHome;
    [SerializeField] private ActiveZone          m_zoneZoomBasket;
    [SerializeField] private ActiveZone          m_zoneZoomBed;
    [SerializeField] private ActiveZone          m_zoneFindKnife;
    [SerializeField] private ActiveZone          m_zoneHo;
    [SerializeField] private ActiveZone          m_zoneBenny;
    [SerializeField] private ActiveZone          m_zoneTipGuitar;
    [SerializeField] private ActiveZone          m_zoneTipFlag;
    [SerializeField] private ActiveZone          m_zoneTipChemicals;
    [SerializeField] private Sprite              m_layerKnife;
    [SerializeField] private CompositionSequence[] m_animRandom;
    [SerializeField] private CompositionSequence m_animBenny;

    [SerializeField] private CompositionSequence m_beholder1hide;
    [SerializeField] private CompositionSequence m_beholder1come;
    [SerializeField] private CompositionSequence m_beholder1idle;

    [SerializeField] private CompositionSequence m_beholder2hide;
    [SerializeField] private CompositionSequence m_beholder2come;
    [SerializeField] private CompositionSequence m_beholder2idle;

    [SerializeField] private CompositionSequence m_beholder3hide;
    [SerializeField] private CompositionSequence m_beholder3come;
    [SerializeField] private CompositionSequence m_beholder3idle;

    [SerializeField] private ActiveZone m_zoneBeholder1hide;
    [SerializeField] private ActiveZone m_zoneBeholder1idle;

    [SerializeField] private ActiveZone m_zoneBeholder2hide;
    [SerializeField] private ActiveZone m_zoneBeholder2idle;   

    [SerializeField] private ActiveZone m_zoneBeholder3hide;
    [SerializeField] private ActiveZone m_zoneBeholder3idle;   


    // ------------------- Awake --------------- ---------------------
    public override void Awake()
    {
        base.Awake();
        // Shown only by ValidateLayers, once the bed zoom flag is set.
        m_zoneHo.Hide();

        CreateLevelLink(m_portal_29ChildhoodHome,  "29_childhood_home", Cursor.Type.MoveDown);
        CreateHOLink(m_zoneHo, "31_childhood_room_ho");
        CreateZoomLink(m_zoneZoomBasket, "31_zoom_basket");        
        CreateZoomLink(m_zoneZoomBed, "31_zoom_bed");

        ShowTipOnClick(m_zoneTipChemicals, "31_click_chemicals");
        ShowTipOnClick(m_zoneTipFlag, "31_click_flag");
        ShowTipOnClick(m_zoneTipGuitar, "31_click_guitar");
    }

    // ------------------- Start --------------- ---------------------
    public override void Start()
    {
        base.Start();
        // Each eye is registered under this scene's name with its own number, hide and idle zones
        // and three sequences; the level's beholder count is then set to 4.
        Beholder.AddBeholderEye(name, 91, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
        Beholder.AddBeholderEye(name, 92, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
        Beholder.AddBeholderEye(name, 93, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);
        Beholder.SetLevelBeholdersCount(name, 4);

        PlayRandomAnimation(10f, 20f, m_animRandom);

        // The knife find task has an empty callback, so finding the knife changes nothing else in
        // this scene.
        AddFindToolTask("31_knife", m_layerKnife.gameObject, m_zoneFindKnife, task => {});

        AddTriggerTask(m_zoneBenny, task =>
        {
            m_zoneBenny.Hide();

            // On a fresh use, the movie plays and its callback starts the Benny sound. When the
            // movie finishes, the sound is stopped, the Benny animation removed and a tip shown. A
            // restored task only removes the animation.
            if (!task.complete)
            {
                var movie = PlayMovie("31_benny", 8f, () => PlaySound(m_sounds["31_benny"]));
                movie.onFinish += () =>
                {
                    StopSound(m_sounds["31_benny"]);
                    m_animBenny.StopAndHide();
                    ShowTip("31_after_benny");
                };
            }
            else
            {
                m_animBenny.StopAndHide();
            }

        }, Cursor.Type.Zoom);

        ValidateLayers();
    }

    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();
        ShowTip("31_first_visit");
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    private void ValidateLayers()
    {
        if (GameState.Has("31_zoom_bed_flashlight_applied"))
        {
            m_zoneHo.Show();
        }

        // The HO scene loads by itself only while the flashlight flag is set and GameState has no
        // visited flag for the HO scene, formed from its name plus Scene.Suffix._visited.
        if ( GameState.Has("31_zoom_bed_flashlight_applied") && !GameState.Has("31_childhood_room_ho" + Scene.Suffix._visited) )
        {
            App.LoadLevel("31_childhood_room_ho");
        }

        // Runs after the show step, so a completed HO hides the link even though the flashlight
        // flag keeps asking for it to be shown.
        if (GameState.Has("31_room_ho_completed"))
        {
            m_zoneHo.Hide();
        }

        // As in the garage, the key reward depends on the HO completion flag and on
        // GameState.SetIfNot for 31_room_key_found; the inventory reloads when the found screen's
        // callback runs.
        if (GameState.Has("31_room_ho_completed") && GameState.SetIfNot("31_room_key_found"))
        {
            ToolFoundScreen.Show(Tools.Add("31_key"), delegate { InventoryPanel.Reload(true); }, true);
        }
    }
}
