/*
 * Bottom panel shown during minigames, with a help button and a skip button on a cooldown. While
 * visible, each update counts the cooldown down, feeds progress to IngamePanel's hint fill, and
 * enables skip once it reaches zero. Skipping asks for confirmation and then marks the current
 * Scene complete. Help shows the current screen's help text and disables the button until the
 * window closes. On Easy the skip button is disabled and the cooldown never runs.
 */
using Actions;
using UnityEngine;

public class MinigamePanel : GenericPanel<MinigamePanel> {
    /// <summary>
    /// Cooldown length in seconds before skip becomes available.
    /// </summary>
    public const float s_skipCooldownTime = 60f;

    public Button m_skipButton;
    public Button m_helpButton;

    private float m_skipCooldown = s_skipCooldownTime;

	void OnAwake()
    {
        // On phones the help button is enlarged by 30% and moved.
        if (App.isPhone)
        {
            m_helpButton.transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
            m_helpButton.transform.localPosition = new Vector3(512, 36, -200);
        }

        // Clicking the disabled skip button plays a refusal sound and shows a cooldown tip.
        m_skipButton.onDisabledClick += (MouseResponder obj) =>
        {
            AudioSystem.PlaySound("common/no_hint");
            IngamePanel.ShowTip(Localization.GetString("skip_being_cooldowned", "tips"));
        };
        m_helpButton.onMouseClick += OnHelpButton;

        Hide();
	}

    void OnHideThis()
    {
        // Hiding slides the panel down by half the screen height.
        transform.localPosition = new Vector3(0, -App.ScreenHeight / 2, -500);
    }

    void OnShowThis()
    {
        transform.localPosition = new Vector3(0, 0, -500);

        if (Profiles.current.options.gameType == GameType.Easy)
        {
            m_skipButton.Disable();
        }
    }

	public override void DoUpdate(float timeDelta)
    {
        if (visible)
        {
            UpdateSkipFill(timeDelta);
        }
	}

    private void UpdateSkipFill(float timeDelta)
    {
        if (Profiles.current.options.gameType == GameType.Easy)
        {
            return;
        }
        bool playBlinking = false;
        // Medium counts at real time and any other non-Easy type at half rate, so the 60 s
        // cooldown takes 120 s there.
        if (m_skipCooldown > 0)
        {
            if (Profiles.current.options.gameType == GameType.Medium)
                m_skipCooldown -= timeDelta;
            else
                m_skipCooldown -= timeDelta * 0.5f;
            // Marks that the cooldown was still running this frame, so the ready blink fires only
            // on the frame it reaches zero.
            playBlinking = true;
        }

        if (m_skipCooldown <= 0)
        {
            m_skipCooldown = 0;
            m_skipButton.Enable();
            IngamePanel.UpdateHintFillProgress(1.0f);

            if (playBlinking)
            {
                IngamePanel.BlinkHintReady();
            }
        }
        else
        {
            m_skipButton.Disable();
            // The fill reaches only half while cooling, then jumps to 1.0 when ready; e.g. with 30
            // s left, (60 - 30) / 60 / 2 = 0.25.
            IngamePanel.UpdateHintFillProgress((s_skipCooldownTime - m_skipCooldown) / s_skipCooldownTime / 2);
        }
    }

    private void OnHelpButton(MouseResponder button)
    {
        Screen screen = App.screenStack.Top();
        if (screen != null)
        {
            InfoWindowScreen.Show(Localization.GetString(screen.name, "help"), OnHelpClose);
            m_helpButton.Disable();
        }
    }

    private void OnHelpClose(InfoWindowScreen scr)
    {
        m_helpButton.Enable();
    }

    /// <summary>
    /// Only an unfinished Scene can be skipped; help stays disabled while the confirmation dialog
    /// is open, and the dialog's callback re-enables it whatever the answer.
    /// </summary>
    private void OnSkipButton(MouseResponder btn)
    {
        m_helpButton.Disable();
        Screen screen = App.screenStack.Top();
        if (screen != null)
        {
            Scene mg = screen as Scene;
            if (mg != null && !mg.complete)
            {
                string dialogScreen = App.isPhone ? "yesno_dialog_mobile" : "yesno_dialog";

                RequestDialog<bool>.DoShow(dialogScreen,
                    (dialog) =>
                    {
                        if (dialog.result)
                        {
                            mg.OnSkip();
                            mg.complete = true;
                            m_skipButton.Disable();
                        }
                        m_helpButton.Enable();
                    },
                    Localization.GetString("want_skip_mg", "common"));
            }
        }
    }

    public static float skipCooldown
    {
        // Without a live instance, reads return the full cooldown and writes are ignored.
        get { return s_instance != null ? s_instance.m_skipCooldown : s_skipCooldownTime; }
        set { if (s_instance != null) s_instance.m_skipCooldown = value; }
    }

    public void Awake()
    {
        // Registers the singleton before OnAwake, which calls Hide.
        s_instance = this;
        OnAwake();
    }

    private void Start()
    {
        m_skipButton.onMouseClick += (MouseResponder mr) =>
            {
                OnSkipButton(mr);
            };

    }

    public override void HideThis()
    {
        base.HideThis();
        m_skipButton.enabled = false; m_skipButton.Hide();
        OnHideThis();
    }

    public override void ShowThis()
    {
        base.ShowThis();
        m_skipButton.enabled = true; m_skipButton.Show();
        m_helpButton.Enable();
        OnShowThis();
    }
}
