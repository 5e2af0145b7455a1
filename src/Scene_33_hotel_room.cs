/*
 * Drives the hotel room: Awake hides every layer that depends on progress and wires the zoom and
 * level links. Start shows the first-visit tip, registers three beholder eyes, applies saved
 * progress through ValidateLayers and attaches the Tim dialogue trigger. ValidateLayers rebuilds
 * visibility from GameState flags and the "33_board" tool alone, and OnZoomClose runs it again, so
 * flags set inside a zoom appear here once the zoom shuts. Its checks run top to bottom, and a
 * later check can undo what an earlier one showed on the same layer.
 */
using UnityEngine;
using System;

public class Scene_33_hotel_room : QuestScene
{
	[SerializeField]CompositionSequence m_animTim;
	[SerializeField]Sprite m_layerOpenDor;
	[SerializeField]Sprite m_layerBed; 
	[SerializeField]Sprite m_layerChip;
	[SerializeField]Sprite m_layerOpenWindow;
	[SerializeField]Sprite m_layerPartSafe;
	[SerializeField]Sprite m_layerPicture;
	[SerializeField]Sprite m_layerPicture01;
	[SerializeField]Sprite m_layerPin;
	[SerializeField]Sprite m_layerPlank;
	[SerializeField]Sprite m_layerPlank2;
	[SerializeField]Sprite m_layerSafe;
	[SerializeField]ActiveZone m_zoneZoomDor;
	[SerializeField]ActiveZone m_zoneZoomBed;
	[SerializeField]ActiveZone m_zoneZoomPillow;
	[SerializeField]ActiveZone m_zoneZoomPicture;
	[SerializeField]ActiveZone m_zoneWindow;
	[SerializeField]ActiveZone m_zoneLevelLink_34;
	[SerializeField]ActiveZone m_zoneTim;

	[SerializeField] CompositionSequence m_beholder1hide;
	[SerializeField] CompositionSequence m_beholder1come;
	[SerializeField] CompositionSequence m_beholder1idle;

	[SerializeField] CompositionSequence m_beholder2hide;
	[SerializeField] CompositionSequence m_beholder2come;
	[SerializeField] CompositionSequence m_beholder2idle;

	[SerializeField] CompositionSequence m_beholder3hide;
	[SerializeField] CompositionSequence m_beholder3come;
	[SerializeField] CompositionSequence m_beholder3idle;

	[SerializeField] ActiveZone m_zoneBeholder1hide;
	[SerializeField] ActiveZone m_zoneBeholder1idle;
	[SerializeField] ActiveZone m_zoneBeholder2hide;
	[SerializeField] ActiveZone m_zoneBeholder2idle;
	[SerializeField] ActiveZone m_zoneBeholder3hide;
	[SerializeField] ActiveZone m_zoneBeholder3idle;

	public override void Awake ()
	{
		base.Awake ();

		// Every piece that depends on progress starts hidden; ValidateLayers is what turns the
		// right ones back on.
		m_animTim.StopAndHide();
		m_zoneTim.Hide ();
		m_layerOpenDor.Hide ();
		m_zoneLevelLink_34.Hide ();
		m_layerBed.Hide ();
		m_layerChip.Hide ();
		m_layerOpenWindow.Hide ();
		m_layerPartSafe.Hide ();
		m_layerPin.Hide ();
		m_layerPlank.Hide ();
		m_layerPlank2.Hide ();
		m_layerSafe.Hide ();
		CreateZoomLink (m_zoneZoomDor, "33_zoom_dor");
		CreateZoomLink (m_zoneZoomBed, "33_zoom_bed");
		CreateZoomLink (m_zoneZoomPillow, "33_zoom_pillow");
		CreateZoomLink (m_zoneZoomPicture, "33_zoom_picture");
		// The window gets a full-screen zoom link with its own cursor, while the other four
		// close-ups use plain zoom links.
		CreateFSZoomLink (m_zoneWindow, "33_zoom_window", Cursor.Type.Zoom);
		CreateLevelLink (m_zoneLevelLink_34, "34_bathroom",Cursor.Type.MoveUp);
	}

