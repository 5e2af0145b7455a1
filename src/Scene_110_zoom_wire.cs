/*
 * Runs the wire zoom. Applying the 110_boil tool first plays the teapot animation, sets
 * 110_boil_applyed and opens the pliers zone. Applying 110_pliers then swaps the rope layers, sets
 * 110_wire_complite and 109_need_see_code and closes the zoom.
 */
using UnityEngine;

public class Scene_110_zoom_wire : ZoomSceneWide
{
    [SerializeField] CompositionSequence m_animTeapot;
    [SerializeField] Sprite m_layerRope;
	[SerializeField] Sprite m_layerRope2;

    [SerializeField] ActiveZone m_zoneApplyBoil;
    [SerializeField] ActiveZone m_zoneApplyPliers;

    public override void Start()
    {
        base.Start();

        m_layerRope2.Hide();
        m_zoneApplyPliers.Hide();
        
        // The teapot animation is rewound and stopped so nothing plays before the tool is applied.
        m_animTeapot.Rewind(false);
        m_animTeapot.Stop();
        
        ShowTipOnClick(m_zoneApplyBoil,
            new[] { "110_zoom_wire_click_wire_with_ice_1", "110_zoom_wire_click_wire_with_ice_2" });
        
        AddApplyToolTask("110_boil", m_zoneApplyBoil,
            (task) =>
            {
                m_zoneApplyBoil.Hide();
                // A fresh apply plays the animation, sound and tip. On restore, the animation is
                // only rewound and the pliers zone reopened.
                if (task.complete == false)
                {
                    m_animTeapot.ShowAndPlay();
                    PlaySound(m_sounds["apply_teapot"]);
                    GameState.Set("110_boil_applyed");
                    ShowTip("110_zoom_wire_apply_boil", true);
                    m_zoneApplyPliers.Show();
                }
                else
                {
                    m_animTeapot.Rewind(false);
                    m_animTeapot.Rewind(true);
                    m_zoneApplyPliers.Show();
                }
            },
            isTest: false);
        ShowTipOnClick(m_zoneApplyPliers,
            new[] { "110_zoom_wire_click_wire_1", "110_zoom_wire_click_wire_2" });
        AddApplyToolTask("110_pliers", m_zoneApplyPliers,
            (task) =>
            {
                m_zoneApplyPliers.Hide();
                // Both flags are set on every run of the callback. Scene_110_antenna reads
                // 110_wire_complite to switch its wire layers.
                GameState.SetIfNot("110_wire_complite");
				GameState.Set("109_need_see_code");
                if (task.complete == false)
                {
                    PlaySound(m_sounds["apply_pliers"]);
                    ShowTip("110_zoom_wire_after_apply_pliers", false);
                    m_layerRope.Hide();
                    m_layerRope2.Show();
				    DisableAt(ZoomDisablingTime);
                }
                else
                {
                    m_layerRope.Hide();
                    m_layerRope2.Show();
				    DisableAt(ZoomDisablingTime);
                }
            },
            isTest: false);
    }
}
