/*
 * Runs the basket close-up as a fixed chain of steps. Moving the sandwich opens the sausage step,
 * moving the sausage opens the knife step, cutting opens the pills step, and the pills open the
 * final pickup, which flies the sausage to the inventory as the 31_sleeping_sausage tool. Each
 * handler hides its own zone and then shows the next zone and swaps the visible animation. It does
 * this either at once or after its animation finishes. A watcher eye is also registered for
 * another level.
 */
using System;
using UnityEngine;

public class Scene_31_zoom_basket : ZoomSceneWide
{
  [SerializeField]
  protected ActiveZone m_zoneApplyKnife;
  [SerializeField]
  protected ActiveZone m_zoneApplyPills;
  [SerializeField]
  protected ActiveZone m_zoneFindSausage;
  [SerializeField]
  protected ActiveZone m_zoneMoveSandwich;
  [SerializeField]
  protected ActiveZone m_zoneMoveSausage;
  [SerializeField]
  protected ActiveZone m_zoneFindLamp;
  [SerializeField]
  protected CompositionSequence m_animMoveSandwich;
  [SerializeField]
  protected CompositionSequence m_animMoveSausage;
  [SerializeField]
  protected CompositionSequence m_animFatCutting;
  [SerializeField]
  protected CompositionSequence m_animInsertPills;
  [SerializeField]
  protected CompositionSequence m_animTakeSausage;
  [SerializeField]
  protected CompositionSequence m_sausage;
  [SerializeField]
  protected Sprite m_layerLamp;
  [SerializeField]
  protected CompositionSequence m_beholder1hide;
  [SerializeField]
  protected CompositionSequence m_beholder1come;
  [SerializeField]
  protected CompositionSequence m_beholder1idle;
  [SerializeField]
  protected ActiveZone m_zoneBeholder1hide;
  [SerializeField]
  protected ActiveZone m_zoneBeholder1idle;

  public override void Awake()
  {
    base.Awake();
    // Only the sandwich zone is left active at start, and every later zone is revealed by the step
    // before it.
    this.m_zoneApplyKnife.Hide();
    this.m_zoneApplyPills.Hide();
    this.m_zoneFindSausage.Hide();
    this.m_zoneMoveSausage.Hide();
    this.m_zoneFindLamp.Hide();
    // The sandwich animation is only stopped, not hidden, so it stays on screen as the starting
    // picture. The other four animations stay hidden until their step comes up.
    this.m_animMoveSandwich.Stop();
    this.m_animFatCutting.StopAndHide();
    this.m_animInsertPills.StopAndHide();
    this.m_animMoveSausage.StopAndHide();
    this.m_animTakeSausage.StopAndHide();
    this.ShowTipOnClick(this.m_zoneApplyKnife, "31_zoom_table_click_sausage", "31_zoom_table_click_sausage_1", "31_zoom_table_click_sausage_2");
    this.ShowTipOnClick(this.m_zoneApplyPills, "31_zoom_table_click_sausage_after_cut", "31_zoom_table_click_sausage_after_cut_1");
  }

  public override void Start()
  {
    base.Start();
    // The eye is registered under the level name "31_childhood_room" rather than this zoom, with
    // id 94 and its own hide, come and idle zones and sequences.
    Beholder.AddBeholderEye("31_childhood_room", 94, this.m_zoneBeholder1hide, this.m_beholder1hide, this.m_beholder1come, this.m_zoneBeholder1idle, this.m_beholder1idle);
    this.AddTriggerTask(this.m_zoneMoveSandwich, task =>
    {
      this.m_zoneMoveSandwich.Hide();
      // The lamp zone is revealed right away on both paths, without waiting for the animation.
      this.m_zoneFindLamp.Show();
      // With task.complete set, the end state is applied at once with no animation or sound. The
      // else branch reaches the same state from the animation's onFinish, and the later handlers
      // follow the same pattern.
      if (task.complete)
      {
        this.m_zoneMoveSausage.Show();
        this.m_animMoveSandwich.Hide();
        this.m_animMoveSausage.Show();
      }
      else
      {
        this.PlayAnimWithSound(this.m_animMoveSandwich, this.m_sounds["move_sandwich"]).onFinish += a =>
        {
          this.m_zoneMoveSausage.Show();
          this.m_animMoveSandwich.Hide();
          this.m_animMoveSausage.Show();
        };
      }
    }, Cursor.Type.HandAnimated);
    this.AddFindToolTask("31_flashlight_lamp", this.m_layerLamp.gameObject, this.m_zoneFindLamp, task => {});
    this.AddTriggerTask(this.m_zoneMoveSausage, task =>
    {
      this.m_zoneMoveSausage.Hide();
      if (task.complete)
      {
        this.m_zoneApplyKnife.Show();
        this.m_animMoveSausage.Hide();
        this.m_animFatCutting.Show();
      }
      else
        this.PlayAnimWithSound(this.m_animMoveSausage, this.m_sounds["move_sausage"]).onFinish += a =>
        {
          this.m_zoneApplyKnife.Show();
          this.m_animMoveSausage.Hide();
          this.m_animFatCutting.Show();
        };
    }, Cursor.Type.HandAnimated);
    this.AddApplyToolTask("31_knife", this.m_zoneApplyKnife, task =>
    {
      this.m_zoneApplyKnife.Hide();
      if (task.complete)
      {
        this.m_zoneApplyPills.Show();
        this.m_animFatCutting.Hide();
        this.m_animInsertPills.Show();
      }
      else
        this.PlayAnimWithSound(this.m_animFatCutting, this.m_sounds["fat_cutting"]).onFinish += a =>
        {
          this.m_zoneApplyPills.Show();
          this.m_animFatCutting.Hide();
          this.m_animInsertPills.Show();
        };
    }, false);
    this.AddApplyToolTask("30_sleeping_pills", this.m_zoneApplyPills, task =>
    {
      this.m_zoneApplyPills.Hide();
      // The flag is set before the branch, so it is recorded on both paths.
      GameState.Set("31_zoom_basket_pills_applied");
      if (task.complete)
      {
        this.m_zoneFindSausage.Show();
        this.m_animInsertPills.Hide();
        this.m_animTakeSausage.Show();
      }
      else
        this.PlayAnimWithSound(this.m_animInsertPills, this.m_sounds["apply_pills"]).onFinish += a =>
        {
          this.m_zoneFindSausage.Show();
          this.m_animInsertPills.Hide();
          this.m_animTakeSausage.Show();
          // This tip is shown only on the animated path, not when the task is already complete.
          this.ShowTip("31_zoom_table_after_insert_pills");
        };
    }, false);
    this.AddTriggerTask(this.m_zoneFindSausage, task =>
    {
      this.m_zoneFindSausage.Hide();
      // The steps run in order: take animation, then m_sausage flies to the panel, then the tool
      // is added and the inventory reloaded so it appears.
      this.PlayAnimWithSound(this.m_animTakeSausage, this.m_sounds["take_sausage"]).onFinish += a => ToolFoundScreen.FlyToPanel(this.m_sausage, tfs =>
      {
        Tools.Add("31_sleeping_sausage");
        InventoryPanel.Reload();
      });
      // The zoom is disabled after the take animation's duration plus ZoomDisablingTime. For
      // example, a 2 s animation with ZoomDisablingTime 0.5 disables it 2.5 s after the click.
      this.DisableAt(this.m_animTakeSausage.duration + ZoomDisablingTime);
    }, Cursor.Type.HandAnimated);
  }
}
