/*
 * Runs a wide zoom where clicking the pocket opens it and reveals a bottle. Taking the bottle as
 * the 109_sal_ammoniac tool sets 109_bottle_taken and closes the zoom, while the character zone
 * cycles through two tip texts.
 */
using UnityEngine;

public class Scene_109_zoom_tim : ZoomSceneWide
{
    [SerializeField] Sprite m_layerBottle;
    [SerializeField] Sprite m_layerPocket1;
    [SerializeField] Sprite m_layerPocket2;
    [SerializeField] Sprite m_layerPocketMask;

    [SerializeField] ActiveZone m_zoneOpenPocket;
    [SerializeField] ActiveZone m_zoneTakeBottle;
    [SerializeField] ActiveZone m_zoneTipTim;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();

        m_zoneTakeBottle.Hide();
        m_layerBottle.Hide();
        m_layerPocket2.Hide();
        m_layerPocketMask.Hide();

        ShowTipOnClick(m_zoneTipTim,
            new[] { "109_zoom_tim_click_1", "109_zoom_tim_click_2" });

        AddTriggerTask(m_zoneOpenPocket,
            (task) =>
            {
                // Only a fresh open plays the sound. The layer swap runs in both cases, so a
                // revisit shows the open pocket.
                if(task.complete==false)
                    PlaySound(m_sounds["open_pocket"]);
                m_layerPocket1.Hide();
                m_layerBottle.Show();
                m_layerPocket2.Show();
                m_layerPocketMask.Show();
                m_zoneTakeBottle.Show();
            },
            Cursor.Type.HandAnimated);

        AddFindToolTask("109_sal_ammoniac", m_layerBottle.gameObject, m_zoneTakeBottle,
            (task) =>
            {
                GameState.SetIfNot("109_bottle_taken");
                // The zoom closes only on a fresh take.
                if (task.complete == false)
                    DisableAt(ZoomDisablingTime);
            });
    }
}
