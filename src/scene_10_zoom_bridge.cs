/*
 * Runs the bridge close-up. Finding a nail reveals the magnet zone. Applying the magnet draws up a
 * ring, which flies to the inventory as "10_hatch_ring". A composite of the nail and magnet tasks
 * sets "10_zoom_bridge_complete" if the ring is held when it completes. The clock part can only be
 * taken once the swamp's bridge-dialogue flag is set, and taking it sets the flag the swamp scene
 * acts on after this zoom closes.
 */
using UnityEngine;

public class Scene_10_zoom_bridge : ZoomSceneTall
{
    [SerializeField] private CompositionSequence m_animMagnet;
    [SerializeField] private CompositionSequence m_animGetRing;

    [SerializeField] private ActiveZone m_zoneApplyMagnet;
    [SerializeField] private ActiveZone m_zoneFindNail;
    [SerializeField] private ActiveZone m_zoneFindClockPart;

    [SerializeField] private Sprite m_layerNail;
    [SerializeField] private Sprite m_layerRing;
    [SerializeField] private Sprite m_layerClockPart;

    /// <summary>
    /// The magnet zone stays hidden until the nail task's callback shows it. The clock part is
    /// hidden unless the dialogue flag already exists when the zoom opens.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        m_zoneApplyMagnet.Hide();
        m_zoneFindClockPart.cursor = Cursor.Type.HandAnimated;

        if (GameState.Has("10_swamp_rescued_tim_dialogue_played") == false)
        {
            m_zoneFindClockPart.Hide();
            m_layerClockPart.Hide();
        }

        m_animMagnet.Stop();
        m_animGetRing.Stop();

        ShowTipOnClick(m_zoneApplyMagnet, "10_zoom_bridge_ring_click");
    }

    public override void Start()
    {
        base.Start();

        PlaySound(m_sounds["water"], true);
        FindToolTask findNail = AddFindToolTask("10_nail#1", m_layerNail.gameObject, m_zoneFindNail, delegate(Task task)
                       {
                           m_zoneApplyMagnet.Show();
                       });

        // On a fresh apply, both animations run and the ring is granted when the magnet animation
        // finishes. On a completed task, the ring is granted only if Tools lacks it, so it is
        // never added twice.
        ApplyToolTask appMagnet = AddApplyToolTask("11_magnet", m_zoneApplyMagnet, delegate(Task task)
        {
            m_zoneApplyMagnet.Hide();
            if (task.complete == false)
            {
                m_animGetRing.Play();
                m_animGetRing.onFinish = delegate(CompositionSequence a)
                {
                    m_animGetRing.Hide();
                };

                // The ring is added to Tools only after its fly-to-panel effect ends; the
                // inventory panel is then reloaded to show it.
                PlayAnimWithSound(m_animMagnet, m_sounds["magnet"]).onFinish = delegate(CompositionSequence a)
                {
                    m_animGetRing.Hide();
                    ToolFoundScreen.FlyToPanel(m_layerRing, delegate(ToolFoundScreen tfs)
                    {
                        Tools.Add("10_hatch_ring");
                        InventoryPanel.Reload(true);
                    });
                };
            }
            else
            {
                m_animGetRing.Hide();
                if (Tools.Have("10_hatch_ring") == false)
                {
                    ToolFoundScreen.FlyToPanel(m_layerRing, delegate(ToolFoundScreen tfs) {
                        Tools.Add("10_hatch_ring");
                        InventoryPanel.Reload(true);
                    }); 
                }
            }
        }, false);
        
        // Fires once both the nail and magnet tasks have completed. The completion flag is set
        // only if the ring is already in Tools at that moment.
        CompositeTask compositeTask = MakeCompositeTask("comp_task", findNail, appMagnet);
        compositeTask.onComplete += delegate(Task obj)
        {
            if (Tools.Have("10_hatch_ring"))
            {
                GameState.Set("10_zoom_bridge_complete");
            }
        };
        
        // Saves the found flag first. If the aqualung flag exists, it also sets
        // "13_need_find_sphere". If the task is already complete, only the layer is hidden.
        // Otherwise input is blocked, the sprite is handed to the clock-part panel with 3 passed,
        // and DisableAt is scheduled with 2f.
        AddTriggerTask(m_zoneFindClockPart, delegate(Task task)
                                            {
                                                GameState.Set("10_zoom_bridge_clock_part_found");
                                                if (GameState.Has("14_zoom_aqualung_found"))
                                                {
                                                    GameState.Set("13_need_find_sphere");
                                                }

                                                m_zoneFindClockPart.Hide();
                                                if (task.complete)
                                                {
                                                    m_layerClockPart.Hide();
                                                    return;
                                                }
                                                m_inputBlocker.Show();
                                                IngamePanel.instance.GetClockPart(m_layerClockPart, 3, delegate { });
                                                DisableAt(2f);
                                            }, null);
    }
}
