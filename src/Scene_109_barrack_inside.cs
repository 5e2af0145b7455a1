/*
 * Main barrack room with links to the street and four close-ups, three beholder eyes, Tim and
 * Drema. ValidateLayers recomputes everything that depends on progress made inside zooms, both at
 * Start and whenever a zoom closes. Clicking awake Tim with no tool plays a cycling subtitled
 * voice line, and the tranquilizer puts him to sleep. Once Drema wakes, the final movie plays and
 * the game loads the credits.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_109_barrack_inside : QuestScene {
	
	#region Variabls
	
	[SerializeField]
	private CompositionSequence m_animTim;
	
	[SerializeField]
	private Sprite m_layerDrema;
	[SerializeField]
	private Sprite m_layerFabricClose;
	[SerializeField]
	private Sprite m_layerFabricCloseShadow;
	[SerializeField]
	private Sprite m_layerFabricOpen;
	[SerializeField]
	private Sprite m_layerFabricOpenShadow;
	[SerializeField]
	private Sprite m_layerCloth;
	[SerializeField]
	private Sprite m_layerClothShadow;
	[SerializeField]
	private Sprite m_layerKettle;
	[SerializeField]
	private Sprite m_layerTimDown;
	
	[SerializeField]
	private ActiveZone m_zoneComeBeh1;
	[SerializeField]
	private ActiveZone m_zoneTakeBeh1;
	[SerializeField]
	private Sprite m_layerComeBeh1;
	[SerializeField]
	private Sprite m_layerHideBeh1;
	[SerializeField]
	private Sprite m_layerIdleBeh1;
	
	[SerializeField]
	private ActiveZone m_zoneComeBeh2;
	[SerializeField]
	private ActiveZone m_zoneTakeBeh2;
	[SerializeField]
	private Sprite m_layerComeBeh2;
	[SerializeField]
	private Sprite m_layerHideBeh2;
	[SerializeField]
	private Sprite m_layerIdleBeh2;
	
	[SerializeField]
	private ActiveZone m_zoneComeBeh3;
	[SerializeField]
	private ActiveZone m_zoneTakeBeh3;
	[SerializeField]
	private Sprite m_layerComeBeh3;
	[SerializeField]
	private Sprite m_layerHideBeh3;
	[SerializeField]
	private Sprite m_layerIdleBeh3;
	
	[SerializeField]
	private ActiveZone m_zoneZoomRadio;
	[SerializeField]
	private ActiveZone m_zoneZoomTim;
	[SerializeField]
	private ActiveZone m_zoneZoomTable;
	[SerializeField]
	private ActiveZone m_zoneZoomDrema;
	[SerializeField]
	private ActiveZone m_portalBack;
	[SerializeField]
	private ActiveZone m_zoneApplyTranquil;
	[SerializeField]
	private ActiveZone m_zoneClothClick;
	
	private string[] m_tips = {"109_barrack_inside_tim_click_1", "109_barrack_inside_tim_click_2", "109_barrack_inside_tim_click_3",
		"109_barrack_inside_tim_click_4", "109_barrack_inside_tim_click_5", "109_barrack_inside_tim_click_6"};
	
	private ShowTipInfo m_tipInfo;
	/// <summary>
	/// Index into m_subtitles for the next Tim line; TimClick resets it to 0 once it reaches the
	/// list count.
	/// </summary>
	private byte m_indexSubtitles;
	
	/// <summary>
	/// Each entry holds a subtitle file, a duration in seconds and a voice clip; voice and subtitle
	/// numbers differ, for example entry 0 pairs rave_1 subtitles with the rave_6 voice.
	/// </summary>
	private List<Triplet> m_subtitles = new List<Triplet>() {
		new Triplet ("109_tim_rave_1.srt", 3f, "109/109_tim_rave_6"),
		new Triplet ("109_tim_rave_2.srt", 3.5f, "109/109_tim_rave_1"),
		new Triplet ("109_tim_rave_3.srt", 5f, "109/109_tim_rave_2"),
		new Triplet ("109_tim_rave_4.srt", 3f, "109/109_tim_rave_3"),
		new Triplet ("109_tim_rave_5.srt", 3f, "109/109_tim_rave_4"),
		new Triplet ("109_tim_rave_6.srt", 3f, "109/109_tim_rave_7"),
		new Triplet ("109_tim_rave_7.srt", 3.5f, "109/109_tim_rave_5"),
	};
	
	#endregion
	
	#region Metods
	
	public override void Awake() {
		base.Awake();
		
		CreateLevelLink(m_portalBack, "108_barrack_street", Cursor.Type.MoveDown);
		CreateZoomLink(m_zoneZoomTable, "109_zoom_table");
		CreateZoomLink(m_zoneZoomDrema, "109_zoom_drema");
		CreateZoomLink(m_zoneZoomRadio, "109_zoom_radio");
		CreateZoomLink(m_zoneZoomTim, "109_zoom_tim");
	}
	
	public override void Start() {
		base.Start();
		Beholder.AddBeholderEye (name, 204, m_zoneComeBeh1, m_layerHideBeh1, m_layerComeBeh1, m_zoneTakeBeh1, m_layerIdleBeh1);
		Beholder.AddBeholderEye (name, 205, m_zoneComeBeh2, m_layerHideBeh2, m_layerComeBeh2, m_zoneTakeBeh2, m_layerIdleBeh2);
		Beholder.AddBeholderEye (name, 206, m_zoneComeBeh3, m_layerHideBeh3, m_layerComeBeh3, m_zoneTakeBeh3, m_layerIdleBeh3);
		Beholder.SetLevelBeholdersCount (name, 3);
		
		m_tipInfo = new ShowTipInfo (m_tips);	
		
		m_zoneZoomRadio.Hide();
		m_zoneZoomTim.Hide();
		m_zoneZoomDrema.Hide();
		m_layerKettle.Hide();
		m_layerTimDown.Hide();

		// Clicking the cloth removes it and its shadow and opens the radio close-up.
		AddTriggerTask (m_zoneClothClick, task => {
			m_layerCloth.Hide();
			m_layerClothShadow.Hide();
			m_zoneClothClick.Hide();
			m_zoneZoomRadio.Show();
		}, Cursor.Type.HandAnimated);


		// The same zone carries both the talk handler and the tranquilizer task; TimClick returns
		// early while a tool is active, so one click never triggers both.
		m_zoneApplyTranquil.onMouseClick += TimClick;
		AddApplyToolTask ("102_tranquilizer" , m_zoneApplyTranquil, Task => {
			// Set in both branches so that ValidateLayers keeps Tim's animation and tranquil zone
			// hidden from now on.
			GameState.Set ("109_tim_sleep");
			m_animTim.StopAndHide ();
			m_zoneApplyTranquil.Hide ();
			m_zoneZoomTim.Show ();
			if (!Task.complete)		
			{
				// The voice starts from the movie's callback and stops when the 9.3 s cover
				// finishes, after which the fallen Tim layer appears.
				var cover = PlayMovie ("109_tim_go_down", 9.3f, "109_tim_go_down.srt", () => {
					PlayVoice (m_sounds ["tim_go_down"]); 
				});
				
				cover.onFinish += () => {
					StopVoice (m_sounds ["tim_go_down"]);
					m_layerTimDown.Show ();
				};
			}
			else
			{
				m_layerTimDown.Show();
			}
		},false);
		
		ValidateLayers();
	}
	
	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose(zoom);
		ValidateLayers();
	}
	
	/// <summary>
	/// Rebuilds the visible layers from GameState, so changes made inside a zoom appear as soon as
	/// it closes.
	/// </summary>
	private void ValidateLayers() {
		if(GameState.Has ("109_zoom_table_kettle_on_table"))
		{
			m_layerKettle.Show ();
		}
		else m_layerKettle.Hide ();
		
		
		// Until "108_movie_played" is set, the curtain is shown closed and Drema, Tim and their
		// zones stay hidden.
		if(!GameState.Has("108_movie_played"))
		{
			m_zoneZoomDrema.Hide();
			m_zoneApplyTranquil.Hide();
			m_animTim.StopAndHide();
			m_layerDrema.Hide();
			m_layerFabricOpen.Hide();
			m_layerFabricOpenShadow.Hide();
			m_layerFabricClose.Show();
			m_layerFabricCloseShadow.Show();
		}
		else {
			m_zoneZoomDrema.Show();
			// Awake Tim animates and accepts the tranquilizer, while sleeping Tim has his
			// animation and zone hidden.
			if(!GameState.Has("109_tim_sleep"))
			{
				m_zoneApplyTranquil.Show();
				m_animTim.ShowAndPlay();
			}
			else
			{	
				m_zoneApplyTranquil.Hide();
				m_animTim.StopAndHide();
			}
			m_layerDrema.Show();
			m_layerFabricOpen.Show();
			m_layerFabricOpenShadow.Show();
			m_layerFabricClose.Hide();
			m_layerFabricCloseShadow.Hide();
		}
		
		if(GameState.Has("111_panel_open")) m_zoneZoomRadio.Hide();
		else m_zoneZoomRadio.Show();
		
		// "109_drema_wakeup" comes from the Drema zoom; "109_movie_seeing" is set before the movie
		// plays, so later ValidateLayers calls skip this block and the final movie runs once.
		if(GameState.Has("109_drema_wakeup") && !GameState.Has("109_movie_seeing"))
		{
			GameState.SetIfNot("109_movie_seeing");
			GameState.Set("COLLECTORS_GAME_HAS_COMPLETE");
			var cover = PlayMovie ("109_final", 26f, "109_final.srt", () => { 
				PlaySound (m_sounds ["109_final"], false);
			});
			
			cover.onFinish += () => {
				StopSound (m_sounds ["109_final"]);
				App.LoadLevel("credits");
			};
		}
	}	
	
	public void TimClick (MouseResponder mr){
		
		// A held tool means the click is a tool application, handled by the tranquilizer task, not
		// a conversation.
		if(GenericPanel<InventoryPanel>.instance.activeTool != null)
			return;
		
		// With 7 entries the index runs from 0 to 6, reaches 7 after the last line finishes, and
		// wraps to 0 on the next click.
		if(m_indexSubtitles >= m_subtitles.Count)
			m_indexSubtitles = 0;
		
		var cover = PlayMovie ("02_lora_dialogue", m_subtitles[m_indexSubtitles].duration, m_subtitles[m_indexSubtitles].subtitlesName, () => { 
			PlayVoice (m_subtitles[m_indexSubtitles].voiceName);
		});
		// An opacity of 0 hides the cover sprite, so only the subtitles and voice appear over the
		// scene.
		cover.gameObject.GetComponent<Sprite>().opacity = 0;
		
		// The voice is stopped and the tip chosen before the index advances, so both refer to the
		// line that just played.
		cover.onFinish += () => {
			StopVoice (m_subtitles [m_indexSubtitles].voiceName);
			ShowTip (m_tipInfo.GetNext(), true);
			m_indexSubtitles++;};
		// Skipping is disabled on whichever of the two movie types PlayMovie returned.
		if((cover as StandaloneMovie) != null)
			(cover as StandaloneMovie).skipButton.Disable ();
		else if((cover as StandaloneWebMMovie) != null)
			(cover as StandaloneWebMMovie).skipButton.Disable ();
	}
	
	#endregion
}

/// <summary>
/// One Tim line: a subtitle file, its duration in seconds and an optional voice clip name that
/// defaults to null.
/// </summary>
public struct Triplet {
	public string subtitlesName;
	public float duration;
	public string voiceName;
	
	public Triplet(string subtitlesFileName, float subtitlesDuration, string voiseFileName = null){
		subtitlesName = subtitlesFileName;
		duration = subtitlesDuration;
		voiceName = voiseFileName;
	}
}
