/*
 * Shows the animated logo and fills a progress bar over a fixed 2.5 seconds, then loads the main
 * menu; the bar tracks elapsed time, not real loading work.
 */
using UnityEngine;

public class LoadingScreen : Screen
{
    private const float c_LoadTime = 2.5f;

    [SerializeField]
    private GameContainer		m_progress;
    [SerializeField]
    private Sprite				m_progressFill;

    private float m_curTime = 0;
    private float m_fullScale;
    private bool m_doneLoading = false;

    public override void Start()
    {
        base.Start();

        AudioSystem.PlayInternoise("common/loading");
        CompositionSequence logo = AnimatedLogo.Create();
        logo.AttachTo(gameObject);
        logo.transform.localScale = new Vector3(0.875f, 0.875f, 1.0f);
        logo.transform.position = new Vector3(954.0f, 723.5f, -500);

        // The full width is read from the fill's transform before its sprite scale is reset to
        // one.
        m_fullScale = m_progressFill.transform.localScale.x;

        m_progressFill.scale = Vector2.one;
    }

    public override void DoUpdate(float timeDelta)
    {
        base.DoUpdate(timeDelta);
        if (m_doneLoading)
        {
            return;
        }
        m_curTime += timeDelta;
        // Example: at 1.25 s the fill is half of m_fullScale; at 2.5 s the level load starts, once
        // only, guarded by m_doneLoading.
        if (m_curTime >= c_LoadTime)
        {
            m_doneLoading = true;
            App.LoadLevel("main_menu");
            m_progress.Hide();
        }
        else
        {
            m_progressFill.scale = new Vector2(m_fullScale * m_curTime / c_LoadTime, 1);
        }
    }

}
