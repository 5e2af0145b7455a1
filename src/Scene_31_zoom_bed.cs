/*
 * Runs the bed close-up in three steps. Finding the panel reveals the flashlight zone, and
 * applying the flashlight shows the lantern and shadow layers plus a click zone. Clicking that
 * zone sets 31_zoom_bed_flashlight_applied and disables the zoom.
 */
using System;
using UnityEngine;

public class Scene_31_zoom_bed : ZoomSceneWide
{
  [SerializeField]
  protected ActiveZone m_zoneApplyFlashlight;
  [SerializeField]
  protected ActiveZone m_zoneFindPanel;
  [SerializeField]
  protected ActiveZone m_zoneClickFlashlight;
  [SerializeField]
  protected Sprite m_layerLantern;
  [SerializeField]
  protected Sprite m_layerShadow;
  [SerializeField]
  protected Sprite m_layerPanel;

  public override void Start()
  {
    base.Start();
    this.m_zoneApplyFlashlight.Hide();
    this.m_zoneClickFlashlight.Hide();
    this.m_layerLantern.Hide();
    this.m_layerShadow.Hide();
    this.ShowTipOnClick(this.m_zoneApplyFlashlight, "31_zoom_bed_click", "31_zoom_bed_click_1");
    this.AddFindToolTask("07_panel", this.m_layerPanel.gameObject, this.m_zoneFindPanel, task => this.m_zoneApplyFlashlight.Show());
    this.AddApplyToolTask("30_flashlight", this.m_zoneApplyFlashlight, task =>
    {
      this.m_zoneApplyFlashlight.Hide();
      this.m_zoneClickFlashlight.Show();
      this.m_layerLantern.Show();
      this.m_layerShadow.Show();
      // Layers and zones are set before this check, so a completed task only skips the sound.
      if (task.complete)
        return;
      this.PlaySound(this.m_sounds["apply_light"], false);
    }, false);
    this.AddTriggerTask(this.m_zoneClickFlashlight, task =>
    {
      this.m_zoneClickFlashlight.Hide();
      GameState.Set("31_zoom_bed_flashlight_applied");
      this.Disable();
    }, Cursor.Type.HandAnimated);
  }
}
