/*
 * Runs the medical-kit zoom as a fixed chain: apply 31_flashlight_lamp, pick up 30_flashlight,
 * apply 31_key to the lock, then pick up 30_sleeping_pills, after which the zoom is disabled. Each
 * step's zone is hidden in Awake and shown only from the previous step's callback, so the steps
 * cannot be taken out of order.
 */
using UnityEngine;

public class Scene_30_zoom_medical_kit : ZoomSceneTall
{
    [SerializeField] private ActiveZone m_zoneApplyKey;
    [SerializeField] private ActiveZone m_zoneApplyLamp;
    [SerializeField] private ActiveZone m_zoneFindLamp;
    [SerializeField] private ActiveZone m_zoneFindPills;
    [SerializeField] private Sprite m_layerLamp;
    [SerializeField] private Sprite m_layerLighter;
    [SerializeField] private Sprite m_layerLidClosed;
    [SerializeField] private Sprite m_layerLidOpened;
    [SerializeField] private Sprite m_layerPills;

    public override void Awake()
    {
        base.Awake();

        m_zoneApplyKey.Hide();
        m_zoneFindLamp.Hide();
        m_zoneFindPills.Hide();
        m_layerLamp.Hide();
        m_layerLidOpened.Hide();

        // These tips answer clicks on the lamp and lock zones; each zone is hidden once its tool
        // has been applied.
        ShowTipOnClick(m_zoneApplyLamp, "30_zoom_mediacal_kit_click_flashlight", "30_zoom_mediacal_kit_click_flashlight_1");
        ShowTipOnClick(m_zoneApplyKey,  "30_zoom_mediacal_kit_click_lock", "30_zoom_mediacal_kit_click_lock_1");
    }

    public override void Start()
    {
        base.Start();
        PlaySound(m_sounds["30_internoise"], true);

        AddApplyToolTask("31_flashlight_lamp", m_zoneApplyLamp, task =>
        {
            m_zoneApplyLamp.Hide();
            m_zoneFindLamp.Show();
            m_layerLamp.Show();

            // The sound and tip play only for a fresh application; a restored task shows the lamp
            // and the flashlight zone silently.
            if (!task.complete)
            {
                PlaySound(m_sounds["30_zoom_med_lamp"]);
                ShowTip("30_zoom_mediacal_kit_after_insert_bulb");
            }
        });

        AddFindToolTask("30_flashlight", m_layerLighter.gameObject, m_zoneFindLamp, task =>
        {
            m_zoneApplyKey.Show();
        });

        AddApplyToolTask("31_key", m_zoneApplyKey, task =>
        {
            if (!task.complete)
            {
                PlaySound(m_sounds["30_zoom_med_key_ins"]);
            }

            m_zoneApplyKey.Hide();
            m_zoneFindPills.Show();
            // The closed-lid layer is swapped for the open one, and the pills become findable.
            m_layerLidClosed.Hide();
            m_layerLidOpened.Show();
        });

        AddFindToolTask("30_sleeping_pills", m_layerPills.gameObject, m_zoneFindPills, task => 
        {
            DisableAt(ZoomDisablingTime);
        });
    }
}
