/*
 * Countdown panel for a 2700-second time budget, drawn as a vertical fill bar whose height follows
 * the remaining time. GameState flags decide at Awake whether the timer is shown and running, and
 * "time_left" restores the remaining time at Start. Update counts down while active. AddTime and
 * DecreaseTime pause the countdown, animate a marker and the fill to the new level, then restart
 * it. A plus button opens the shop.
 */
using Actions;
using UnityEngine;

public class TimerScale : GenericPanel<TimerScale>
{
    //============constants===========
    private const int MAX_TIME = 2700;
    /// <summary>
    /// Fill y scale per second left: at 2700 s the scale is about 17.5.
    /// </summary>
    private const float SCALE_STEP = 0.0064814813f;
    /// <summary>
    /// Marker height per second left above a base of 370: at 2700 s the marker sits near 680.
    /// </summary>
    private const float POS_STEP = 0.11481482f;
    [SerializeField]
    private CompositionSequence m_animShowTimer;

    [SerializeField]
    private CompositionElement m_animTimeAdd;

    [SerializeField]
    private CompositionElement m_animTimeDecrease;

    [SerializeField]
    private Sprite m_timerFill;

    [SerializeField]
    private Texture m_plusButtonTexture;
    private float m_timerSpeed = 1f;
    private float m_time;
    private bool m_active = false;
    protected Button m_plusButton;
    protected static Vector2 s_plusButtonSize = Vector2.zero;

    public float time
    {
        get { return m_time; }
    }

    public float speed
    {
        get { return m_timerSpeed; }
        set { m_timerSpeed = value; }
    }

    public bool active
    {
        get { return m_active; }
        set { m_active = value; }
    }

    void Awake()
    {
        // The static size is set before Button.Create uses it.
        s_plusButtonSize = new Vector2(50, 50);
        m_plusButton = Button.Create("plus_button", null, m_plusButtonTexture, s_plusButtonSize);
        m_plusButton.transform.parent = transform;
        m_plusButton.transform.localPosition = new Vector3(-56, 530, -110);
        m_plusButton.MouseEnterSound = "common/button_enter";
        m_plusButton.MouseClickSound = "common/button_click";
        m_plusButton.onMouseClick += (MouseResponder mr) =>
        {
            App.LoadScreen("shop_window");
        };
        m_animShowTimer.Stop();
        m_animTimeAdd.Hide();
        m_animTimeDecrease.Hide();
        s_instance = this;
        // Shown and running only if the timer was activated earlier and unlimited mode is off;
        // otherwise every timer part is hidden.
        if (GameState.Has("timer_activated") && !GameState.Has("unlimited_mode_enabled"))
        {
           m_animShowTimer.Rewind(true);
           m_timerFill.Show();
           m_plusButton.Show();
           m_active = true;
        }
        else
        {
            m_animShowTimer.Hide();
            m_timerFill.Hide();
            m_plusButton.Hide();
            m_active = false;
        }
    }

    void Start()
    {
        if (GameState.Has("time_left"))
        {
            m_time = (float)GameState.Get("time_left");
        }
        else
        {
            m_time = MAX_TIME;
        }
    }

    void Update()
    {
        // Stops at zero or below, and never counts in unlimited mode even while active.
        if (m_active && m_time > 0 && !GameState.Has("unlimited_mode_enabled"))
        {
            m_time = m_time - Time.deltaTime;
            m_timerFill.scale = new Vector2(1.5f, m_time * SCALE_STEP);
        }
        ChangeColor();
    }

    private void ChangeColor()
    {
        // Thresholds use integer halves: above 1350 s, between 675 and 1350 s, and otherwise the
        // last colour with a fade-out/fade-in blink.
        if (m_time > MAX_TIME / 2)
        {
            m_timerFill.color = new Color32(1, 116, 190, 255);
        }
        else if (m_time < MAX_TIME / 2 && m_time > MAX_TIME / 4)
        {
            m_timerFill.color = new Color32(106, 97, 1, 255);
        }
        else
        {
            m_timerFill.color = new Color32(232, 34, 1, 255);
            FadeOut r = Actions.FadeOut.Create(0.5f);
            FadeIn g = Actions.FadeIn.Create(0.5f);
            m_timerFill.RunAction(Repeat.Create(Sequence.Create(r, g), 1));
        }
    }

