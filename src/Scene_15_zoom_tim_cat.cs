/*
 * Drives a zoom scene's puzzle chain: a balloon tool, then a needle, then a mouse key, then
 * finding a handle, a mechanic mouse and a battery. Awake hides every zone and layer that belongs
 * to a later step. Each tool callback reveals the zones for the next step, so the visible zones,
 * together with GameState flags, enforce the order. Every callback has two branches: when the task
 * is not yet complete it plays animations and sounds, otherwise it jumps straight to the end
 * state. The mouse and battery find tasks are joined into one composite task. Its completion and
 * the 15_zoom_mousetrap_tim_free flag together decide when this zoom is disabled.
 */
using System;
using UnityEngine;

public class Scene_15_zoom_tim_cat : ZoomSceneWide
{
    // Active zones

    [SerializeField] private ActiveZone m_zoneZoomMousetrap;
    [SerializeField] private ActiveZone m_zoneApplyBalloon;
    [SerializeField] private ActiveZone m_zoneApplyNeedle;
    [SerializeField] private ActiveZone m_zoneApplyMouseKey;
    [SerializeField] private ActiveZone m_zoneFindHandle;
    [SerializeField] private ActiveZone m_zoneFindMouse;
    [SerializeField] private ActiveZone m_zoneFindBattery;
    [SerializeField] private ActiveZone m_zoneTipTim;
    [SerializeField] private ActiveZone m_zoneTipHole;

    // Animations

    [SerializeField] private CompositionSequence m_cat;
    [SerializeField] private CompositionSequence m_animMouseIn;
    [SerializeField] private CompositionSequence m_animMouseOut;
    [SerializeField] private CompositionSequence m_animBalloon;
    [SerializeField] private CompositionSequence m_animNeedle;
    [SerializeField] private CompositionSequence m_animTim;
    [SerializeField] private CompositionSequence m_layerHandle;
    [SerializeField] private CompositionSequence m_layerMouseKey;
    [SerializeField] private Sprite m_layerBattery;
    [SerializeField] private Sprite m_layerBatteryShadow;

    /// <summary>
    /// Composite of the mouse and battery find tasks. It is created in Start and read in
    /// OnZoomClose, so OnZoomClose depends on Start having run first.
    /// </summary>
    private Task m_compTask;

    public override void Awake()
    {
        base.Awake();

        // The link is created now, but its zone stays hidden until the needle step shows it.
        CreateZoomLink(m_zoneZoomMousetrap, "15_zoom_mousetrap");

        m_zoneApplyNeedle.Hide();
        m_zoneZoomMousetrap.Hide();
        m_zoneApplyMouseKey.Hide();
        m_zoneFindHandle.Hide();
        m_zoneFindMouse.Hide();
        m_zoneFindBattery.Hide();
        m_zoneTipHole.Hide();
        m_animBalloon.Stop();
        m_animNeedle.Stop();
        m_animMouseIn.Stop();
        m_animMouseOut.StopAndHide();
        m_layerMouseKey.Hide();
        m_layerBattery.Hide();
        m_layerBatteryShadow.Hide();

        ShowTipOnClick(m_zoneApplyBalloon, "15_zoom_tim_cat_click_cat", "15_zoom_tim_car_click_cat1");
        ShowTipOnClick(m_zoneTipTim, "15_zoom_tim_cat_click_tim");
        ShowTipOnClick(m_zoneApplyNeedle, "15_zoom_tim_cat_click_cat_after_apply_ball");
        ShowTipOnClick(m_zoneApplyMouseKey, "15_zoom_tim_cat_click_mouse", "15_zoom_tim_cat_click_mouse1");
        ShowTipOnClick(m_zoneTipHole, "15_zoom_tim_cat_click_mouse_hole");

        // When the mousetrap flag is already set on load, Tim's elements are hidden by name,
        // giving the same result as OnZoomClose. Contains is case-sensitive, so only names
        // containing lowercase "tim" are hidden.
        if (GameState.Has("15_zoom_mousetrap_tim_free"))
        {
            m_animTim.Stop();
            foreach (CompositionElement element in m_animTim.GetObjects<CompositionElement>(false))
            {
                if (element.name.Contains("tim"))
                {
                    element.Hide();
                }
            }
        }
    }

