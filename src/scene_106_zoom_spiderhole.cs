/*
 * Zoom on the spider hole. Applying "105_burning_torch" sets "106_burning_torch_applyed", which
 * the main scene uses to swap in the burnt web, and uncovers the hose zone. Picking up "106_hose"
 * then disables the zoom.
 */
using UnityEngine;

public class scene_106_zoom_spiderhole : ZoomSceneWide
{
    // Secrets
    [SerializeField]
    private ActiveZone m_zoneApplyBurningTorch;

    [SerializeField]
    private Sprite m_layerHose;
    [SerializeField]
    private ActiveZone m_zoneFindHose;

    [SerializeField]
    private CompositionSequence m_animationBurning1;

    public override void Awake()
    {
        base.Awake();
        // The hose stays unreachable until the torch is applied.
        m_zoneFindHose.Hide();
        m_animationBurning1.Stop();
    }

    public override void Start()
    {
        base.Start();

        ShowTipOnClick(m_zoneApplyBurningTorch, new[] { "not_tip" });

        AddApplyToolTask("105_burning_torch", m_zoneApplyBurningTorch, (task) =>
        {
            GameState.SetIfNot("106_burning_torch_applyed");
            m_zoneApplyBurningTorch.Hide();

            // On a fresh application the burn animation plays with sound, and the hose appears
            // only when the animation finishes. If the task is already complete, the end state is
            // shown at once.
            if (!task.complete)
            {
                PlaySound(m_sounds["apply_torch"], false);

                m_animationBurning1.Play();
                m_animationBurning1.onFinish += (finish) =>
                {
                    m_zoneFindHose.Show();
                };
            }
            else
            {
                m_animationBurning1.Hide();
                m_zoneFindHose.Show();
            }
        }, false);

        AddFindToolTask("106_hose", m_layerHose.gameObject, m_zoneFindHose, (task) =>
        {
            DisableAt(ZoomDisablingTime);
        });
    }
}
