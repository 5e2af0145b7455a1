/*
 * Chains the keyhole zoom's tasks, each callback hiding its own zone and showing the next. Finding
 * 07_mask#3 reveals the ring slot, and applying 06_ring reveals the plate. Opening the plate
 * reveals the diary, taking the diary reveals the chip, and the chip adds a clock part and reveals
 * the key. Finding 06_key closes the zoom. An already-complete task restores its end state without
 * animations. The diary and chip steps also register tutorial steps 11 and 14 through AddTutorial.
 */
using UnityEngine;

/// <summary> Scene with keyhole. </summary>
public class Scene_06_zoom_hole : ZoomSceneWide
{
	[SerializeField]
	private Sprite					m_layerDiary;
	[SerializeField]
	private Sprite					m_layerDiaryShadow;
	[SerializeField]
	private Sprite					m_layerShadowOnDiary;
	[SerializeField]
	private Sprite					m_layerKey;
	[SerializeField]
	private Sprite					m_layerKeyShadow;
	[SerializeField]
	private Sprite					m_layerShadowOnKey;
	[SerializeField]
	private Sprite					m_layerMask;
	[SerializeField]
	private Sprite					m_layerMaskShadow;
	[SerializeField]
	private Sprite					m_layerClockPart;

	[SerializeField]
	private CompositionSequence		m_insertRing;
	[SerializeField]
	private CompositionSequence		m_openPlate;

	[SerializeField]
	private ActiveZone				m_zoneFindMask;
	[SerializeField]
	private ActiveZone				m_zoneFindDiary;
	[SerializeField]
	private ActiveZone				m_zoneFindKey;
	[SerializeField]
	private ActiveZone				m_zoneApplyRing;
	[SerializeField]
	private ActiveZone				m_zoneOpenPlate;
	[SerializeField]
	private ActiveZone				m_zoneFindChip;

	/// <summary>
	/// Set by AddTutorial; these stay null when it returns early.
	/// </summary>
	private Tutorial				tutorial = null;
	private TutorialStep			step11 	 = null;
	private TutorialStep			step14 	 = null;

	public override void Awake()
	{
		base.Awake();

		m_layerShadowOnKey.Hide();

		m_zoneFindChip.Hide();
		m_zoneApplyRing.Hide();
		m_zoneOpenPlate.Hide();
		m_zoneFindDiary.Hide();
		m_zoneFindKey.Hide();

		m_insertRing.Stop();
		m_openPlate.StopAndHide();
	}

	public override void Start()
	{
		base.Start();
		ShowTipOnClick(m_zoneApplyRing, "06_zoom_hole_without_ring");


		AddFindToolTask("07_mask#3", m_layerMask.gameObject, m_zoneFindMask, task =>
			{
				GameState.Set("06_zoom_hole_mask_found");
				m_zoneFindMask.Hide();
				m_layerMaskShadow.Hide();
				m_zoneApplyRing.Show();
			});


		AddApplyToolTask("06_ring", m_zoneApplyRing, task =>
			{
				GameState.Set("06_zoom_hole_ring_inserted");
				m_zoneApplyRing.Hide();
				if (!task.complete)
				{
					PlayAnimWithSound(m_insertRing, m_sounds["insert_ring"])
					.onFinish = it =>
					{
						m_insertRing.Hide();
						m_openPlate.Show();
						m_zoneOpenPlate.Show();
					};
				}
				else
				{
					// Already inserted: skips the animation and applies the same state as the
					// animated path's finish.
					m_insertRing.Hide();
					m_openPlate.Show();
					m_zoneOpenPlate.Show();
				}
			}, false);

		AddTriggerTask(m_zoneOpenPlate, task =>
			{
				GameState.Set("06_zoom_hole_hatch_opened");
				m_zoneOpenPlate.Hide();
				if (!task.complete)
				{
					PlayAnimWithSound(m_openPlate, m_sounds["open_plate"])
					.onFinish = it =>
					{
						m_zoneFindDiary.Show();
					};
				}
				else
				{
					m_openPlate.Rewind(true);
					m_zoneFindDiary.Show();
				}
			}, Cursor.Type.HandAnimated);

		AddTriggerTask(m_zoneFindDiary, task =>
			{
				m_zoneFindDiary.Hide();
				if (!task.complete)
				{
					// The close button stays disabled until the fly callback re-enables it. This
					// way the zoom can't be closed before the diary is activated and the chip zone
					// shown.
					m_closeButton.Disable();
					m_layerDiaryShadow.Hide();
					m_layerShadowOnDiary.Hide();
					m_layerKeyShadow.Show();

					ToolFoundScreen.FlyToPanel(m_layerDiary, 1, new Vector3(50 + UI.leftSide, 140,
						-5750f), tfs =>
					{
						IngamePanel.instance.ActivateDiary();
						Profiles.current.journal.FindChapter("chapter_12");
						Profiles.current.journal.FindChapter("chapter_01");
						m_zoneFindChip.Show();
						AddTutorial();

						m_closeButton.Enable();
					});
				}
				else
				{
					// Mirrors the fly callback without the flight, and hides the diary layer
					// directly.
					IngamePanel.instance.ActivateDiary();
					m_layerDiary.Hide();
					m_layerDiaryShadow.Hide();
					m_layerShadowOnDiary.Hide();
					m_layerKeyShadow.Show();
					m_zoneFindChip.Show();
					AddTutorial();
				}
				
			}, Cursor.Type.HandAnimated);



		AddTriggerTask(m_zoneFindChip, task =>
			{
				m_zoneFindChip.Hide();
				if (!task.complete)
				{
					// Closing is blocked until GetClockPart's callback runs. AddTutorial is called
					// again here, and each call builds new step objects and adds their handlers to
					// the panel zones.
					SetCanClose(false);	
					AddTutorial();
					IngamePanel.instance.GetClockPart(m_layerClockPart, 0, () => 
					{
						m_zoneFindKey.Show();
						ShowClockTutorial();
						SetCanClose(true);
					});
				}
				else
				{
					m_zoneFindKey.Show();
					m_layerClockPart.Hide();
				}
			}, Cursor.Type.HandAnimated);


		AddFindToolTask("06_key", m_layerKey.gameObject, m_zoneFindKey, task =>
			{
				m_zoneFindKey.Hide();
				if (!task.complete)
				{
					// Only a fresh find closes the zoom; a restored key task just hides its zone.
					DisableAt(ZoomDisablingTime);
				}
			});

	}


