/*
 * Runs a tall table zoom in stages: taking the pliers opens the kettle zone, and setting the
 * kettle and fitting the stove handle together open the handle click zone once the generator flag
 * is set. Turning the handle boils the kettle, and taking the result as 110_boil closes the zoom.
 * Start hides every stage first, and the task callbacks reveal the next one. Progress lives in
 * GameState flags, which Start also reads to pick the tip text and the boiling sound.
 */
using UnityEngine;
using AnimationOrTween;
using System.Collections.Generic;

public class Scene_109_zoom_table : ZoomSceneTall
{
    [SerializeField] CompositionSequence m_animBoil;
    [SerializeField] CompositionSequence m_animBoilIdle;
    [SerializeField] Sprite m_layerHandleFin;
    [SerializeField] Sprite m_layerHandle;
    [SerializeField] Sprite m_layerPliers;
    [SerializeField] GameContainer m_layerTeapot;

    [SerializeField] ActiveZone m_zoneApplyHandle;
    [SerializeField] ActiveZone m_zoneClickHAndle;
    [SerializeField] ActiveZone m_zoneApplyKettle;
    [SerializeField] ActiveZone m_zoneFindBoil;
    [SerializeField] ActiveZone m_zoneFindPliers;
    [SerializeField] ActiveZone m_zoneTip;

    /// <summary>
    /// Composite of the kettle and handle apply tasks. It is assigned near the end of Start, and
    /// its onComplete opens the handle click zone.
    /// </summary>
    Task m_composTask = null;

    public override void Awake()
    {
        base.Awake();

        GlobalHint.RegisterMiniQuestInfo(name, m_zoneClickHAndle.name, "109_need_turn_on_stove", true);
    }

    public override void Start()
    {
        base.Start();

        m_layerHandle.Hide();
        m_layerHandleFin.Hide();
        m_layerTeapot.Hide();
        m_zoneFindBoil.Hide();
        m_zoneClickHAndle.Hide();
        m_zoneApplyKettle.Hide();
        m_zoneTip.Hide();
        m_animBoil.StopAndHide();
        m_animBoilIdle.StopAndHide();

        if (m_composTask != null && m_composTask.complete
            && GameState.Has("108_generator_starting")==true)
            m_zoneClickHAndle.Show();

        if (GameState.Has("109_zoom_table_kettle_boiling") == true)
            PlaySound(m_sounds["boiling_idle"], true);


        AddFindToolTask("110_pliers", m_layerPliers.gameObject, m_zoneFindPliers,
            (task) =>
            {
                m_zoneApplyKettle.Show();
            });

        // The tip text is picked once here from three states: no generator, generator but no
        // handle, or handle fitted. Flags set later while the zoom is open do not change it.
        if (GameState.Has("108_generator_starting") == false)
            ShowTipOnClick(m_zoneTip, "109_zoom_table_click_without_energy");
        else
            if (GameState.Has("109_handle_applyed") == false)
                ShowTipOnClick(m_zoneTip, "109_zoom_table_click_without_handle");
            else
                if (GameState.Has("109_handle_applyed") == true)
                    ShowTipOnClick(m_zoneTip, "109_zoom_table_click_without_teapot");





        var apply_kettle_task = AddApplyToolTask("108_kettle_of_snow", m_zoneApplyKettle,
        (task) =>
            {
                m_zoneApplyKettle.Hide();
                m_layerTeapot.Show();
                m_animBoil.Show();
                m_zoneTip.Show();
                // The sound and the on-table flag come only on a fresh apply. When the callback
                // runs for an already complete task, only the layers are restored.
                if (task.complete == false)
                {
                    PlaySound(m_sounds["apply_kettle_of_snow"]);
                    GameState.Set("109_zoom_table_kettle_on_table");
                }
            },
            isTest: false);
        var apply_handle_task = AddApplyToolTask("109_stove_handle", m_zoneApplyHandle,
            (task) =>
            {
                GameState.Set("109_handle_applyed");
                m_zoneApplyHandle.Hide();
                m_layerHandle.Show();
                if (task.complete == false)
                    PlaySound(m_sounds["apply_handle"]);
            },
            isTest: false);
        // Groups the kettle and handle tasks. Its onComplete shows the handle click zone only if
        // 108_generator_starting is already set.
        m_composTask = MakeCompositeTask("compos_task", apply_kettle_task, apply_handle_task);
        m_composTask.onComplete += (task) =>
        {
            if (GameState.Has("108_generator_starting") == true)
                m_zoneClickHAndle.Show();
        };

        AddTriggerTask(m_zoneClickHAndle,
            (task) =>
            {
                m_zoneClickHAndle.Hide();
                // A fresh click sets the boiling flag, clears the hint flag and plays the full
                // boil animation. That animation's finish handler swaps to the idle loop and opens
                // the find zone. A restored click skips straight to the idle state.
                if (task.complete == false)
                {
                    GameState.Set("109_zoom_table_kettle_boiling");
                    GameState.Remove("109_need_turn_on_stove");
                    PlaySound(m_sounds["click_handle"]);

                    m_animBoil.Play();
                    m_animBoil.onFinish += (finish) =>
                        {
                            m_animBoil.StopAndHide();
                            m_animBoilIdle.ShowAndPlay();
                            m_zoneFindBoil.Show();
                            m_zoneTip.Hide();
                        };
                }
                else
                {
                    m_zoneFindBoil.Show();
                    m_zoneTip.Hide();
                    m_animBoil.StopAndHide();
                    m_animBoilIdle.ShowAndPlay();
                }

                m_layerHandle.Hide();
                m_layerHandleFin.Show();
            },
            Cursor.Type.HandAnimated);
        AddFindToolTask("110_boil", m_layerTeapot.gameObject, m_zoneFindBoil,
            (task) =>
            {
                GameState.Remove("109_zoom_table_kettle_on_table");
                m_animBoilIdle.StopAndHide();
                DisableAt(ZoomDisablingTime);
            }
            );
    }
}
