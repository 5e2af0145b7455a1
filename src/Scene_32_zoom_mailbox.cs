/*
 * Runs the mailbox close-up. Opening the mailbox reveals a page and a tied package. The page goes
 * to the diary as chapter_08, the package is cut with 30_razor and then opened to show the valve,
 * and finding the valve disables the zoom. Every layer and zone except the open-mailbox zone and
 * the beholder zones starts hidden, and each handler shows what the next step needs. Setting
 * 32_zoom_mailbox_opened lets the tree scene show its opened-mailbox layer.
 */
using System;
using UnityEngine;

public class Scene_32_zoom_mailbox : ZoomSceneWide
{
  [SerializeField]
  protected ActiveZone m_zoneCutPackage;
  [SerializeField]
  protected ActiveZone m_zoneOpenPackage;
  [SerializeField]
  protected ActiveZone m_zoneFindValve;
  [SerializeField]
  protected ActiveZone m_zoneOpenMailbox;
  [SerializeField]
  protected Sprite m_layerMailboxOpened;
  [SerializeField]
  protected Sprite m_layerMaskValve;
  [SerializeField]
  protected Sprite m_layerPackageClosed;
  [SerializeField]
  protected Sprite m_layerPackageMask;
  [SerializeField]
  protected Sprite m_layerPackageOpened;
  [SerializeField]
  protected Sprite m_layerPackageRopeCut;
  [SerializeField]
  protected Sprite m_layerPackageShadow;
  [SerializeField]
  protected Sprite m_layerValve;
  [SerializeField]
  protected Sprite m_maskPage;
  [SerializeField]
  protected Sprite m_page;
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
  [SerializeField]
  protected ActiveZone m_zoneFindPage;

  public override void Start()
  {
    base.Start();
    this.PlaySound(this.m_sounds["internoise"], true);
    // This eye is registered under the level name "32_childhood_tree" rather than this zoom, with
    // id 98.
    Beholder.AddBeholderEye("32_childhood_tree", 98, this.m_zoneBeholder1hide, this.m_beholder1hide, this.m_beholder1come, this.m_zoneBeholder1idle, this.m_beholder1idle);
    this.m_page.Hide();
    this.m_maskPage.Hide();
    this.m_zoneFindPage.Hide();
    this.m_zoneCutPackage.Hide();
    this.m_zoneFindValve.Hide();
    this.m_zoneOpenPackage.Hide();
    this.m_layerMailboxOpened.Hide();
    this.m_layerMaskValve.Hide();
    this.m_layerPackageClosed.Hide();
    this.m_layerPackageMask.Hide();
    this.m_layerPackageOpened.Hide();
    this.m_layerPackageRopeCut.Hide();
    this.m_layerPackageShadow.Hide();
    this.m_layerValve.Hide();
    this.ShowTipOnClick(this.m_zoneCutPackage, "32_zoom_mailbox_package_click");
    this.AddTriggerTask(this.m_zoneOpenMailbox, task =>
    {
      this.m_zoneOpenMailbox.Hide();
      this.m_zoneCutPackage.Show();
      GameState.Set("32_zoom_mailbox_opened");
      this.m_page.Show();
      this.m_maskPage.Show();
      this.m_zoneFindPage.Show();
      this.m_layerMailboxOpened.Show();
      this.m_layerPackageMask.Show();
      this.m_layerPackageClosed.Show();
      this.m_layerPackageShadow.Show();
      // Everything is shown before this check, so the completed path only skips the sound.
      if (task.complete)
        return;
      this.PlaySound(this.m_sounds["open_mailbox"], false);
    }, Cursor.Type.HandAnimated);
    this.AddTriggerTask(this.m_zoneFindPage, task =>
    {
      this.m_zoneFindPage.Hide();
      this.m_maskPage.Hide();
      // 08_zoom_post_find_note is set through SetIfNot on both paths.
      GameState.SetIfNot("08_zoom_post_find_note");
      // When already complete, the page is hidden and chapter_08 is recorded in the journal
      // directly. Otherwise the postcard is shown, and its callback flies the page to the diary.
      if (task.complete)
      {
        this.m_page.Hide();
        Profiles.current.journal.FindChapter("chapter_08");
      }
      else
        this.ShowPostCard("chapter_08", (Action) (() => this.FlyToDiary(this.m_page, "chapter_08")));
    }, Cursor.Type.HandAnimated);
    this.AddApplyToolTask("30_razor", this.m_zoneCutPackage, task =>
    {
      this.m_zoneCutPackage.Hide();
      this.m_zoneOpenPackage.Show();
      GameState.Set("32_zoom_mailbox_rope_cut");
      // This flag is read when the handler runs, while the task's last argument below reads the
      // same flag once, when Start registers the task. With 29_zoom_garbage_rope_cut unset, that
      // argument is true and the active tool is dropped after the cut.
      if (!GameState.Has("29_zoom_garbage_rope_cut"))
        GenericPanel<InventoryPanel>.instance.DropActiveTool(true, true);
      this.m_layerPackageClosed.Hide();
      this.m_layerPackageRopeCut.Show();
      if (task.complete)
        return;
      this.PlaySound(this.m_sounds["apply_razor"], false);
    }, !GameState.Has("29_zoom_garbage_rope_cut"));
    this.AddTriggerTask(this.m_zoneOpenPackage, task =>
    {
      this.m_zoneOpenPackage.Hide();
      this.m_zoneFindValve.Show();
      this.m_layerPackageRopeCut.Hide();
      this.m_layerPackageOpened.Show();
      this.m_layerMaskValve.Show();
      this.m_layerValve.Show();
      if (task.complete)
        return;
      this.PlaySound(this.m_sounds["open_mail"], false);
    }, Cursor.Type.HandAnimated);
    // Finding the valve ends the chain, and the zoom is disabled after ZoomDisablingTime.
    this.AddFindToolTask("32_valve", this.m_layerValve.gameObject, this.m_zoneFindValve, task => this.DisableAt(ZoomDisablingTime));
  }
}
