/*
 * Shows the clock screen. Start reveals the animation of every clock part recorded in GameState,
 * plays only the most recently found one, hides the gameplay panels and sets up a back portal to
 * the level that opened the screen. The static Load stores that level before switching scenes, so
 * it must run before this scene starts for the portal to work.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClockScreen : Scene
{
	private const float RADIUS = 200;

	[SerializeField] private ActiveZone m_portalBack;
	[SerializeField] private ActiveZone m_zoneTipNoParts;
	[SerializeField] private Sprite m_background;
	[SerializeField] private CompositionSequence[] m_animFound;
	
	private int m_foundPart;
	private int m_count;
	
	static private ClockItem s_draggedPart = null;
	/// <summary>
	/// Static so the value survives the level load between Load and Start.
	/// </summary>
	static private string m_returnLevelId = string.Empty;
	private bool m_inventoryWasVisible;
	private bool m_mgPanelWasVisible;
	private bool m_hoPanelWasVisible;
	
	public override void Start()
	{
		base.Start();
		ShowTipOnClick(m_zoneTipNoParts, "clock_no_parts");
		m_returnLocationID = m_returnLevelId;
		IngamePanel.instance.HideClockZone();
		
		// The stored value is a part index; the -1 default matches no index, so no part plays. For
		// example, with 3 stored and parts 0 and 3 found, part 3 plays and the key is removed, and
		// part 0 is only rewound.
		m_foundPart = (int)((float)GameState.Get("last_clock_part", -1f));
		m_count = 0;
		for (int i = 0; i < m_animFound.Length; ++i)
		{
			if (GameState.Has("clock_parts_found_" + i))
			{
				m_animFound[i].Show();
				if (m_foundPart != i)
				{
					m_animFound[i].Rewind(true);
				}
				else
				{
					m_animFound[i].Play();
					GameState.Remove("last_clock_part");
				}
				m_count++;
			}
			else
			{
				m_animFound[i].StopAndHide();
			}
		}
		ShowTipNoActiveParts();
		
		// Restores the clock zone hidden above before leaving; with no return id the screen stays
		// open.
		m_portalBack.onMouseClick = mr =>
		{
			m_portalBack.Hide();
			IngamePanel.instance.ShowClockZone();
			if (m_returnLocationID != string.Empty)
				App.LoadLevel(m_returnLocationID);
			else
				Debug.Log("no return location id");
		};
		
		// The assignment inside each condition records whether the panel was visible before it is
		// hidden.
		if (m_inventoryWasVisible = GenericPanel<InventoryPanel>.visible)
		{
			GenericPanel<InventoryPanel>.Hide();
		}
		if (m_mgPanelWasVisible = GenericPanel<MinigamePanel>.visible)
		{
			GenericPanel<MinigamePanel>.Hide();
		}
		if (m_hoPanelWasVisible = GenericPanel<HiddenObjectPanel>.visible)
		{
			GenericPanel<HiddenObjectPanel>.Hide();
		}
		// Only an exact count of 12 sets the flag.
		if (m_count == 12)
		{
			GameState.Set("clock_ful");
		}
		
		AddTutorial();
	}

	public bool IsWin()
	{
		return true;
	}
	
	private void ShowTipNoActiveParts()
	{
		bool isClockFul = true;
		
		if (isClockFul)
		{
			m_background.MouseLeft(App.mousePosition);
			m_background.MouseEntered(App.mousePosition);
		}
	}	
	public static void Load()
	{
		m_returnLevelId = FindMainSceneName();
		App.LoadLevel("clock_screen");
	}

	/// <summary>
	/// Pops screens off the top of the stack until it finds a Scene that is not a ZoomScene, and
	/// returns its name, or empty if the stack runs out. Popped screens stay removed.
	/// </summary>
	private static string FindMainSceneName()
	{
		Screen topScreen = App.screenStack.Top();
		
		if (topScreen == null)
		{
			return string.Empty;
		}

        if (topScreen is Scene && !(topScreen is ZoomScene))
        {
            return topScreen.name;
        }

        App.screenStack.Pop();
        return FindMainSceneName();
	}
	
    public override Vector2? GlobalHintCandidate()
    {
        return HintCandidate();
    }
	
    public override Vector2? HintCandidate()
    {
		return base.HintCandidate();
    }
	
	Tutorial tutorial;
	TutorialStep step15;

	void AddTutorial()
	{
		// Step 15 is added only while the tutorial is running and has not yet passed that step.
		if (GlobalHint.NeedCollectGameInfo || Tutorial.isComplete || Tutorial.currentStep > 15) return;
		tutorial = Tutorial.instance;
		
		var step15 = new TutorialStep()
		{
			number = 15,
			actionText = "tutorial_default_click",
			text = "06_clock_screen",
			position = new Vector2(355f + UI.leftSide, 570),
			screen = this,
			arrowsPos = new List<Vector2>(),
			availableObjects = new HashSet<TutorialStep.TutorialActionObject>()
			{
				new TutorialStep.TutorialActionObject()
				{
					alredyUsed = false,
					displayAction = TutorialStep.DisplayAction.Hide,
					stepAction = TutorialStep.StepAction.Complete,
					element = m_background
				}
			}
		};
		
		Debug.Log(Tutorial.currentStep);
		
		// Clicking the background completes step 15 through its action object.
		m_background.onMouseClick += step15.OnElementAction;
		tutorial.RegisterTutorialStep(step15);
		
		tutorial.Start(this, false);
	}
	
	public static bool IsFul()
	{
		// Checks a fixed 12 keys, whatever the length of m_animFound.
		for (int i = 0; i < 12; ++i)
		{
			if (!GameState.Has("clock_parts_found_" + i))
			{
				return false;
			}
		}
			
		return true;
		
	}
	
	
}
