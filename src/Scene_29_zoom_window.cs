/*
 * Runs the zoomed window puzzle in three stages. Clicking the shut window only plays a failed
 * opening attempt. Applying the 30_grease tool pours the fat, drops the window and reveals the
 * opening zone. Clicking that zone opens the window, sets 29_zoom_window_opened and schedules the
 * zoom's disabling. Start hides every later-stage zone and animation up front, and each stage's
 * end state is shown only from the previous stage's callback, so the zones appear strictly in that
 * order.
 */
using UnityEngine;

public class Scene_29_zoom_window : ZoomSceneWide
{
    [SerializeField] private ActiveZone   m_zoneApplyGrease;
    [SerializeField] private ActiveZone   m_zoneOpenWindow;
    [SerializeField] private ActiveZone   m_zoneTryToOpen;
    [SerializeField] private CompositionSequence m_animFatPouring;
    [SerializeField] private CompositionSequence m_animWindowClosedAction;
    [SerializeField] private CompositionSequence m_animWindowFallDown;
    [SerializeField] private CompositionSequence m_animWindowOpening;

    [SerializeField] private CompositionSequence m_beholder1hide;
    [SerializeField] private CompositionSequence m_beholder1come;
    [SerializeField] private CompositionSequence m_beholder1idle;

    [SerializeField] private ActiveZone m_zoneBeholder1hide;
    [SerializeField] private ActiveZone m_zoneBeholder1idle;

    public override void Start()
    {
        base.Start();

        // Registers a beholder eye under 29_childhood_home with this zoom's hide and idle zones
        // and its three sequences; the 85 is passed through as given.
        Beholder.AddBeholderEye("29_childhood_home", 85, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
        PlaySound(m_sounds["internoise"], true);

        m_zoneOpenWindow.Hide();
        m_animWindowClosedAction.Stop();
        m_animFatPouring.StopAndHide();
        m_animWindowFallDown.StopAndHide();
        m_animWindowOpening.StopAndHide();

        m_zoneTryToOpen.cursor = Cursor.Type.HandAnimated;

        ShowTipOnClick(m_zoneApplyGrease, "29_zoom_window_click", "29_zoom_window_click_1");
        m_zoneTryToOpen.onMouseClick += OnWidowClick;

        AddApplyToolTask("30_grease", m_zoneApplyGrease, task =>
        {
            m_zoneApplyGrease.Hide();
            m_zoneTryToOpen.Hide();
            m_animWindowClosedAction.Hide();

            // On a fresh use, the pouring and falling animations play one after the other before
            // the opening zone appears. When the task is already complete, the else branch goes
            // straight to the open-ready state with no animation.
            if (!task.complete)
            {
                PlayAnimWithSound(m_animFatPouring, m_sounds["pouring"]).onFinish += delegate
                {
                    m_animFatPouring.Hide();
                    ShowTip("29_zoom_window_click_after_grease");

                    PlayAnimWithSound(m_animWindowFallDown, m_sounds["window_fall"]).onFinish += delegate
                    {
                        m_animWindowFallDown.Hide();
                        m_animWindowOpening.Show();

                        m_zoneOpenWindow.Show();
                    };
                };
            }
            else
            {
                m_animWindowOpening.Show();
                m_zoneOpenWindow.Show();
            }
        });

        AddTriggerTask(m_zoneOpenWindow, task =>
        {
            m_zoneOpenWindow.Hide();
            GameState.Set("29_zoom_window_opened");
            PlayAnimWithSound(m_animWindowOpening, m_sounds["window_open"]);

            // Disabling after the opening sequence's own duration keeps the zoom up until the
            // window has visibly opened.
            DisableAt(m_animWindowOpening.duration);
        }, Cursor.Type.HandAnimated);
    }

    private void OnWidowClick(MouseResponder mr)
    {
        // The zone is hidden while the failed attempt plays, so repeated clicks cannot restart it;
        // the onFinish handler shows it again.
        m_zoneTryToOpen.Hide();
        PlayAnimWithSound(m_animWindowClosedAction, m_sounds["try_to_open"]).onFinish += delegate { m_zoneTryToOpen.Show(); };
    }
}
