/*
 * Sets up the table zoom in the final scene. A chip is picked up through the in-game clock panel,
 * and 36_clock is applied to reveal a clickable clock. Clicking the clock sets the flag that makes
 * the final scene play the outro, then disables the zoom. Beholder eye 111 is registered under
 * 36_se_final.
 */
using System;
using UnityEngine;

public class Scene_36_zoom_table : ZoomSceneWide
{
    [SerializeField]
    ActiveZone m_zoneApplyClock;
    [SerializeField]
    ActiveZone m_zoneClickClock;
    [SerializeField]
    Sprite m_layerClock;
    [SerializeField]
    CompositionSequence m_beholder1hide;
    [SerializeField]
    CompositionSequence m_beholder1come;
    [SerializeField]
    CompositionSequence m_beholder1idle;

    [SerializeField]
    ActiveZone m_zoneBeholder1hide;
    [SerializeField]
    ActiveZone m_zoneBeholder1idle;

    [SerializeField]
    Sprite m_layerChip;
    [SerializeField]
    ActiveZone m_zoneFindChip;


    public override void Awake()
    {
        base.Awake();
        // The click zone and clock layer stay hidden until the 36_clock apply task shows them, so
        // the final click needs the clock applied first.
        m_zoneClickClock.Hide();
        m_layerClock.Hide();
    }

    public override void Start()
    {
        base.Start();

        Beholder.AddBeholderEye("36_se_final", 111, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
        AddTriggerTask
        (
            m_zoneFindChip,
            task =>
            {
                m_zoneFindChip.Hide();
                if (!task.complete)
                {
                    // Only an incomplete task hands the chip to the clock panel; a complete one
                    // just hides the chip layer.
                    IngamePanel.instance.GetClockPart
                    (
                        m_layerChip, 
                        9,
                        () =>
                        {
                        }
                    );
                }
                else
                {
                    m_layerChip.Hide();
                }
                
            },
            Cursor.Type.HandAnimated
        );

        AddApplyToolTask
        (
            "36_clock",
            m_zoneApplyClock,
            task =>
            {

                m_zoneApplyClock.Hide();
                m_zoneClickClock.Show();
                m_layerClock.Show();

            },
            false
        );

        AddTriggerTask
        (
            m_zoneClickClock,
            task =>
            {
                m_zoneClickClock.Hide();
                // The final scene's ValidateLayers reads this flag after this zoom closes.
                GameState.Set("36_zoom_table_clock_clicked");
                GameState.SetIfNot("STANDART_GAME_HAS_COMPLETE");
                DisableAt(ZoomDisablingTime);
            },
            Cursor.Type.HandAnimated
        );
    }
  
}
