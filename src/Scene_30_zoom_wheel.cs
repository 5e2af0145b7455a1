/*
 * Shows the wheel zoom, where a mouse tip answers clicks and the can can be picked up as 30_can.
 * Finding it sets 30_zoom_wheel_can_found, which the garage checks to hide its can layer.
 */
using UnityEngine;

public class Scene_30_zoom_wheel : ZoomSceneTall
{
    [SerializeField] private ActiveZone m_zoneFindCan;
    [SerializeField] private ActiveZone m_zoneTipMouse;

    [SerializeField] private Sprite m_layerCan;

    public override void Awake()
    {
        base.Awake();
        ShowTipOnClick(m_zoneTipMouse, "30_zoom_wheel_click_mouse", "30_zoom_wheel_click_mouse_1");
    }

    public override void Start()
    {
        base.Start();
        PlaySound(m_sounds["30_internoise"], true);

        AddFindToolTask("30_can", m_layerCan.gameObject, m_zoneFindCan, task =>
        {
            GameState.Set("30_zoom_wheel_can_found");
        });
    }
}
