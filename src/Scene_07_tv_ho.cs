/*
 * Runs a hidden-object scene with twelve tasks, two clickable zones (cards and knife) and an
 * optional tutorial step. The comb and minnow items start highlighted as enclosed in those zones.
 * Clicking a zone hides it and removes that highlight. The first click plays a take animation with
 * sound, and later loads just hide the animation. Completing the scene sets a saved completion
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_07_tv_ho : HiddenObjectScene {

	[SerializeField] private CompositionSequence m_animCards;
	[SerializeField] private CompositionSequence m_animKnife;
	[SerializeField] private ActiveZone m_zoneCards;
	[SerializeField] private ActiveZone m_zoneKnife;

	[SerializeField] private HOItem m_comb;
	[SerializeField] private HOItem m_minnow;

    private Tutorial tutorial;
    private TutorialStep step16;

	public override void Awake () {
		// Runs before base.Awake, so the base setup already sees the renamed layers.
		ChangeLayersNames();

		// A 4 by 3 grid holds exactly the 12 tasks prepared in Start.
		HiddenObjectPanel.SetDescriptionGrid(4, 3);
		base.Awake();
		m_returnLocationID = "07_tv";

		m_animKnife.Stop();
		m_animCards.Stop();

		m_zoneCards.cursor = Cursor.Type.HandAnimated;
		m_zoneKnife.cursor = Cursor.Type.HandAnimated;

		Beholder.HideButtonIfNeeded();
	}

	public override void Start () {
		base.Start();
		
		HOState.ProgressTo(name, 1);
		
		List<string> itemsToExcludeNames = new List<string>();
		// The exclusion list is empty, so PrepareTaskList may pick from every item.
		PrepareTaskList(12, itemsToExcludeNames);
		StoreTaskList();
		
		// Both items start highlighted as enclosed in an active zone; the zone click handlers
		// below clear these highlights.
		ActiveDeActiveItem(m_comb, true);
		ActiveDeActiveItem(m_minnow, true);

		m_zoneCards.onMouseClick += (click) => {
			m_zoneCards.Hide();
			// The animated branch runs when SetIfNot reports the flag as newly set; otherwise the
			// cards animation is only hidden, so no take animation or sound replays on a later
			// visit.
			if (GameState.SetIfNot("07_ho_click_card")) {
				PlayAnimWithSound(m_animCards, m_sounds["take_cards"], false);
				// Both branches end by clearing the comb highlight, so the outcome is the same
				// whichever branch ran.
				ActiveDeActiveItem(m_comb, false);
			}
			else {
				m_animCards.Hide();
				ActiveDeActiveItem(m_comb, false);
			}
		};

		m_zoneKnife.onMouseClick += (click) => {
			m_zoneKnife.Hide();
			// Same pattern as the cards zone, with its own flag, animation and sound, releasing
			// the minnow instead of the comb.
			if (GameState.SetIfNot("07_ho_click_knife")) {
				PlayAnimWithSound(m_animKnife, m_sounds["take_knife"], false);
				ActiveDeActiveItem(m_minnow, false);
			}
			else {
				m_animKnife.Hide();
				ActiveDeActiveItem(m_minnow, false);
			}
		};
		
		AddTutorial();
	}
	
	public override void OnComplete () {
		base.OnComplete();
		// Set after base.OnComplete, so the completion flag is recorded once the base completion
		// logic has run.
		GameState.Set("07_tv_ho_completed");
	}

	// HELPING FUNCTIONS
	private void ChangeLayersNames () {
		// Passing true includes inactive children, so hidden layers are renamed too.
		Sprite[] layers = GetComponentsInChildren<Sprite>(true);
		
		foreach (Sprite layer in layers) {
			// Only sprites without an HOItem get the "layer_" prefix; item names are left
			// unchanged.
			if (layer.GetComponent<HOItem>() == null) {
				layer.name = "layer_" + layer.name;
			}
		}
	}

	private void ActiveDeActiveItem (Sprite item, bool flag) {
		// Reads the task object stored under "fo_task" in the item's userInfo; items whose task is
		// complete are skipped, so a found item is never re-highlighted.
		FindObjectTask task = item.userInfo["fo_task"] as FindObjectTask;
		if (!task.complete) {
			HiddenObjectPanel.HighlightAZEnclosedItem(item.name, flag);
		}
	}
    
        private void AddTutorial()
    {
		// No tutorial while game info is being collected, when the tutorial is finished, or once
		// it has passed step 16.
		if(GlobalHint.NeedCollectGameInfo || Tutorial.isComplete || Tutorial.currentStep > 16)
			return;
		
        tutorial = Tutorial.instance;

        // The hint box x position is shifted by UI.leftSide; arrowsPos order sets arrow index 0
        // and arrow index 1 used by the click handlers below.
        step16 = new TutorialStep { number = 16,
                                    actionText = "07_tv_ho_items_click",
                                    text = "07_tv_ho_items",
                                    position = new Vector2(265f + UI.leftSide, 385f),
                                    arrowsPos = new List<Vector2> {new Vector2(232f, 967f), new Vector2(773f, 664f)},
                                    screen = this,
                                    availableObjects = new HashSet<TutorialStep.TutorialActionObject> {
                                        new TutorialStep.TutorialActionObject {
                                            alredyUsed = false,
                                            displayAction = TutorialStep.DisplayAction.None,
                                            stepAction = TutorialStep.StepAction.None,
                                            element = m_zoneCards},
                                        new TutorialStep.TutorialActionObject {
                                            alredyUsed = false,
                                            displayAction = TutorialStep.DisplayAction.None,
                                            stepAction = TutorialStep.StepAction.None,
                                            element = m_zoneKnife}
                                            }
                                            };


        // Knife clicks hide arrow 0 and card clicks hide arrow 1, so this mapping depends on the
        // order of arrowsPos.
        m_zoneKnife.onMouseClick += (MouseResponder a) => {
			if(tutorial.tutorialWindow.arrows[0] != null)
				tutorial.tutorialWindow.arrows[0].Hide();
		};
		m_zoneCards.onMouseClick += (MouseResponder a) => {
			if(tutorial.tutorialWindow.arrows[1] != null)
				tutorial.tutorialWindow.arrows[1].Hide();
		};
		
		// These handlers are added after those in Start, so each zone hides itself and starts its
		// animation before the tutorial step reacts.
		m_zoneCards.onMouseClick += step16.OnElementAction;
		m_zoneKnife.onMouseClick += step16.OnElementAction;
        tutorial.RegisterTutorialStep(step16);
        // Started only after the step is registered, so step 16 is known when the tutorial begins.
        tutorial.Start(this, false);
    }
}
