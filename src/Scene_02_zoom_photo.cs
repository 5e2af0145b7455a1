/*
 * Shows a photo zoom whose only zone offers three tip keys on click; Start only calls the base.
 */
using UnityEngine;

public class Scene_02_zoom_photo : ZoomSceneTall
{
    [SerializeField] ActiveZone m_zoneTips;

    public override void Awake()
    {
        base.Awake();

        ShowTipOnClick(m_zoneTips, "02_zoom_photo_tip1", "02_zoom_photo_tip2", "02_zoom_photo_tip3");
    }

    public override void Start()
    {
        base.Start();
    }
}
