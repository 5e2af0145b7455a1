/*
 * Applying the "15_handle" tool plays a sound, sets "15_zoom_car_door_handle_inserted" and shows
 * the handle layer; the car zoom reads that flag to show its own handle and the opened-door
 * dialogue. The zoom then closes after ZoomDisablingTime.
 */
using UnityEngine;

public class Scene_15_zoom_car_door : ZoomSceneTall 
{
  // Zones.
  [SerializeField] ActiveZone m_zoneApplyHandle;
  [SerializeField] Sprite m_layerHandle;

  public override void Awake()
  {
    base.Awake();

    // Hide handle.
    m_layerHandle.Hide();

    ShowTipOnClick(m_zoneApplyHandle, "15_zoom_car_door_without_handle");
  }

  public override void Start()
  {
    base.Start();

    // Apply handle task.
    AddApplyToolTask("15_handle", m_zoneApplyHandle, (Task task) => {
      PlaySound(m_sounds["15_zoom_car_door"], false);
      GameState.Set("15_zoom_car_door_handle_inserted");
      m_layerHandle.Show();
      DisableAt(ZoomDisablingTime);
    }, false);
  }
}
