/*
 * Runs the mill street. A ladder applied here opens the gutter zoom, the cut rope can be tied to
 * the wheel, and the wheel object turns every frame while the spinning flag holds. The lock zoom's
 * flag opens the door to the mill interior. ValidateLayers runs at the end of Start and on every
 * zoom close, turning flags set in the zooms into visible layers and zones. When the three rescue
 * flags are all set, it marks the swamp as needing a visit.
 */
using UnityEngine;

/*
  Улица с мельницей
 */
public class Scene_11_mill_street : QuestScene
{
    /// <summary>
    /// Degrees per second about z, used in DoUpdate. At 6, one full turn takes 60 seconds.
    /// </summary>
    public const float WHEEL_ROTATION_SPEED_X = 6;

    [SerializeField] private ActiveZone m_portal_10_Swamp;
    [SerializeField] private ActiveZone m_portal_12_Mill_Inside;
    [SerializeField] private ActiveZone m_zoneZoomGutter;
    [SerializeField] private ActiveZone m_zoneApplyStairs;
    [SerializeField] private ActiveZone m_zoneZoomPost;
    [SerializeField] private ActiveZone m_zoneZoomWheel;
    [SerializeField] private ActiveZone m_zoneZoomLock;
    [SerializeField] private ActiveZone m_zoneTakeRope;
    [SerializeField] private ActiveZone m_zoneTipWheelNotSpinning;
    [SerializeField] private ActiveZone m_zoneTipWheelSpinning;
    [SerializeField] private ActiveZone m_zoneBeholderHide1;
    [SerializeField] private ActiveZone m_zoneBeholderIdle1;
    [SerializeField] private ActiveZone m_zoneBeholderHide2;
    [SerializeField] private ActiveZone m_zoneBeholderIdle2;
    [SerializeField] private ActiveZone m_zoneBeholderHide3;
    [SerializeField] private ActiveZone m_zoneBeholderIdle3;

    [SerializeField] private Sprite m_layerCutRope;
    [SerializeField] private Sprite m_layerCutRope2;
    [SerializeField] private Sprite m_layerRopeOnWheel;
    [SerializeField] private CompositionElement m_layerNormalRope;
    /// <summary>
    /// A plain GameObject whose rotation is changed directly in DoUpdate rather than through an
    /// animation.
    /// </summary>
    [SerializeField] private GameObject m_waterWheel;
    [SerializeField] private CompositionSequence m_animLadder;
    [SerializeField] private CompositionSequence m_animDoor;

    [SerializeField] private CompositionElement m_beholderHide1;
    [SerializeField] private CompositionElement m_beholderCome1;
    [SerializeField] private CompositionElement m_beholderIdle1;
    [SerializeField] private CompositionElement m_beholderHide2;
    [SerializeField] private CompositionElement m_beholderCome2;
    [SerializeField] private CompositionElement m_beholderIdle2;
    [SerializeField] private CompositionElement m_beholderHide3;
    [SerializeField] private CompositionElement m_beholderCome3;
    [SerializeField] private CompositionElement m_beholderIdle3;

    /// <summary>
    /// Hides the interior portal, the rope zone, the gutter zoom and the spinning-wheel tip until
    /// flags or task callbacks reveal them. The tip zones receive their tip keys here.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        m_portal_12_Mill_Inside.Hide();
        m_zoneTakeRope.Hide();
        m_zoneZoomGutter.Hide();
        m_zoneTipWheelSpinning.Hide();

