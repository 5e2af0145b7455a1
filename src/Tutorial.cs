/*
 * A single shared Tutorial object runs numbered tutorial steps, keeping the current step,
 * completion and whether the player was asked in GameState. Steps join through
 * RegisterTutorialStep. Start asks the player once with a yes/no dialog, for game types 0 and 1
 * only, and StartOnScene then builds the display and activates the stored step. A step's finish
 * event moves currentStep forward and activates the next step. A step is shown only when its
 * screen's name matches the current screen's. The step's objects plus a fixed set of buttons are
 * passed to App.SetTargetResponders, and hiding, fading out or skipping sets the target responder
 * to null.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tutorial
{
    private const string TUTORIAL_CURRENT_STEP_GAME_STATE = "tutorial_current_step";
    private const string TUTORIAL_IS_COMPLETE = "tutorial_is_complete";
    private const string TUTORIAL_CHOISE_WINDOW_SHOWED = "tutorial_choise_window_showed";
    private static Tutorial m_instance;

    private TutorialDisplay m_display;

    private Screen m_currentScreen;

    /// <summary>
    /// Added to every step's target list after the step's own objects. Each call to StartOnScene
    /// appends the skip, menu and both inventory buttons again.
    /// </summary>
    private List<MouseResponder> m_availablesResponders = new List<MouseResponder>();

    /// <summary>
    /// Keyed and ordered by step number. A step registered again with the same number replaces the
    /// earlier entry.
    /// </summary>
    private SortedList<int, TutorialStep> m_steps = new SortedList<int, TutorialStep>();

    public List<MouseResponder> availablesResponders
    {
        get { return m_availablesResponders; }

        set { m_availablesResponders = value; }
    }

    public static bool choiseWindowShowed
    {
        get { return (bool)GameState.Get(TUTORIAL_CHOISE_WINDOW_SHOWED, false); }
        set { GameState.Set(TUTORIAL_CHOISE_WINDOW_SHOWED, value); }
    }

    public static int currentStep
    {
        // The step is stored as a float and truncated back to an int, so a stored 3f reads as 3.
        get { return (int)((float)GameState.Get(TUTORIAL_CURRENT_STEP_GAME_STATE, 0f)); }
        set { GameState.Set(TUTORIAL_CURRENT_STEP_GAME_STATE, (float)value); }
    }

    public static bool isComplete
    {
        get
        {
            // With no profile loaded this reports false without reading GameState.
            if (Profiles.current == null)
                return false;
            return (bool)GameState.Get(TUTORIAL_IS_COMPLETE, false);
        }
        set { GameState.Set(TUTORIAL_IS_COMPLETE, value); }
    }

    public static Tutorial instance
    {
        // The instance is created on first access.
        get { return m_instance ?? (m_instance = new Tutorial()); }
    }

    public TutorialDisplay tutorialWindow
    {
        get { return m_display; }
    }

    public void Start(Screen screen, bool showDialog = true)
    {
        // Other game types mark the tutorial as asked and complete, so it never shows for them.
        if (Profiles.current.options.gameType == 0 ||
            Profiles.current.options.gameType == 1)
        {
            // The previous screen's fade handlers are removed before switching, so only the
            // current screen drives fading.
            if (m_currentScreen != null)
            {
                m_currentScreen.onBecameTop -= FadeIn;
                m_currentScreen.onResignTop -= FadeOut;
            }
            m_currentScreen = screen;
            if (!choiseWindowShowed && showDialog)
            {
                SetIngamePanelIgnoreMouse(true);
                // The in-game panel ignores the mouse while the dialog is open. The callback turns
                // the mouse back on, records that the question was asked, then either starts on
                // the screen or marks the tutorial complete.
                RequestDialog<bool>.DoShow("yesno_dialog",
                                           dialog =>
                                           {
                                               choiseWindowShowed = true;
                                               SetIngamePanelIgnoreMouse(false);
                                               if (dialog.result)
                                                   StartOnScene(screen);
                                               else isComplete = true;
                                           }, Localization.GetString("want_tutorial", "tutorial"));
            }
            else if (!isComplete && choiseWindowShowed)
            {
                // Reached only after the question was answered and the tutorial is unfinished, so
                // it resumes at the stored step. If showDialog is false and the question was never
                // asked, nothing starts.
                StartOnScene(screen);
            }
        }       
        else
        {
            choiseWindowShowed = true;
            isComplete = true;
        }
    }

    private void StartOnScene(Screen screen)
    {
        // Any earlier display is destroyed before a new one is built for this screen.
        if (m_display != null)
        {
            m_display.Destroy();
        }
        m_display = new TutorialDisplay(screen);
        m_display.skipButton.onMouseClick += responder => Skip();
        m_availablesResponders.Add(m_display.skipButton);
        m_availablesResponders.Add(IngamePanel.instance.btnMenu);
        m_availablesResponders.Add(GenericPanel<InventoryPanel>.instance.btnInventoryLocked);
        m_availablesResponders.Add(GenericPanel<InventoryPanel>.instance.btnInventoryUnlocked);
        // Nothing is shown if the stored step belongs to a different screen.
        ActivateStep(currentStep);
        m_currentScreen.onBecameTop += FadeIn;
        m_currentScreen.onResignTop += FadeOut;
    }

    /// <summary>
    /// Skipping marks the tutorial complete, removes the display and fade handlers, hides the
    /// screen's input blocker and clears the target responder. On the diary screen it also resets
    /// the "_fade" plane to z 0 and opacity 0.75.
    /// </summary>
    private void Skip()
    {
        isComplete = true;
        m_display.Destroy();
        m_currentScreen.onBecameTop -= FadeIn;
        m_currentScreen.onResignTop -= FadeOut;
        m_currentScreen.GetObject<ActiveZone>("zone_input_blocker").Hide();
        if (m_currentScreen.name == "diary_screen")
        {
            var fade = m_currentScreen.GetObject<ColorPlane>("_fade");
            if (fade != null)
            {
                fade.z = 0;
                fade.opacity = 0.75f;
            }
        }
        App.SetTargetResponder(null);
    }

    /// <summary>
    /// Each panel is touched only if its instance exists.
    /// </summary>
    public static void SetIngamePanelIgnoreMouse(bool flag)
    {
        if (IngamePanel.instance != null)
        {
            IngamePanel.instance.diaryZone.ignoreMouse = flag;
            IngamePanel.instance.hintButton.ignoreMouse = flag;
            IngamePanel.instance.transitionButton.ignoreMouse = flag;
            IngamePanel.instance.clockZone.ignoreMouse = flag;
        }
        if (GenericPanel<InventoryPanel>.instance != null)
        {
            GenericPanel<InventoryPanel>.instance.btnInventoryLocked.ignoreMouse = flag;
            GenericPanel<InventoryPanel>.instance.btnInventoryUnlocked.ignoreMouse = flag;
            GenericPanel<InventoryPanel>.instance.IgnoreMouse = flag;
        }
    }

    public void RegisterTutorialStep(TutorialStep step)
    {
        step.onFinish += OnStepFinish;
        step.onTutorialObjectAction += OnStepElementAction;
        step.onStart += OnStepStart;
        // Handlers are added on every call, including when the step's number replaces an existing
        // entry.
        if (!m_steps.ContainsKey(step.number))
        {
            m_steps.Add(step.number, step);
        }
        else
        {
            m_steps[step.number] = step;
        }
    }

    private void OnStepFinish(TutorialStep step)
    {
        // Only the step at currentStep can advance progress. For example, when currentStep is 2
        // and step 2 finishes, step 2 is hidden, currentStep becomes 3 and step 3 is activated if
        // its screen matches.
        if (m_steps.ContainsKey(currentStep) && m_steps[currentStep] == step)
        {
            step.visible = false;
            App.SetTargetResponder(null);
            currentStep++;
            HideStep(step);
            ActivateStep(currentStep);
        }
    }

    private void OnStepElementAction(TutorialStep step, TutorialStep.TutorialActionObject element)
    {
        // Display actions not listed here are ignored.
        switch (element.displayAction)
        {
            case TutorialStep.DisplayAction.Show:
                ShowStep(step);
                break;
            case TutorialStep.DisplayAction.Hide:
                m_display.HideWindow();
                break;
            case TutorialStep.DisplayAction.HideAllArrows:
                m_display.HideArrows();
                break;
            case TutorialStep.DisplayAction.ShowAllArrows:
                m_display.SetArrows(step.arrowsPos);
                break;
        }
    }

    private void OnStepStart(TutorialStep step)
    {
        SetTargetRespondersFromStep(step);
    }

    private void SetTargetRespondersFromStep(TutorialStep step)
    {
        var targetResponders = new List<MouseResponder>();
        foreach (var availableObject in step.availableObjects)
        {
            targetResponders.Add(availableObject.element);
        }
        targetResponders.AddRange(availablesResponders);
        App.SetTargetResponders(targetResponders);
    }

    private void FadeIn()
    {
        m_display.FadeIn();
        // The display always fades in, but target responders are restored only while the tutorial
        // is unfinished and the current step belongs to this screen.
        if (!isComplete &&
            m_steps.ContainsKey(currentStep) &&
            m_steps[currentStep].screen != null &&
            m_steps[currentStep].screen.name == m_currentScreen.name)
        {
            SetTargetRespondersFromStep(m_steps[currentStep]);
        }
    }

    private void FadeOut()
    {
        m_display.FadeOut();
        App.SetTargetResponder(null);
    }

    public void ShowTutorial()
    {
        // Nothing is shown before a screen has been set by Start.
        if (m_currentScreen == null) return;

        if (!isComplete &&
            m_steps.ContainsKey(currentStep) &&
            m_steps[currentStep].screen != null &&
            m_steps[currentStep].screen.name == m_currentScreen.name)
        {
            SetTargetRespondersFromStep(m_steps[currentStep]);
            ShowStep(m_steps[currentStep]);
            m_steps[currentStep].visible = true;
        }
    }

    public void HideTutorial()
    {
        if (!isComplete &&
            m_steps.ContainsKey(currentStep) &&
            m_steps[currentStep].screen != null &&
            m_steps[currentStep].screen.name == m_currentScreen.name)
        {
            HideStep(m_steps[currentStep]);
        }
        // The target responder is cleared even when no step was hidden.
        App.SetTargetResponder(null);
    }

    public static void HideArrow(int index)
    {
        // Returns without doing anything until a display exists.
        if (m_instance != null && m_instance.m_display != null)
            m_instance.m_display.HideArrow(index);
    }

    private void ActivateStep(int number)
    {
        // Activation needs a registered step whose screen name matches the current screen.
        if (m_steps.ContainsKey(number) &&
            m_currentScreen != null &&
            m_steps[number].screen != null &&
            m_currentScreen.name == m_steps[number].screen.name)
        {
            ShowStep(m_steps[number]);
            m_steps[number].visible = true;
            m_steps[number].Start();
        }
    }

    public void RevertStep(int number)
    {
        // Unknown step numbers are ignored. Otherwise the shown step is hidden, the stored step is
        // rewound, the step reverts and is activated again.
        if (m_steps.ContainsKey(number))
        {
            if (m_steps.ContainsKey(currentStep))
            {
                HideStep(m_steps[currentStep]);
            }
            currentStep = number;
            m_steps[number].Revert();
            ActivateStep(number);
        }
    }

    public void ShowStep(TutorialStep step)
    {
        m_display.SetWindow(step.text, step.actionText, step.position, step.arrowsPos);
        m_display.ShowWindow();
    }

    public void HideStep(TutorialStep step)
    {
        if (m_display != null)
        {
            Debug.Log(step.number);
            m_display.HideWindow();
            m_display.ResetArrows();
        }
    }

    public TutorialStep GetCurrentStep()
    {
        // Returns null when no step is registered at the stored number, as after the last step
        // finishes.
        return m_steps.ContainsKey(currentStep) ? m_steps[currentStep] : null;
    }
}