	private void AddTutorial()
	{
		// Returns without touching the tutorial while game info is being collected, once the
		// tutorial is complete, or before it has reached step 11.
		if( GlobalHint.NeedCollectGameInfo || Tutorial.isComplete || Tutorial.currentStep < 11 )
			return;

		tutorial = Tutorial.instance;

		step11 = new TutorialStep(){
			number			= 11,
			actionText		= "06_diary_click",
			text			= "06_diary",
			position		= new Vector2( 390 + UI.leftSide, 520f ),
			screen			= this,
			arrowsPos		= new System.Collections.Generic.List<Vector2>{ IngamePanel.instance.diaryZone.globalPos },
			availableObjects = new System.Collections.Generic.HashSet<TutorialStep.TutorialActionObject>{
				new TutorialStep.TutorialActionObject(){
					alredyUsed		= false,
					displayAction	= TutorialStep.DisplayAction.Hide,
					stepAction		= TutorialStep.StepAction.Complete,
					element			= IngamePanel.instance.diaryZone
				}
			}
		};

		step14 = new TutorialStep(){
			number			= 14,
			text			= "06_clock",
			position		= new Vector2( 1415, 470f ),
			screen			= this,
			actionText		= null,
			arrowsPos		= new System.Collections.Generic.List<Vector2>{ IngamePanel.instance.clockZone.globalPos },
			availableObjects = new System.Collections.Generic.HashSet<TutorialStep.TutorialActionObject>{
				new TutorialStep.TutorialActionObject(){
					alredyUsed		= false,
					displayAction	= TutorialStep.DisplayAction.Hide,
					stepAction		= TutorialStep.StepAction.AcivateAllResponders,
					element			= IngamePanel.instance.clockZone
				}
			}
		};

		// Clicks on the panel's diary and clock zones are forwarded to the steps, so the tutorial
		// reacts when the player uses them.
		IngamePanel.instance.diaryZone.onMouseClick 	+= step11.OnElementAction;
		IngamePanel.instance.clockZone.onMouseClick 	+= step14.OnElementAction;

		tutorial.RegisterTutorialStep(step11);
		tutorial.RegisterTutorialStep(step14);
		tutorial.Start( this, false );
	}


	private void ShowClockTutorial()
	{
		// Step 14 is reverted only when the tutorial stands at step 13. It uses the tutorial field
		// set by the AddTutorial call made just before GetClockPart.
		if( !Tutorial.isComplete && Tutorial.currentStep == 13 )
		{
			tutorial.RevertStep(14);
		}
	}
}
