/*
 * Runs the bell zoom: applying the bell tool hangs the bell and records 06_zoom_bell_hung, and
 * ringing it records 06_zoom_bell_rang. The dreamworld hub reads both flags when this zoom closes.
 */
using UnityEngine;

public class Scene_06_zoom_bell : ZoomSceneTall
{
    [SerializeField] private CompositionSequence m_bellHang;
    [SerializeField] private CompositionSequence m_bellRing;
    [SerializeField] private ActiveZone m_zoneBellHang;
    [SerializeField] private ActiveZone m_zoneBellRing;

    public override void Awake()
    {
        base.Awake();
        m_bellHang.Stop();
        m_bellRing.StopAndHide();
        m_zoneBellRing.Hide();
    }
    public override void Start()
    {
        base.Start();

        ShowTipOnClick(m_zoneBellHang, "06_zoom_bell_click_rope", "06_zoom_bell_click_rope1");

        AddApplyToolTask("06_bell", m_zoneBellHang, task =>
        {
            m_zoneBellHang.Hide();
            // The flag is set before the complete check, so it is written on every run of this
            // callback, not only the first.
            GameState.Set("06_zoom_bell_hung", true);

            if (!task.complete)
            {
                PlayAnimWithSound(m_bellHang, m_sounds["apply_bell"]).onFinish += (a) =>
                {
                    m_zoneBellRing.Show();
                };
            }
            else
            {
                m_zoneBellRing.Show();
                m_bellHang.Hide();
                // On a completed task the ring sprite is shown at once in place of the hang
                // animation, without playing it.
                m_bellRing.Show();
            }
        }, false);

        AddTriggerTask(m_zoneBellRing, task =>
        {
            m_zoneBellRing.Hide();
            GameState.Set("06_zoom_bell_rang", true);

            if (!task.complete)
            {
                m_bellHang.Hide();
                PlayAnimWithSound(m_bellRing, m_sounds["bell_ring"]);
                // The zoom disables itself only after the ring animation's full duration. When the
                // task is already complete, it disables at once.
                this.DisableAt(m_bellRing.duration);
            }
            else
            {
                this.Disable();
            }
        }, Cursor.Type.HandAnimated);
    }
}
