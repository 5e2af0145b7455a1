/*
 * Sets up the garage location. It links back to the childhood home, to its hidden-object scene and
 * to three zooms, and keeps the hole zoom locked until the 32_ladder tool is applied.
 * ValidateLayers reads GameState flags written by the zooms and the HO scene. It reruns on Start
 * and after each zoom closes, so items taken elsewhere disappear here once control returns.
 */
using UnityEngine;

public class Scene_30_childhood_garage : QuestScene
{
    [SerializeField] private ActiveZone m_portal_29ChildhoodHome;
    [SerializeField] private ActiveZone m_zoneZoomHole;
    [SerializeField] private ActiveZone m_zoneZoomMedicalKit;
    [SerializeField] private ActiveZone m_zoneZoomWheel;
    [SerializeField] private ActiveZone m_zoneApplyLadder;
    [SerializeField] private ActiveZone m_zoneHo;

    [SerializeField] private CompositionSequence[] m_animRandom;
    [SerializeField] private Sprite m_layerCan;
    [SerializeField] private Sprite m_layerLadder;

    public override void Awake()
    {
        base.Awake();

        CreateLevelLink(m_portal_29ChildhoodHome, "29_childhood_home", Cursor.Type.MoveDown);
        CreateHOLink(m_zoneHo, "30_childhood_garage_ho");

        CreateFSZoomLink(m_zoneZoomHole, "30_zoom_hole", Cursor.Type.Zoom);
        CreateZoomLink(m_zoneZoomMedicalKit, "30_zoom_medical_kit");
        CreateZoomLink(m_zoneZoomWheel, "30_zoom_wheel");

        // The hole zoom and the ladder layer stay hidden until the ladder task's callback shows
        // them.
        m_zoneZoomHole.Hide();
        m_layerLadder.Hide();

        ShowTipOnClick(m_zoneApplyLadder, "30_click_hole");
    }

    public override void Start()
    {
        base.Start();
        PlaySound(m_sounds["30_internoise"], true);
        PlayRandomAnimation(6f, 20f, m_animRandom);
        AddApplyToolTask("32_ladder", m_zoneApplyLadder, task =>
        {
            // Only the sound depends on a fresh application. The visible state is set either way,
            // so a restored completed task still shows the ladder and the hole zoom.
            if (!task.complete)
            {
                PlaySound(m_sounds["30_apply_ladder"]);
            }

            m_zoneApplyLadder.Hide();
            m_zoneZoomHole.Show();
            m_layerLadder.Show();
        });

        ValidateLayers();
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    private void ValidateLayers()
    {
        if (GameState.Has("30_zoom_wheel_can_found"))
        {
            m_layerCan.Hide();
        }

        if (GameState.Has("30_garage_ho_completed"))
        {
            m_zoneHo.Hide();
        }

        // The razor is added only while the HO completion flag is set and GameState.SetIfNot on
        // 30_garage_razor_found returns true. The inventory panel reloads when the found screen's
        // callback runs.
        if (GameState.Has("30_garage_ho_completed") && GameState.SetIfNot("30_garage_razor_found"))
        {
            ToolFoundScreen.Show(Tools.Add("30_razor"), delegate { InventoryPanel.Reload(true); }, true);
        }

        if (GameState.Has("31_zoom_basket_pills_applied"))
        {
            m_zoneZoomWheel.Hide();
        }
    }
}