    public override void Start()
    {
        base.Start();

        // The two loops never overlap. The first plays until the burst flag exists; the second
        // plays only between the burst and the mousetrap flag.
        if (!GameState.Has("15_zoom_tim_cat_bolloon_bursted"))
        {
            PlaySound(m_sounds["15_cat_huyarit_tima_loop"], true);
        }

        if (GameState.Has("15_zoom_tim_cat_bolloon_bursted") && !GameState.Has("15_zoom_mousetrap_tim_free"))
        {
            PlaySound(m_sounds["15_tim_v_myshelovke"], true);
        }

        AddApplyToolTask("15_balloon", m_zoneApplyBalloon, (task) => {
            m_zoneApplyBalloon.Hide();
            m_zoneTipTim.Hide();
            // The flag is set in both branches, so it is present whether the step is animated or
            // restored.
            GameState.Set("15_zoom_tim_cat_balloon_applied");

            if (!task.complete)
            {
                // The needle zone appears only when the balloon animation finishes, so the needle
                // cannot be applied mid-animation.
                PlayAnimWithSound(m_animBalloon, m_sounds["15_apply_balloon_to_cat"], false).onFinish += a => { m_zoneApplyNeedle.Show(); };
            }
            else
            {
                m_animBalloon.Rewind(true);
                m_zoneApplyNeedle.Show();
            }
        });

        AddApplyToolTask("15_needle", m_zoneApplyNeedle, (task) => {
            m_zoneApplyNeedle.Hide();
            // The burst flag is set and the cat loop stopped before branching, which matches the
            // condition Start uses to choose the loop.
            GameState.Set("15_zoom_tim_cat_bolloon_bursted");
            StopSound(m_sounds["15_cat_huyarit_tima_loop"]);

            if (!task.complete)
            {
                m_animNeedle.Play();
                // The input blocker is not hidden in this branch. Closing is timed with CloseAt
                // using the needle animation's duration.
                m_inputBlocker.Show();
                m_zoneZoomMousetrap.Show();
                m_zoneApplyMouseKey.Show();
                m_zoneFindBattery.Show();
                m_zoneTipHole.Show();
                CloseAt(m_animNeedle.duration);
            }
            else
            {
                // Restores the post-burst state directly: the cat and balloon are hidden and the
                // battery layers shown, which the fresh branch does not do itself.
                m_cat.Hide();
                m_animBalloon.Hide();
                m_zoneZoomMousetrap.Show();
                m_zoneApplyMouseKey.Show();
                m_zoneFindBattery.Show();
                m_layerBattery.Show();
                m_layerBatteryShadow.Show();
                m_zoneTipHole.Show();
            }
        });

        AddApplyToolTask("17_mouse_key", m_zoneApplyMouseKey, (task) => {
            m_zoneTipHole.Hide();
            m_zoneApplyMouseKey.Hide();
            m_layerMouseKey.Show();

            if (!task.complete)
            {
                // Input stays blocked through the whole chain: mouse-in animation, a wait of
                // ZoomDisablingTime, mouse-out animation. Only then is the handle zone shown and
                // the tip displayed.
                m_inputBlocker.Show();
                PlaySound(m_sounds["mouse_in"], false);

                PlayAnimWithSound(m_animMouseIn, m_sounds["no_sound"], false).onFinish += a => {
                    AddTimer(ZoomDisablingTime, timer => {
                        PlayAnimWithSound(m_animMouseOut, m_sounds["no_sound"], false).onFinish += b => {
                            m_inputBlocker.Hide();
                            m_zoneFindHandle.Show();
                            ShowTip("15_zoom_tim_cat_after_mouse_enter", true);
                        };
                    });
                };
            }
            else
            {
                m_inputBlocker.Hide();
                m_zoneFindHandle.Show();
                m_animMouseIn.Hide();
                m_animMouseOut.Show();
                m_animMouseOut.Rewind(false);
                m_animMouseOut.Rewind(true);
            }
        });

        AddFindToolTask("15_handle", m_layerHandle.gameObject, m_zoneFindHandle, (task) => {
            // Finding the handle is what exposes the mechanic mouse zone, so the mouse can only be
            // found after the handle.
            m_zoneFindMouse.Show();
        });

        // The mouse and battery callbacks are empty; their completion matters only through the
        // composite task built below.
        FindToolTask findMouse = AddFindToolTask("15_mechanic_mouse", m_animMouseOut.gameObject, m_zoneFindMouse, (task) => {
        });

        FindToolTask findBattery = AddFindToolTask("15_batteries#1", m_layerBattery.gameObject, m_zoneFindBattery, (task) => {
        });

        m_compTask = MakeCompositeTask("comp_task", new Task[] { findMouse, findBattery });

        // This covers one order of events; OnZoomClose covers the other. Whichever of the
        // composite task and the mousetrap flag comes last ends up disabling this zoom.
        m_compTask.onComplete += complete => {
            // Если мышь уже вернулась до того как мы нашли батарейку, то UI уже закрылся и для того чтобы вернуться на главную сцену, надо просто вызвать DisablingAt
            if (GameState.Has("15_zoom_mousetrap_tim_free"))
            {
                DisableAt(ZoomDisablingTime);
            }
        };
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        // When the mousetrap zoom closes with the flag set, Tim's elements are hidden here too.
        // The zoom is disabled at once only if the mouse and battery are both found; otherwise the
        // composite onComplete handler does it later.
        base.OnZoomClose(zoom);

        // Закрылся зум мышеловки - мышь уже пару сек сидит
        if (GameState.Has("15_zoom_mousetrap_tim_free"))
        {
            m_animTim.Stop();
            foreach (CompositionElement element in m_animTim.GetObjects<CompositionElement>(false))
            {
                if (element.name.Contains("tim"))
                {
                    element.Hide();
                }
            }

            if (m_compTask.complete)
            {
                Disable();
            }
        }
    }
}
