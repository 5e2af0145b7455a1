/*
 * Handles the door zoom: applying the medical saw sets GS_02_ZOOM_DOOR_OPEN_DOOR, which
 * Scene_01_zoom_car and Scene_02_clinic_entrance read. A fresh apply also plays the saw sequence
 * and disables the zoom.
 */
using UnityEngine;

public class Scene_02_zoom_door : ZoomSceneTall
{
    [SerializeField] ActiveZone m_zoneApplySaw;
    [SerializeField] CompositionSequence m_animationApplySaw;

    public static string GS_02_ZOOM_DOOR_OPEN_DOOR = "gs_02_zoom_door_open_door";

    public override void Awake()
    {
        base.Awake();

        m_animationApplySaw.Stop();

        ShowTipOnClick(m_zoneApplySaw, "02_zoom_door_closed_door", "02_zoom_door_closed_door1", "02_zoom_door_closed_door2");
    }

    public override void Start()
    {
        base.Start();

        AddApplyToolTask("01_medical_saw", m_zoneApplySaw, (Task task) =>
            {
                m_zoneApplySaw.Hide();
                GameState.Set(GS_02_ZOOM_DOOR_OPEN_DOOR, true);
                if (!task.complete)
                {
                    PlayAnimWithSound(m_animationApplySaw, m_sounds["apply_saw"], false);
                    // Adding the sequence's duration delays the disable until the saw sequence has
                    // played, plus the usual ZoomDisablingTime.
                    DisableAt(m_animationApplySaw.duration + ZoomDisablingTime);
                }
            }, false);
	}
}