	public override void Start ()
	{
		base.Start ();

		if (!GameState.Has("33_main_scene_first_visit"))
		{
			// The flag is recorded before the tip is shown, so only the first visit gets the tip.
			GameState.Set("33_main_scene_first_visit");
			ShowTip("33_hotel_room_first_visit", true);
		}

		Beholder.AddBeholderEye (name, 99, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye (name, 100, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
		Beholder.AddBeholderEye (name, 101, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);
		// Only three eyes are added here with ids 99 to 101; the pillow zoom adds eye 102 under
		// the key "33_hotel_room".
		Beholder.SetLevelBeholdersCount (name, 4);

		ValidateLayers();

		// This zone is shown only by ValidateLayers, when "35_tim_rescue" is set and
		// "33_tim_complite" is not. The handler hides the zone before doing anything else.
		AddTriggerTask (m_zoneTim, (Task task) => {

			m_zoneTim.Hide();

			if (!task.complete)
			{
				// When the task is not yet complete, the dialogue movie plays with subtitles, the
				// voice starts through the callback, and the movie's own sprite is made fully
				// transparent.
				Movie movie = PlayMovie("02_lora_dialogue",23.0f, "33_dialog_tim.srt", () => PlayVoice(m_sounds["dialog_tim"]));
				movie.gameObject.GetComponent<Sprite>().opacity = 0;
				// Skip and finish handlers exist only for the two standalone movie types. The skip
				// button ignores the parent's zero opacity so it can still be seen. Skipping only
				// stops the voice and Tim's animation; the chip and the save-Tim tip come from
				// onFinish.
				if (movie as StandaloneMovie != null)
				{
					(movie as StandaloneMovie).skipButton.ignoreParentOpacity = true;
					(movie as StandaloneMovie).skipButton.onMouseClick += (MouseResponder a) => {

						m_animTim.StopAndHide();
						StopVoice(m_sounds["dialog_tim"]);
					};

					movie.onFinish = () => {

						StopVoice(m_sounds["dialog_tim"]);
						m_animTim.StopAndHide();
						m_layerChip.Show();
						ShowTip("33_hotel_room_save_tim", true);
					};
				}
				else if (movie as StandaloneWebMMovie != null)
				{
					(movie as StandaloneWebMMovie).skipButton.ignoreParentOpacity = true;
					(movie as StandaloneWebMMovie).skipButton.onMouseClick += (MouseResponder a) => {

						StopVoice(m_sounds["dialog_tim"]);
						m_animTim.StopAndHide();
					};

					movie.onFinish = () => {

						StopVoice(m_sounds["dialog_tim"]);
						m_animTim.StopAndHide();
						m_layerChip.Show();
						ShowTip("33_hotel_room_save_tim", true);
					};
				}
			}
			else
			{
				// When the task was already complete, no movie plays: Tim is hidden and the chip
				// appears unless chapter 11 is done, the same result ValidateLayers gives.
				m_animTim.StopAndHide();

				if (!GameState.Has("33_chapter_11_complite"))
				{
					m_layerChip.Show();
				}
			}

			// Both branches reach this point. "33_tim_complite" keeps Tim hidden on later
			// validations, and "33_need_find_chip" is the hint flag that the window scene
			// registers and clears on entry.
			GameState.SetIfNot("33_tim_complite");
			GameState.Set("33_need_find_chip");

		}, Cursor.Type.Zoom);
	}

	public override void OnZoomClose (ZoomScene zoom)
	{
		base.OnZoomClose (zoom);
		// Re-reads GameState after every zoom closes, so the room shows what was done inside it.
		ValidateLayers();
	}

	void ValidateLayers()
	{
		if (GameState.Has("33_open_dor"))
		{
			// The sound depends on SetIfNot's result, so it plays when "33_opening_door" is first
			// recorded and not on every later validation.
			if (GameState.SetIfNot("33_opening_door"))
			{
				PlaySound(m_sounds["open_door"], false);
			}

			m_layerOpenDor.visible = true;
			m_zoneZoomDor.Hide();
			m_zoneLevelLink_34.Show();
		}

		// The bed checks depend on their order. The blanket check shows the bed, the plank and the
		// pin; the coin check swaps the plank and pin for the second plank; holding the board
		// hides that too. With all three true, only m_layerBed is left showing.
		if (GameState.Has("33_zoom_bed_hide_blanket"))
		{
			m_layerBed.Show();
			m_layerPlank.Show();
			m_layerPin.Show();
		}

		if (GameState.Has("33_zoom_bed_apply_coin"))
		{
			m_layerPin.Hide();
			m_layerPlank.Hide();
			m_layerPlank2.Show();
		}

		if (Tools.Have("33_board"))
		{
			m_layerPlank2.Hide();
		}

		if (GameState.Has("35_tim_rescue") && !GameState.Has("33_tim_complite"))
		{
			m_animTim.ShowAndPlay();
			m_zoneTim.Show();
		}

		if (GameState.Has("33_zoom_window_open"))
		{
			m_layerOpenWindow.Show();
		}

		if (GameState.Has("33_number_8"))
		{
			m_layerPicture.Hide();
		}

		if (GameState.Has("33_zoom_picture_hide_picture"))
		{
			m_layerPicture01.Hide();
		}

		// The partial safe shows only between fitting the safe part and opening the safe; after
		// that the full safe layer takes over.
		if (GameState.Has("33_zoom_picture_apply_hendle") && !GameState.Has("33_open_safe"))
		{
			m_layerPartSafe.Show();
		}

		if (GameState.Has("33_open_safe"))
		{
			m_layerSafe.Show();
		}

		// The chip shows from Tim's completion until "33_chapter_11_complite" is set by collecting
		// it in the window; that flag also hides the window zone.
		if (GameState.Has("33_tim_complite") && !GameState.Has("33_chapter_11_complite"))
		{
			m_layerChip.Show();
		}

		if (GameState.Has("33_chapter_11_complite"))
		{
			m_zoneWindow.Hide();
			m_layerChip.Hide();
		}

		if (GameState.Has("33_chapter_11_complite") && GameState.Has("34_find_locket"))
		{
			// Once "33_chapter_11_complite" and "34_find_locket" are both set, a transition movie
			// plays and its finish loads "07_tv".
			PlayMovie("33_load_7", 5.4f, null).onFinish = () => { App.LoadLevel("07_tv"); };
		}
	}
}
