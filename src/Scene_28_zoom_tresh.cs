/*
 * Zoom on the trash, with five tasks grouped into one composite whose completion disables the
 * zoom. Applying the shoe reveals the flippers, and finding the flippers reveals the medallion.
 * The handle and the diary page can be taken from the start.
 */
using UnityEngine;

public class Scene_28_zoom_tresh : ZoomSceneWide
{
	[SerializeField] Sprite m_layerShoe;
	[SerializeField] Sprite m_layerAxeStick;
	[SerializeField] GameContainer m_layerFlippers;
	[SerializeField] Sprite m_layerMedalion;
	[SerializeField] Sprite m_layerDiaryPage;
	[SerializeField] Sprite m_layerDiaryPageShadow;

	[SerializeField] ActiveZone m_zoneFindDiaryPage;
	[SerializeField] ActiveZone m_zoneApplyShoe;
	[SerializeField] ActiveZone m_zoneFindFlippers;
	[SerializeField] ActiveZone m_zoneFindAxeStick;
	[SerializeField] ActiveZone m_zoneFindMedalion;

	override public void Awake()
	{
		base.Awake();
		m_zoneFindMedalion.Hide();
		m_zoneFindFlippers.Hide();
		m_layerShoe.Hide();
		ShowTipOnClick(m_zoneApplyShoe, new string[] { "28_zoom_trash_click_flippers" });
	}

	override public void Start()
	{
		base.Start();
		MakeCompositeTask("composit", new Task[] {
			AddApplyToolTask("19_shoe", m_zoneApplyShoe, (task) =>
			{
				m_zoneApplyShoe.Hide();
				m_zoneFindFlippers.Show();
				m_layerShoe.Show();
				// The entrance scene reads "28_shoe_apply" to swap its flipper layers.
				GameState.SetIfNot("28_shoe_apply");
			}, false),
			AddFindToolTask("28_flippers", m_layerFlippers.gameObject, m_zoneFindFlippers, (task) =>
			{
				// The medallion zone is hidden in Awake, so "34_locket#2" can only be found after
				// the flippers.
				m_zoneFindMedalion.Show();
				m_layerMedalion.Show();
			}),
			AddFindToolTask("28_handle", m_layerAxeStick.gameObject, m_zoneFindAxeStick),
			AddFindToolTask("34_locket#2", m_layerMedalion.gameObject, m_zoneFindMedalion),
			AddTriggerTask(m_zoneFindDiaryPage, (task) =>
			{
				m_zoneFindDiaryPage.Hide();
				m_layerDiaryPageShadow.Hide();
				if (task.complete == false)
				{
					// This flag makes the entrance scene hide its diary layer.
					GameState.Set("28_diary_page_find");
					ShowPostCard("chapter_10", () => {
						FlyToDiary(m_layerDiaryPage, "chapter_10");
					});
				}
				else
				{
					// A completed task skips the postcard and the flight to the diary, and
					// registers chapter_10 with the journal directly.
					m_layerDiaryPage.Hide();
					Profiles.current.journal.FindChapter("chapter_10");
				}
			},Cursor.Type.HandAnimated),
		}).onComplete += (a)=> {
			DisableAt(ZoomDisablingTime);
		};
	}
}