    /// <summary>
    /// Starts a fresh full budget and records "timer_activated" only if it is not already set.
    /// </summary>
    public virtual void Activate()
    {
        GameState.SetIfNot("timer_activated", true);
        m_timerFill.Show();
        m_plusButton.Show();
        m_animShowTimer.ShowAndPlay();
        m_active = true;
        m_time = MAX_TIME;
    }

    public virtual void StartTimer()
    {
         m_active = true;
    }

    public virtual void StopTimer()
    {
         m_active = false;
    }

    public virtual void AddTime(float time)
    {
        float duration = 1.467f;
        // Ignored while inactive, which includes the span when an earlier add or decrease is still
        // animating, since both pause the timer.
        if (m_active)
        {
            StopTimer();
            Vector3 oldPosAdd = new Vector3(m_animTimeAdd.transform.position.x, m_time * POS_STEP + 370f, m_animTimeAdd.transform.position.z);
            // Clamped to the maximum; e.g. 2500 + 400 stops at 2700.
            if (m_time + time >= MAX_TIME)
            {
                m_time = MAX_TIME;
            }
            else
            {
                m_time = m_time + time;
            }
            m_animTimeAdd.Show();
            m_animTimeAdd.PlayAnimation(ChangeType.StartToEnd);

            // Example: with 1000 s left the marker starts near y 484.8; after adding 500 it moves
            // to about 542.2 over 1.467 s.
            Vector3 newPosAdd = new Vector3(m_animTimeAdd.transform.position.x, m_time * POS_STEP + 370f, m_animTimeAdd.transform.position.z);
            Vector2 newScaleFill = new Vector2(m_timerFill.transform.localScale.x, m_time * SCALE_STEP);

            Vector3Action a = Actions.Vector3Action.Create("position", m_animTimeAdd.transform, duration, oldPosAdd, newPosAdd);
            Vector3Action b = Actions.Vector3Action.Create("localScale", m_timerFill.transform, duration, m_timerFill.transform.localScale, newScaleFill);
            Spawn c = Spawn.Create(a, b);
            // The marker and fill animate together; when both finish, the marker hides and the
            // countdown resumes.
            SingleAction seq = Sequence.Create(c, CallFunc.Create(() =>
            {
                m_animTimeAdd.Hide();
                StartTimer();
            }));
            RunAction(seq);
        }
    }

    public virtual void DecreaseTime(float time)
    {
        float duration = 1.233f;
        // Requires time left; the subtraction is not clamped, so the result can drop below zero,
        // where Update stops counting.
        if (m_time > 0 && m_active)
        {
            StopTimer();
            Vector3 oldPosAdd = new Vector3(m_animTimeDecrease.transform.position.x, m_time * POS_STEP + 370f, m_animTimeDecrease.transform.position.z);

            m_time = m_time - time;

            m_animTimeDecrease.Show();
            m_animTimeDecrease.PlayAnimation(ChangeType.StartToEnd);

            Vector3 newPosAdd = new Vector3(m_animTimeDecrease.transform.position.x, m_time * POS_STEP + 370f, m_animTimeDecrease.transform.position.z);
            Vector2 newScaleFill = new Vector2(m_timerFill.transform.localScale.x, m_time * SCALE_STEP);

            // Unlike AddTime, cancels every running action on this panel first.
            actionManager.RemoveAllActions();
            Vector3Action a = Actions.Vector3Action.Create("position", m_animTimeDecrease.transform, duration, oldPosAdd, newPosAdd);
            Vector3Action b = Actions.Vector3Action.Create("localScale", m_timerFill.transform, duration, m_timerFill.transform.localScale, newScaleFill);
            Spawn c = Spawn.Create(a, b);
            SingleAction seq = Sequence.Create(c, CallFunc.Create(() =>
            {
                m_animTimeDecrease.Hide();
                StartTimer();
            }));
            RunAction(seq);
        }
    }


}