        m_layerCutRope.Hide();
        m_layerCutRope2.Hide();
        m_layerRopeOnWheel.Hide();
        m_animLadder.StopAndHide();
        m_animDoor.Stop();
        ShowTipOnClick(m_zoneApplyStairs, "11_missing_ladder_click", "11_missing_ladder_click1");
        ShowTipOnClick(m_zoneTipWheelNotSpinning, "11_not_spinning_wheel_click", "11_not_spinning_wheel_click1", "11_not_spinning_wheel_click2");
        ShowTipOnClick(m_zoneTipWheelSpinning, "11_spinning_wheel_click", "11_spinning_wheel_click1");
    }

    public override void Start()
    {
        base.Start();

        // The ambient loop is picked by path string here, while the swamp scene picks it from its
        // m_sounds table.
        if (GameState.Has("11_mill_street_wheel_spinning"))
            AudioSystem.PlayInternoise("10/10_internoise_with_wheel");
        else
            AudioSystem.PlayInternoise("10/10_internoise_without_wheel");

        Beholder.AddBeholderEye(name, 20, m_zoneBeholderHide1,
                                m_beholderHide1, m_beholderCome1, m_zoneBeholderIdle1, m_beholderIdle1);
        Beholder.AddBeholderEye(name, 21, m_zoneBeholderHide2,
                                m_beholderHide2, m_beholderCome2, m_zoneBeholderIdle2, m_beholderIdle2);
        Beholder.AddBeholderEye(name, 22, m_zoneBeholderHide3,
                                m_beholderHide3, m_beholderCome3, m_zoneBeholderIdle3, m_beholderIdle3);
        Beholder.SetLevelBeholdersCount(name, 4);

        CreateLevelLink(m_portal_10_Swamp, "10_swamp", Cursor.Type.MoveDown);
        CreateLevelLink(m_portal_12_Mill_Inside, "12_mill_inside", Cursor.Type.MoveLeftUp);
        CreateZoomLink(m_zoneZoomGutter, "11_zoom_gutter");
        CreateZoomLink(m_zoneZoomPost, "11_zoom_post");
        CreateZoomLink(m_zoneZoomWheel, "11_zoom_wheel");
        CreateZoomLink(m_zoneZoomLock, "11_zoom_lock");

        // The ladder flag is also read by the swamp scene to hide its ladder mask. On a fresh
        // apply, the gutter zoom opens after the animation. On a completed task, the ladder is
        // shown through Rewind(true) and the zoom opens at once.
        AddApplyToolTask("12_stairs", m_zoneApplyStairs, delegate(Task task)
        {
            m_zoneApplyStairs.Hide();
            GameState.Set("11_mill_street_ladder_applied");

            if (task.complete == false)
            {
                PlayAnimWithSound(m_animLadder, m_sounds["ladder"]).onFinish += delegate(CompositionSequence a)
                {
                    m_zoneZoomGutter.Show();
                };
            }
            else
            {
                m_animLadder.Show();
                m_animLadder.Rewind(true);
                m_zoneZoomGutter.Show();
            }
        }, false);
        // Tying the rope sets the rope-on-wheel flag and swaps the cut rope for the tied layers.
        // The sound plays only on a fresh trigger.
        AddTriggerTask(m_zoneTakeRope, delegate(Task task)
                       {
                           GameState.Set("11_mill_street_rope_on_wheel");
                           m_zoneTakeRope.Hide();
                           m_zoneTipWheelSpinning.Hide();
                           m_layerCutRope.Hide();
                           m_layerCutRope2.Show();
                           m_layerRopeOnWheel.Show();

                           if (task.complete == false)
                           {
                               PlaySound(m_sounds["tie_rope"]);
                           }
                       }, Cursor.Type.HandAnimated);

        ValidateLayers();
    }

    /// <summary>
    /// Subtracting from the z angle turns the wheel clockwise on screen. For example, with
    /// timeDelta 0.5 the angle drops by 3 degrees.
    /// </summary>
    public override void DoUpdate(float timeDelta)
    {
        base.DoUpdate(timeDelta);

        if (GameState.Has("11_mill_street_wheel_spinning"))
            m_waterWheel.transform.eulerAngles -= new Vector3(0, 0, WHEEL_ROTATION_SPEED_X * timeDelta);
    }

    /// <summary>
    /// The door opens only on a zoom close after the lock flag is set. SetIfNot makes the animation
    /// play once. Later passes show the open door through the Rewind(true) call in ValidateLayers.
    /// </summary>
    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
        if (GameState.Has("11_zoom_lock_complite"))
        {
            if (GameState.SetIfNot("11_mill_steet_door_opened", true))
            {
                PlayAnimWithSound(m_animDoor, m_sounds["door_open"]).onFinish += delegate(CompositionSequence a)
                {
                    m_portal_12_Mill_Inside.Show();
                };
            }
        }
    }

    /// <summary>
    /// Block order matters. With the cut rope, spinning and rope-on-wheel flags all set, the
    /// take-rope zone is shown and then hidden again, and the spinning tip is shown and then hidden
    /// by the rope-on-wheel block.
    /// </summary>
    public void ValidateLayers()
    {
        if (GameState.Has("11_zoom_post_rope_cut"))
        {
            m_layerNormalRope.Hide();
            m_layerCutRope.Show();
            m_zoneTakeRope.Show();
        }

        if (GameState.Has("11_mill_steet_door_opened"))
        {
            m_animDoor.Rewind(true);
            m_portal_12_Mill_Inside.Show();
        }

        if (GameState.Has("11_mill_street_wheel_spinning"))
        {
            m_zoneTipWheelNotSpinning.Hide();
            m_zoneTipWheelSpinning.Show();
        }
        
        if (GameState.Has("11_mill_street_rope_on_wheel"))
        {
            m_zoneTipWheelSpinning.Hide();
            m_zoneTakeRope.Hide();
            m_layerCutRope.Hide();
        }

        // The same three flags that start the rescue movie in the swamp scene.
        if (GameState.Has("10_zoom_post_rope_cut")
            && GameState.Has("11_mill_street_rope_on_wheel")
            && GameState.Has("11_mill_street_wheel_spinning"))
        {
            GameState.Set("10_swamp_is_needed_visit", true);
        }
    }
}
