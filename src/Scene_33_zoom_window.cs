/*
 * Runs the window as a full scene, not a zoom. It holds the second picture part, digit 7 revealed
 * by steaming water, the window handle that opens the link to "35_carnice", and the chip that ends
 * chapter 11. Entering the scene clears "33_need_find_chip", the flag this scene registers for
 * hints and the hotel room's Tim handler sets. Collecting the chip reloads the hotel room, whose
 * ValidateLayers then hides the chip and may start the move to "07_tv".
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Scene_33_zoom_window : QuestScene
{
	[SerializeField]CompositionSequence m_animCar;
	[SerializeField]CompositionSequence m_animNumbers;
	[SerializeField]CompositionSequence m_animOpenWimdow;
	[SerializeField]Sprite m_layerChip;
	[SerializeField]Sprite m_layerPicturePart;
	[SerializeField]CompositionElement m_layerHandle;
	[SerializeField]CompositionElement m_layerNumbers;

	[SerializeField]ActiveZone m_zoneFindPiturePart;
	[SerializeField]ActiveZone m_zoneApplyHendle;
	[SerializeField]ActiveZone m_zoneApplySteamingWater;
	[SerializeField]ActiveZone m_zoneFindChip;
	[SerializeField]ActiveZone m_zoneCarnice;
	[SerializeField]ActiveZone m_zonePortalBack;

	public override void Awake ()
	{
		base.Awake();

		m_layerChip.Hide();
		m_zoneFindChip.Hide();
		m_zoneCarnice.Hide();
		m_animOpenWimdow.Stop();
		m_animNumbers.StopAndHide();
		m_layerHandle.Hide();
		m_layerNumbers.Hide();
		CreateLevelLink (m_zoneCarnice, "35_carnice",Cursor.Type.MoveUp);
		// The back link loads "33_hotel_room" as a level, so returning runs the room's Start
		// rather than OnZoomClose.
		CreateLevelLink (m_zonePortalBack, "33_hotel_room", Cursor.Type.MoveDown);

		GlobalHint.RegisterMiniQuestInfo(name,m_zoneFindChip.name,"33_need_find_chip", true);
	}

	public override void Start ()
	{
		base.Start ();
		GameState.Remove("33_need_find_chip");
		PlayRandomAnimation (5.0f, 9.2f, m_animCar);

		AddFindToolTask("33_picture_part#2", m_layerPicturePart.gameObject,m_zoneFindPiturePart);

		ShowTipOnClick(m_zoneApplySteamingWater, "33_zoom_window_click_1", "33_zoom_window_click_2", "33_zoom_window_click_3");

		AddApplyToolTask("34_steaming_water", m_zoneApplySteamingWater, (Task task) => 
		                        { 
		                        	m_zoneApplySteamingWater.Hide();
		                        	if (!task.complete)
		                        	{
										PlaySound(m_sounds["apply_steaming_water"], false);			
										m_animNumbers.ShowAndPlay();
										// The digit flag is set now, so the safe check below
										// sees it on first use.
										GameState.Set("33_number_7");
										m_animNumbers.onFinish += (CompositionSequence finish) => 
										{
											m_animNumbers.Hide();
											m_layerNumbers.Show();
											ShowTip("33_zoom_window_click_to_number", true);
										};
		                        	}
									else
									{
										// When the task was already complete, the static digits
										// are shown directly and the flag is set only if it is
										// missing.
										m_layerNumbers.Show();
										GameState.SetIfNot("33_number_7");
									}


									if(GameState.Has("33_number_2") && GameState.Has("33_number_7") && GameState.Has("33_number_8") &&
										!GameState.Has("33_open_safe"))
		                    		{
		                    			GameState.SetIfNot("33_need_play_whith_safe");
		                   			}
								},false);

		ShowTipOnClick(m_zoneApplyHendle, "33_zoom_window_click_to_not_hendle");

		AddApplyToolTask("33_handle", m_zoneApplyHendle, (Task task) => 
		                        {
									// The link to "35_carnice" appears in both branches; only a
									// first application shows the handle layer and plays the
									// opening animation.
									GameState.SetIfNot("33_zoom_window_open");
									m_zoneApplyHendle.Hide();
		                        	if (!task.complete)
		                        	{
										PlaySound(m_sounds["apply_window_handle"], false);
										m_layerHandle.Show();
										m_animOpenWimdow.Play();
										m_zoneCarnice.Show();
		                        	}
									else
									{
										m_animOpenWimdow.Rewind(true);
										m_zoneCarnice.Show();
									}
								}, false);

		AddTriggerTask (m_zoneFindChip, (Task task) => 
		                        {		
									// The chip zone shows only after Tim is done. Taking the chip
									// marks chapter 11 complete and blocks input while the clock
									// part is handed over, and the hotel room then reloads.
									GameState.SetIfNot("33_chapter_11_complite");
		                        	m_zoneFindChip.Hide();
									m_inputBlocker.Show();
									IngamePanel.instance.GetClockPart(m_layerChip,11,()=>{App.LoadLevel("33_hotel_room");});
								},Cursor.Type.HandAnimated);
		// Runs last in Start, so its changes come after anything the task setup showed. With
		// "35_tim_rescue" set, the link to "35_carnice" is hidden.
		ValidateLayers();
	}

	void ValidateLayers()
	{
		if (GameState.Has("35_tim_rescue"))
		{
			m_zoneCarnice.visible = false;
		}

		if (GameState.Has("33_tim_complite"))
		{
			m_layerChip.Show();
			m_zoneFindChip.Show();
		}
	}
}
