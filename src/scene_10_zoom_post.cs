/*
 * Handles the post close-up. Finding the nail hides its two shadow layers. Applying the scythe
 * hides its zone and sets "10_zoom_post_rope_cut", which the swamp scene reads to show the cut
 * rope and, together with the wheel flags, to start the rescue.
 */
using UnityEngine;

public class Scene_10_zoom_post : ZoomSceneTall
{
    [SerializeField] private ActiveZone m_zoneApplyScythe;
    [SerializeField] private ActiveZone m_zoneFindNail;
    [SerializeField] private CompositionSequence m_animCutRope;
    [SerializeField] private Sprite m_layerNail;
    [SerializeField] private Sprite m_layerShadowOnNail;
    [SerializeField] private Sprite m_layerNailShadow;

    public override void Awake()
    {
        base.Awake();

        m_animCutRope.Stop();
        ShowTipOnClick(m_zoneApplyScythe, "10_zoom_post_rope_click");
    }

    public override void Start()
    {
        base.Start();
        
        // multiuse is true unless "11_zoom_post_rope_cut" is set. It is passed to the scythe task,
        // and when true the active tool is dropped after the cut.
        bool multiuse = true;
        if (GameState.Has("11_zoom_post_rope_cut"))
        {
            multiuse = false;
        }

        AddFindToolTask("10_nail#2", m_layerNail.gameObject, m_zoneFindNail, delegate(Task task)
        {
            m_layerShadowOnNail.Hide();
            m_layerNailShadow.Hide();
        });

        AddApplyToolTask("12_scythe", m_zoneApplyScythe, delegate(Task task)
        {
            m_zoneApplyScythe.Hide();
            GameState.Set("10_zoom_post_rope_cut");
            if (multiuse)
            {
                InventoryPanel.instance.DropActiveTool(true, true);
            }

            if (task.complete == false)
            {
                PlayAnimWithSound(m_animCutRope, m_sounds["cut_rope"]);
                // The disable is delayed by ZoomDisablingTime plus the cut animation's duration,
                // so the animation plays in full first.
                DisableAt(ZoomDisablingTime + m_animCutRope.duration);
            }
        }, multiuse);
    }
}
