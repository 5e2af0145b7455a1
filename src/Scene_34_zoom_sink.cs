/*
 * Runs the sink zoom. One composite task finds the safe part and the locket, and one apply task
 * uses 33_glass on the glass zone to produce 34_steaming_water. Beholder eye 106 is registered
 * under the bathroom's name. Clicking the glass zone plays a water animation and a tip. The zoom
 * disables itself only once the tasks and eye 106 are done, and three separate handlers check
 * this, so whichever finishes last closes it.
 */
using UnityEngine;

public class Scene_34_zoom_sink : ZoomSceneWide
{
    [SerializeField]
    ActiveZone m_zoneApplyGlass;
    [SerializeField]
    ActiveZone m_zoneFindSafePart;
    [SerializeField]
    Sprite m_layerSafePart;
    [SerializeField]
    ActiveZone m_zoneFindLocket;
    [SerializeField]
    Sprite m_layerLocket;
    [SerializeField]
    CompositionElement m_animWaterNotGlass;
    [SerializeField]
    CompositionSequence m_animWater;
    [SerializeField]
    CompositionSequence m_glass;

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

    /// <summary>
    /// Kept as a field because the beholder idle-click handler in Start reads its complete state.
    /// </summary>
    ApplyToolTask m_applyTask;

    public override void Awake()
    {
        base.Awake();
        // Both water animations stay hidden until a click or the glass application plays them.
        m_animWater.StopAndHide();
        m_animWaterNotGlass.Hide();
    }

    public override void Start()
    {
        base.Start();

        Beholder.AddBeholderEye("34_bathroom", 106, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);

        m_zoneApplyGlass.onMouseClick += click =>
        {
            
            // The apply sound plays when no tool is active or the active tool is not 33_glass. The
            // water animation and the tip play on every click.
            if (InventoryPanel.instance.activeTool == null)
            {
                PlaySound(m_sounds["apply_glass"]);
                
            }
            else if (InventoryPanel.instance.activeTool.name != "33_glass")
            {
                PlaySound(m_sounds["apply_glass"]);
            }
            m_animWaterNotGlass.Show();
           
            ShowTip("34_zoom_sink_click", true);
            m_animWaterNotGlass.PlayAnimation(ChangeType.StartToEnd).onFinish = () => 
            {
                m_animWaterNotGlass.Hide();
            };
        };

        var m_task = MakeCompositeTask
        (
            "composit",
            AddFindToolTask("34_safe_part", m_layerSafePart.gameObject, m_zoneFindSafePart),
            AddFindToolTask("34_locket#1", m_layerLocket.gameObject, m_zoneFindLocket, task => 
            {
                GameState.SetIfNot("34_find_locket");
            })
        );

        m_task.onComplete += complit => 
        {
            // Disables the zoom only if the glass was applied and eye 106 was found; otherwise the
            // later of those events repeats the check.
            if (GameState.Has("34_zoom_sink_apply_tasc_complite") && Beholder.IsFindBeholder(106))
                DisableAt(ZoomDisablingTime);
        };


        m_applyTask = AddApplyToolTask
        (
            "33_glass",
            m_zoneApplyGlass,
            task =>
            {
                GameState.SetIfNot("34_zoom_sink_apply_tasc_complite");

                m_zoneApplyGlass.Hide();
                m_animWaterNotGlass.Hide();
                if (!task.complete)
                {
                    ShowTip("34_apply_glass", true);
                    m_animWater.ShowAndPlay();
                    m_animWater.onFinish += finish => 
                    {
                        // The Tools.Have check grants 34_steaming_water only once. After the glass
                        // flies to the panel, the disable condition is checked again.
                        if (!Tools.Have("34_steaming_water"))
                        {
                            ToolFoundScreen.FlyToPanel(m_glass, onfinish => 
                            {
                                Tools.Add("34_steaming_water");
                                InventoryPanel.Reload(true);
                                if (m_task.complete && Beholder.IsFindBeholder(106))
                                    DisableAt(ZoomDisablingTime);
                            });
                        }
                    };
                }
                else
                {
                    m_animWater.Show();
                    // For an already complete task, the water is shown rewound instead of
                    // replayed, and the same grant follows.
                    m_animWater.Rewind(true);
                    if (!Tools.Have("34_steaming_water"))
                    {
                        ToolFoundScreen.FlyToPanel(m_glass, onfinish =>
                        {
                            Tools.Add("34_steaming_water");
                            InventoryPanel.Reload(true);
                            if (m_task.complete && Beholder.IsFindBeholder(106))
                                DisableAt(ZoomDisablingTime);
                        });
                    } 
                }
            },
            false
        );

        m_zoneBeholder1idle.onMouseClick += click => 
        {
            // Closes the zoom once both tasks are complete. Unlike the other two checks, this one
            // does not test Beholder.IsFindBeholder.
            if (m_applyTask.complete && m_task.complete)
                DisableAt(ZoomDisablingTime);
        };
    }
}
