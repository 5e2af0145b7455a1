/*
 * Drives the TV room, whose visible state is rebuilt from GameState flags that mostly get set by
 * its zoom scenes and by other locations. Awake hides every layer and zone that can change and
 * wires up the fixed links. Start registers the find, apply and trigger tasks and three beholder
 * eyes, then calls ValidateLayers. OnZoomClose calls ValidateLayers again, so changes made inside
 * a zoom appear as soon as it closes. Once the TV works, a movie portal leads to the hotel room.
 * Finding the bell after the hidden-object scene starts tutorial step 17.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class Scene_07_tv : QuestScene {
	[SerializeField] private ActiveZone m_zoneFindDiary;
	[SerializeField] private ActiveZone m_portalBack;
	[SerializeField] private ActiveZone m_portal33HotelRoom;
	[SerializeField] private ActiveZone m_portalHotelRoomLink;
	[SerializeField] private ActiveZone m_zoneHO;
	[SerializeField] private ActiveZone m_zoneZoomPanel;
	[SerializeField] private ActiveZone m_zoneZoomTvTable;
	[SerializeField] private ActiveZone m_zoneZoomMask;
	[SerializeField] private ActiveZone m_zoneZoomWire;
	[SerializeField] private ActiveZone m_zoneFindMask;
	[SerializeField] private ActiveZone m_zoneFindMaskBear;
	[SerializeField] private ActiveZone m_zoneFindLever;
	[SerializeField] private ActiveZone m_zoneFindSphere;
	[SerializeField] private ActiveZone m_zoneTvHint;
	[SerializeField] private ActiveZone m_zoneTipsTv;

	[SerializeField] private CompositionSequence m_tvNoise;
	[SerializeField] private CompositionSequence m_tvNorm;
	[SerializeField] private CompositionSequence m_tvSparkle;
	[SerializeField] private CompositionSequence m_socketSpark;

	[SerializeField] private Sprite m_layerDiary;
	[SerializeField] private Sprite m_layerDoorOpened;
	[SerializeField] private Sprite m_layerDoorClosed;
	[SerializeField] private Sprite m_layerMask;
	[SerializeField] private Sprite m_layerMaskBear;
	[SerializeField] private Sprite m_layerMaskBearShadow;
	[SerializeField] private Sprite m_layerPanel;
	[SerializeField] private Sprite m_layerPanelInserted;

	[SerializeField] private Sprite m_layerLever;
	[SerializeField] private Sprite m_layerLeverShadow;
	[SerializeField] private Sprite m_layerSphere;
	[SerializeField] private Sprite m_layerSphereShadow;
	[SerializeField] private Sprite m_layerWireTorn;
	[SerializeField] private Sprite m_layerWireTaped;
	[SerializeField] private Sprite m_layerPlugedIn;
	[SerializeField] private Sprite m_layerKey;
	[SerializeField] private Sprite m_layerKeyMask;
	[SerializeField] private Sprite m_layerTableLock;
	[SerializeField] private Sprite m_layerMaskOnCurtain;
	[SerializeField] private Sprite m_layerChes;

	[SerializeField] CompositionElement m_beholder1hide;
	[SerializeField] CompositionElement m_beholder1come;
	[SerializeField] CompositionElement m_beholder1idle;
	[SerializeField] CompositionElement m_beholder2hide;
	[SerializeField] CompositionElement m_beholder2come;
	[SerializeField] CompositionElement m_beholder2idle;
	[SerializeField] CompositionElement m_beholder3hide;
	[SerializeField] CompositionElement m_beholder3come;
	[SerializeField] CompositionElement m_beholder3idle;

	[SerializeField] private CompositionSequence m_animNose;
	[SerializeField] private CompositionSequence m_scisors;

	[SerializeField] private ActiveZone m_zoneBeholder1hide;
	[SerializeField] private ActiveZone m_zoneBeholder1idle;
	[SerializeField] private ActiveZone m_zoneBeholder2hide;
	[SerializeField] private ActiveZone m_zoneBeholder2idle;
	[SerializeField] private ActiveZone m_zoneBeholder3hide;
	[SerializeField] private ActiveZone m_zoneBeholder3idle;

	[SerializeField] private ActiveZone m_zoneApplyScissors;
	[SerializeField] private ActiveZone m_zoneFindChes;

	/// <summary>
	/// Held in fields so that the step's click handler can be attached to the locked inventory
	/// button.
	/// </summary>
	private Tutorial tutorial;
	private TutorialStep step17;

	public override void Awake ()
	{
		base.Awake ();
		m_zoneTipsTv.Hide ();
		m_portal33HotelRoom.Hide ();
		m_portalHotelRoomLink.Hide ();
		m_zoneHO.Hide ();
		m_layerKey.Hide ();
		// The three TV sequences start stopped and hidden, and ValidateLayers chooses which one
		// plays.
		m_tvNoise.StopAndHide ();
		m_tvNorm.StopAndHide ();
		m_tvSparkle.StopAndHide ();
		m_zoneApplyScissors.Hide();
		m_zoneFindChes.Hide();
		m_scisors.Hide ();
		m_animNose.Stop ();
		
		// hint for tv while it is off
		ShowTipOnClick (m_zoneTvHint, "07_click_on_tv", "07_click_on_tv1");
		ShowTipOnClick (m_zoneTipsTv, "07_click_on_tv2");

		// Direct links. m_portal33HotelRoom is handled separately, with a movie in
		// OnPortal18Click.
		CreateLevelLink (m_portalBack, "06_dreamworld_1",  Cursor.Type.MoveDown);

		CreateLevelLink (m_portalHotelRoomLink, "33_hotel_room",  Cursor.Type.MoveUp);
		CreateHOLink (m_zoneHO, "07_tv_ho");
		CreateZoomLink(m_zoneZoomPanel, "07_zoom_panel");
		CreateZoomLink(m_zoneZoomTvTable, "07_zoom_tv_table");
		CreateZoomLink(m_zoneZoomMask, "07_zoom_mask");
		CreateZoomLink(m_zoneZoomWire, "07_zoom_wire");
		m_portal33HotelRoom.cursor = Cursor.Type.MoveUp;

	}
	
	public override void Start ()
	{
		base.Start ();

		AudioSystem.StopInternoise ();
		
		// Three eyes are registered under this scene's name, with indices 5, 6 and 7. The count
		// set below matches these three calls.
		Beholder.AddBeholderEye (name, 5, m_zoneBeholder1hide, 
		                         m_beholder1hide, m_beholder1come, 
		                         m_zoneBeholder1idle, m_beholder1idle);
		
		Beholder.AddBeholderEye (name, 6, m_zoneBeholder2hide, 
		                         m_beholder2hide, m_beholder2come, 
		                         m_zoneBeholder2idle, m_beholder2idle);
		
		Beholder.AddBeholderEye (name, 7, m_zoneBeholder3hide, 
		                         m_beholder3hide, m_beholder3come, 
		                         m_zoneBeholder3idle, m_beholder3idle);
		
		Beholder.SetLevelBeholdersCount (name, 3);

		// Clicking this portal plays a transition movie before loading the hotel room, unlike the
		// direct link m_portalHotelRoomLink.
		m_portal33HotelRoom.onMouseClick += OnPortal18Click;

		AddTriggerTask(m_zoneFindDiary, delegate(Task task) {
			m_zoneFindDiary.Hide();
			// The first time, this sets the diary flag and shows the chapter postcard before the
			// diary flies into the book. On repeat, it hides the layer and registers chapter 9 in
			// the journal again.
			if(!task.complete)
			{
				GameState.Set("07_tv_diary_find");
				this.ShowPostCard("chapter_09",delegate(){
					// diary fly in book
					this.FlyToDiary(m_layerDiary,"chapter_09");
				});


			}else{
				m_layerDiary.Hide();
				Profiles.current.journal.FindChapter("chapter_09");
			}

		});
		AddFindToolTask( "07_mask#1" , m_layerMask.gameObject,m_zoneFindMask, delegate(Task task) {
		});

		// Finding the bear mask is what opens the seam, so the scissors can only be applied after
		// it.
		AddFindToolTask( "07_mask#2" , m_layerMaskBear.gameObject,m_zoneFindMaskBear, delegate(Task task) {
			m_layerMaskBearShadow.Hide();
			m_zoneApplyScissors.Show();
		});

		AddFindToolTask( "07_handle" , m_layerLever.gameObject,m_zoneFindLever, delegate(Task task) {
			m_layerLeverShadow.Hide();
		});

		AddFindToolTask( "08_sphere_2" , m_layerSphere.gameObject,m_zoneFindSphere, delegate(Task task) {
			m_layerSphereShadow.Hide();
		});

		ShowTipOnClick (m_zoneApplyScissors, "07_bear_seam");

		AddApplyToolTask ("08_scissors", m_zoneApplyScissors, delegate(Task task) {
			m_scisors.Show();
			m_zoneApplyScissors.Hide();
			if (!task.complete) {
				GameState.Set ("07_tv_apply_scisser");
				// The scissors can also be used in the "07_zoom_mask" scene. If they were already
				// used there, the tool is reset to state 0 and kept instead of being dropped.
				if (!GameState.Has ("07_zoom_mask_apply_scissors")) {
					GenericPanel<InventoryPanel>.instance.DropActiveTool (true, true);
				}else{
					GenericPanel<InventoryPanel>.instance.activeTool.state = 0;
					InventoryPanel.Reload(true);
				}
				// The chess layer and its find zone appear only after the nose-cutting animation.
				// When the task is already complete, the animation is rewound and they are shown
				// at once.
				this.PlayAnimWithSound(m_animNose,m_sounds["07_cut_nose"]).onFinish += delegate(CompositionSequence finish) {
					m_zoneFindChes.Show();
					m_layerChes.Show();
				};


			} else {
				m_animNose.Rewind(false);
				m_animNose.Rewind(true);
				m_zoneFindChes.Show();
				m_layerChes.Show();
			}
		}, !GameState.Has ("07_zoom_mask_apply_scissors"));

		// Registered with no callback. Its zone stays hidden until the scissors branch above shows
		// it.
		base.AddFindToolTask ("06_chess#3", m_layerChes.gameObject,m_zoneFindChes ,null);

		// if new tool founded
		if (GameState.Has ("07_tv_bell_found")) {
			// add tutorial 
			AddTutorial();

		}

		ValidateLayers();
	}

	public override void OnZoomClose (ZoomScene zoom)
	{
		ValidateLayers ();
		base.OnZoomClose (zoom);
	}

	protected override void OnFirstVisit ()
	{
		base.OnFirstVisit ();
		// Gives the key an explicit false value, so the cast in ValidateLayers has a boolean to
		// read until the TV is switched on elsewhere.
		GameState.Set ("07_tv_turned_on", false);
	}
	
	/// <summary>
	/// Re-applies every layer and zone from GameState flags. It can run repeatedly, and later
	/// blocks override earlier ones, so their order matters.
	/// </summary>
	private void ValidateLayers ()
	{
		// The diary only appears after the alarm clock has been found in "23_childhood_tree" and
		// stays until it is taken.
		if (GameState.Has ("23_childhood_tree_alarm_clock_found") && ! GameState.Has ("07_tv_diary_find")) {
			m_zoneFindDiary.Show ();
			m_layerDiary.Show ();
		} else {
			m_zoneFindDiary.Hide();
			m_layerDiary.Hide();
		}
		// if key inserted
		if (GameState.Has ("07_zoom_tv_table_key_inserted")) {
			m_layerKey.Show ();
		} 
		// if key doors opened
		if (GameState.Has ("07_zoom_tv_table_door_opened")) {
			m_zoneHO.Show ();
			m_layerDoorClosed.Hide ();
			m_layerTableLock.Hide ();
			m_layerKey.Hide ();
			m_layerKeyMask.Hide ();
			m_layerDoorOpened.Show ();
		} else {
			m_layerDoorOpened.Hide ();
		}
		if (GameState.Has ("07_tv_ho_completed")) {
			m_zoneHO.Hide ();
		}
		// This one-shot flag is also read in Start, where it re-adds the tutorial on later visits.
		if (GameState.Has ("07_tv_ho_completed") && GameState.SetIfNot ("07_tv_bell_found")) {
			ToolFoundScreen.Show (Tools.Add ("06_bell"), delegate(ToolFoundScreen callback) {
				InventoryPanel.Reload(true);
				// add tutorial 
				AddTutorial();
			},true);
		}
		if (GameState.Has ("07_zoom_wire_socket_ready")) {
			// The enabling sound plays only when this flag is first recorded. Noise is shown every
			// time the socket is ready.
			if (GameState.SetIfNot ("07_tv_enabled")) {
				PlaySound (m_sounds ["tv_enabling"], false);
			}
			m_tvNoise.ShowAndPlay();
			m_socketSpark.StopAndHide();
		}

		if (GameState.Has ("07_zoom_panel_inserted")) {
			m_layerPanelInserted.Show();
		}else{
			m_layerPanelInserted.Hide();
		}

		// A closed panel hides both panel layers, overriding the inserted-panel choice just above.
		if (GameState.Has ("07_zoom_panel_closed")) {
			m_layerPanel.Hide();
			m_layerPanelInserted.Hide();
		}

		// if fuze is closed and tv is on - tv work
		if (GameState.Has ("07_zoom_panel_closed") && (bool)GameState.Get ("07_tv_turned_on") && GameState.Has ("07_zoom_wire_socket_ready")) {
			GameState.Set ("07_tv_work");
			m_zoneTvHint.Hide();
			m_portal33HotelRoom.Show();
			m_portalHotelRoomLink.Show ();

			m_tvNoise.Hide();
			m_tvNorm.ShowAndPlay();
			m_tvSparkle.ShowAndPlay();
		} else if (GameState.Has ("07_tv_turned_on") && !(bool)GameState.Get ("07_tv_turned_on")) {
			// tv off
			m_portal33HotelRoom.Hide();
			m_portalHotelRoomLink.Hide ();
			m_tvNorm.StopAndHide();
		}

		if (GameState.Has ("07_tv_work")) {
			PlaySound (m_sounds ["antenna_noise"], true);
		}
		if (GameState.Has ("07_zoom_wire_taped")) {
			m_layerWireTorn.Hide();
			m_layerWireTaped.Show();
		}else{
			m_layerWireTaped.Hide();
		}
		if (GameState.Has ("07_zoom_wire_pluged_in")) {
			m_layerPlugedIn.Show();
		}else{
			m_layerPlugedIn.Hide();
		}

		// if mask founded
		if (GameState.Has ("07_zoom_mask_found")) {
			m_layerMaskOnCurtain.Hide();
		}

		// if chapter complited
		if (GameState.Has ("33_chapter_11_complite")) {
			m_portal33HotelRoom.Hide();
			m_portalHotelRoomLink.Hide ();
			m_zoneTvHint.Hide ();
			m_zoneTipsTv.Show();
		}
	}

	private void OnPortal18Click(MouseResponder mr){
		Movie m = PlayMovie ("07_load_loc_33", 5f, delegate {
			PlaySound(m_sounds["07_load_loc_33"],false);
		});

		m.onFinish += delegate {
			StopSound(m_sounds["07_load_loc_33"]);
			App.LoadLevel("33_hotel_room");
		};
	}

	/// <summary>
	/// Does nothing while game info is being collected, when the tutorial is complete, or before
	/// step 17. The inventory is opened right away only when the current step is exactly 17.
	/// </summary>
	private void AddTutorial () {
		if (GlobalHint.NeedCollectGameInfo || Tutorial.isComplete || Tutorial.currentStep < 17) {
			return;
		}
		
		tutorial = Tutorial.instance;

		if (Tutorial.currentStep == 17) {
			InventoryPanel.DoOpen ();
		}
		
		// The arrow and popup positions differ for widescreen; the clickable target is the lock
		// button, which the step's start leaves shown.
		TutorialStep step = new TutorialStep () {
			number = 17,
			actionText = "07_locket",
			text = "07_click_locket",
			position = new Vector2 (675 + UI.leftSide, 358),
			screen = this,
			arrowsPos = new List<Vector2>(){App.widescreen?new Vector2(280,20):new Vector2(595,17)},
			availableObjects = new HashSet<TutorialStep.TutorialActionObject>{
				new TutorialStep.TutorialActionObject(){alredyUsed = false, displayAction = TutorialStep.DisplayAction.Hide, stepAction = TutorialStep.StepAction.Complete, element = GenericPanel<InventoryPanel>.instance.btnInventoryLocked}
			}
		};
		
		// When the step starts, it locks the inventory and opens it, so the locked button the
		// arrow points at is on screen.
		step.onStart += delegate (TutorialStep strt) {
			GenericPanel<InventoryPanel>.instance.LockInventory (null);
			InventoryPanel.DoOpen ();
		};
		
		step17 = step;
		
		// Forwards clicks on the button to the step, which is how the Complete action in
		// availableObjects gets triggered.
		GenericPanel<InventoryPanel>.instance.btnInventoryLocked.onMouseClick += step17.OnElementAction;
		
		tutorial.RegisterTutorialStep (step17);
		tutorial.Start (this, false);
	}
}
