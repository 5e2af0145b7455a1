/*
 * Handles the snow zoom, where applying the shovel digs a hole and reveals a key zone, and finding
 * the car key disables the zoom. The shovel callback always sets 01_zoom_snow_hole_digged. It then
 * shows the key zone when the digging sequence finishes, or at once if the task is already
 * complete.
 */
using UnityEngine;

public class Scene_01_zoom_snow : ZoomSceneWide
{
    [SerializeField] CompositionElement m_layerKey;

    [SerializeField] CompositionSequence m_animDigging;

    [SerializeField] ActiveZone m_zoneApplyShovel;
    [SerializeField] ActiveZone m_zoneFindKey;

    public override void Awake()
    {
        base.Awake();

        m_animDigging.Stop();
        m_zoneFindKey.Hide();

        ShowTipOnClick(m_zoneApplyShovel, "01_zoom_snow");
    }

    public override void Start()
    {
        base.Start();

        AddApplyToolTask("02_shovel", m_zoneApplyShovel, (Task task) =>
            {
                GameState.Set("01_zoom_snow_hole_digged");
                m_zoneApplyShovel.Hide();
                if (!task.complete)
                {
                    // The digging tip, animation and sound run only on the fresh path.
                    ShowTip("01_zoom_snow_click_by_shovel", true);
                    PlayAnimWithSound(m_animDigging, m_sounds["digging"], false).onFinish += (finish) =>
                     {
                         m_zoneFindKey.Show();
                     };
                }
                else
                {
                    m_animDigging.Rewind(false);
                    m_animDigging.Rewind(true);
                    m_zoneFindKey.Show();
                }
            }, false);

        AddFindToolTask("01_car_key", m_layerKey.gameObject, m_zoneFindKey, (Task task) =>
        {
            if (!task.complete)
            {
                // Only a fresh find schedules the zoom to disable.
                DisableAt(ZoomDisablingTime);
            }
        });
    }
}
