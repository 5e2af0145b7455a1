/*
 * Drives the in-game HUD overlay: the hint button with its cooldown fill and remaining-count
 * label, the diary and clock shortcuts, the tip banner, the return/transition button pair and the
 * strategy guide buttons. One instance registers itself as s_instance in Awake, and the static
 * methods such as ShowTip, Hide, Show and BlinkHintReady act on it, doing nothing or returning
 * false when it is absent. Progress is kept in GameState keys (hint_cooldown, hints_left,
 * Diary_found, clock_found, clock_ful and others), so Awake and ValidateStartState rebuild the
 * panel's look from them. A hint runs OnHintButton → ActivateHint, which spends a hint or timer
 * seconds, places the hint circle and restarts the cooldown that DoUpdate counts down through
 * UpdateHintFill.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Actions;
using Vectrosity;

public class IngamePanel : MouseResponder {
    /// <summary>
    /// Set in Awake; every static entry point reads the panel through this reference.
    /// </summary>
    private static IngamePanel s_instance;

    [SerializeField]
    private ActiveZone m_zoneDiary;
    [SerializeField]
    private ActiveZone m_zoneDiaryBlocker;
    [SerializeField]
    private CompositionSequence m_diaryGlow;
    [SerializeField]
    private Sprite m_diaryClose;
    [SerializeField]
    private Sprite m_diaryOpen;
    [SerializeField]
    private Sprite m_diaryEnter;

    [SerializeField]
    private TextButton m_hintButton;
    [SerializeField]
    private TextMesh m_hintsLeft;
    [SerializeField]
    private Sprite m_hintsLeftBg;
    [SerializeField]
    private Sprite m_hintFill;
    [SerializeField]
    private CompositionSequence m_hintReady;
    [SerializeField]
    private Sprite m_hintCircle;
    private Vector2 m_hintTarget = Vector2.zero;

    /// <summary>
    /// Search direction for FindInventorySlot: true scrolls the inventory right first, false means
    /// the right end was reached and the search now scrolls left. ShowHintedToolIfNeeded resets it
    /// to true before each search.
    /// </summary>
    private bool scrollLeftCheck = true;

    /// <summary>
    /// Whether the panel is shown. Hide/Show and their animated forms test and flip it, so each
    /// acts only once per state change, and DoUpdate advances the cooldown only while it is true.
    /// </summary>
    private bool m_visible;
    /// <summary>
    /// Recorded when the panel hides, so the matching Show restores the inventory only if it was
    /// open before.
    /// </summary>
    public static bool m_inventoryWasVisible = false;
    public static bool m_hoPanelWasVisible = false;

    /// <summary>
    /// Seconds of cooldown left before the hint button re-enables. Mirrored into GameState under
    /// s_hintCooldownState on every UpdateHintFill, so it carries across screens.
    /// </summary>
    private float m_hintCooldown;
    public const string s_hintCooldownState = "hint_cooldown";

    public event EventHandler<EventArgs> showHint;

    [SerializeField]
    private Button m_buttonShowSG;
    [SerializeField]
    private Button m_buttonStrategyGuide;
    /// <summary>
    /// Static, so a value set by SetStrategyGuideButtonVisibility before the panel exists still
    /// applies in the next Awake.
    /// </summary>
    private static bool s_strategyGuideButtonVisibility = true;

    [SerializeField]
    private TextButton m_menuButton;
    [SerializeField]
    private Button m_returnButton;
    [SerializeField]
    private Button m_transitionButton;
    [SerializeField]
    private GameObject m_panelLeft;
    [SerializeField]
    private GameObject m_panelRight;
    [SerializeField]
    private ColorPlane m_topFade;
    [SerializeField]
    private ColorPlane m_bottomFade;

    [SerializeField]
    private Sprite m_tipBg;
    [SerializeField]
    private TextMesh m_tipText;
    private Timer m_hideTipTimer;

    [SerializeField]
    private ActiveZone m_zoneClock;
    [SerializeField]
    private Sprite m_layerClock;
    [SerializeField]
    private Sprite m_clockPartFound;

    public Sprite hintCircle {
        get { return m_hintCircle; }
    }
    public static IngamePanel instance {
        get { return s_instance; }
    }
    public ActiveZone diaryZone {
        get { return m_zoneDiary; }
    }
    public TextButton hintButton {
        get { return m_hintButton; }
    }
    public Button transitionButton {
        get { return m_transitionButton; }
    }
    public TextButton btnMenu {
        get { return m_menuButton; }
    }
    public ActiveZone clockZone {
        get { return m_zoneClock; }
    }

    /// <summary>
    /// Builds the panel from saved state and wires its handlers. The cooldown key is seeded to 0
    /// only when missing, then read back, so a cooldown interrupted on another screen resumes where
    /// it stopped.
    /// </summary>
    private void Awake() {
        s_instance = this;
        m_visible = true;
        transform.position = new Vector3(0, 0, -5000);

        if(!App.widescreen) {
            m_panelLeft.transform.position = new Vector3(m_panelLeft.transform.position.x + 20, m_panelLeft.transform.position.y, m_panelLeft.transform.position.z);
            m_panelRight.transform.position = new Vector3(m_panelRight.transform.position.x - 20, m_panelRight.transform.position.y, m_panelRight.transform.position.z);
        }

        m_returnButton.Hide();
        m_transitionButton.onMouseClick = OnTransitionButtonClick;

        //Hint
        GameState.SetIfNot(s_hintCooldownState, 0.0f);
        m_hintCooldown = (float)GameState.Get(s_hintCooldownState);

        m_hintReady.Hide();
        m_hintCircle.Hide();
        if(GameState.Has("hints_left")) {
            // hints_left is stored as a float, so it is unboxed as float before the cast to int.
            m_hintsCount = (int)(float)GameState.Get("hints_left");
        }
        // In unlimited mode the hint button is disabled and no hint click handler is attached;
        // otherwise the fill is drawn once at its current cooldown and clicks during the cooldown
        // play the refusal sound and a tip instead.
        if(Profiles.current.options.gameType == GameType.UnlimitedMode) {
            m_hintButton.Disable();
            m_hintButton.name = string.Empty;
            m_hintCircle.Hide();
            m_hintFill.Hide();
        }
        else {
            // A delta of 0 redraws the fill for the restored cooldown without shortening it.
            UpdateHintFill(0.0f);
            m_hintButton.onMouseClick += OnHintButton;
            m_hintButton.onDisabledClick += ( a ) => {
                AudioSystem.PlaySound("common/no_hint", false);
                ShowTip(Localization.GetString("hint_being_cooldowned", "tips"));
            };
        }

        m_zoneClock.onMouseClick = OnZoneClockClick;

        //Diary
        m_zoneDiaryBlocker.Hide();
        m_diaryClose.Hide();
        m_diaryEnter.Hide();
        m_diaryGlow.Hide();

        m_zoneDiary.onMouseClick = OnDiaryClick;
        m_zoneDiary.onMouseEnter = OnDiaryEnter;
        m_zoneDiary.onMouseLeave = OnDiaryLeave;

        m_menuButton.onMouseClick += OnMenuButton;
        m_tipBg.onMouseClick += HideTip;
        m_tipBg.onRightMouseClick += HideTip;

        if(App.COLLECTORS_EDITION) {
            m_buttonShowSG.onMouseClick = OnButtonShowSGClick;
            m_buttonStrategyGuide.onMouseClick = OnStrategyGuideButton;
        }

        // Both strategy guide buttons stay visible only in the collectors edition and when the
        // static visibility flag is still set.
        if(!s_strategyGuideButtonVisibility || !App.COLLECTORS_EDITION) {
            m_buttonShowSG.Hide();
            m_buttonStrategyGuide.Hide();
        }

        // With the unlimited_mode_enabled key the count label and its background are removed and
        // the button text is moved 20 units right, the same steps as DisableQuantitativeHints.
        if(GameState.Has("unlimited_mode_enabled")) {
            m_hintsLeft.gameObject.SetActive(false);
            m_hintsLeftBg.Destroy();
            m_hintButton.m_text.transform.localPosition += new Vector3(20, 0, 0);
        }

        // Runs after the handlers are attached so the clock, diary and count reflect GameState
        // before the first frame.
        ValidateStartState();

        // Journal page additions make the diary glow; a diary_screen leaving triggers the closing
        // animation in ScreenLeaved.
        NotificationCenter.AddObserver("JournalAddPage", OnDiaryRecord);
        NotificationCenter.AddObserver("ScreenStarted", ScreenStarted);
        NotificationCenter.AddObserver("ScreenLeaved", ScreenLeaved);

        // Resting on-screen positions of the side panels; Show and ShowDynamically return them to
        // these same offsets, and the hide methods move them 500 units outward.
        m_panelLeft.transform.localPosition = new Vector3(UI.leftSide + 105.0f, 160.0f, 0.0f);
        m_panelRight.transform.localPosition = new Vector3(UI.rightSide - 98.0f, 155.0f, 0.0f);
    }

    private const float PHONE_TEXT_SCALE = 1.4f;
    /// <summary>
    /// On phones the tip background is replaced by a phone texture and, only if it loads, the tip
    /// text is enlarged by PHONE_TEXT_SCALE and raised 15 units to fit it.
    /// </summary>
    private void Start() {
        SubstituteHDTextures.SubstituteIfHDDevice(this);

        if(App.isPhone) {
            Texture2D backgroundTexture = Resources.Load("gui/common/tips_bg_Iphone") as Texture2D;
            if(backgroundTexture != null) {
                m_tipBg.texture = backgroundTexture;
                m_tipBg.FitToFrame();
                s_instance.m_tipText.characterSize *= PHONE_TEXT_SCALE;
                s_instance.m_tipText.transform.localPosition += new Vector3(0, 15, 0);
            }
        }
    }

    private void ScreenStarted(Notification notify) {
        Screen screen = notify.sender as Screen;
        if(screen.name == string.Empty) {
        }
    }

    /// <summary>
    /// Second half of the diary round trip started in OnDiaryClick: when the diary screen leaves,
    /// the closing sprite plays, then the open sprite is reset to frame 0 and the clickable zone
    /// replaces the blocker.
    /// </summary>
    private void ScreenLeaved(Notification notify) {
        Screen screen = notify.sender as Screen;
        if(screen.name == "diary_screen") {
            m_diaryClose.PlayAnimation(ChangeType.StartToEnd).onFinish = delegate() {
                m_diaryClose.Hide();
                m_diaryOpen.frame = 0;
                m_diaryOpen.Show();
                m_zoneDiaryBlocker.Hide();
                m_zoneDiary.Show();
            };
        }
    }

    /// <summary>
    /// Sorts the journal pages and marks a new page in GameState so ValidateStartState keeps the
    /// glow running on later screens; the sound plays only once the diary has been found.
    /// </summary>
    private void OnDiaryRecord(Notification notify) {
        Profiles.current.journal.SortPages();
        GameState.Set("diary_new_page", true);
        m_diaryGlow.ShowAndPlay();
        if(GameState.Has("Diary_found")) {
            AudioSystem.PlaySound("common/book_active", false);
        }
    }

    /// <summary>
    /// Brings every widget into line with GameState; public so other code can resync the panel
    /// after changing those keys.
    /// </summary>
    public void ValidateStartState() {
        if(Profiles.current.options.gameType == GameType.UnlimitedMode) {
            m_hintButton.Disable();
            m_hintButton.name = string.Empty;
            m_hintCircle.Hide();
            m_hintFill.Hide();
        }
        // The clock layer and zone are shown only between finding the clock and completing it.
        if(!GameState.Has("clock_found") || GameState.Has("clock_ful")) {
            m_layerClock.Hide();
            m_zoneClock.Hide();
        }
        else {
            m_layerClock.Show();
            m_zoneClock.Show();
        }
        // clock_visited defaults to true, so the pulsing part-found marker appears only after
        // ActivateClock or GetClockPart cleared the flag and before the player opens the clock.
        if((bool)GameState.Get("clock_visited", true)) {
            m_clockPartFound.StopAnimation();
            m_clockPartFound.Hide();
        }
        else {
            m_clockPartFound.Show();
            m_clockPartFound.PlayAnimation(ChangeType.StartToEndCycled);
        }

        if(GameState.Has("clock_ful")) {
            DeactivateClock();
        }

        // Diary sprite and zone appear only once the diary has been found; the glow keeps running
        // only while a page is flagged as new.
        bool found = GameState.Has("Diary_found");
        m_diaryOpen.visible = found;
        m_zoneDiary.visible = found;

        if(!found) {
            m_diaryGlow.Hide();
        }
        else {
            if(!(bool)GameState.Get("diary_new_page", false)) {
                m_diaryGlow.Stop();
            }
        }
        // Sets the count directly, without the fade ReInitLeftHintsCount uses.
        m_hintsLeft.text = m_hintsCount.ToString();
        if(InventoryPanel.instance != null) {
            InventoryPanel.instance.ValidateLockState();
        }
    }

    /// <summary>
    /// Called every frame by the responder system. The cooldown only advances while the panel is
    /// visible and no minigame panel is open, so hidden or minigame time does not count.
    /// </summary>
    public override void DoUpdate(float timeDelta) {
        if(!MinigamePanel.visible && m_visible) {
            UpdateHintFill(timeDelta);
        }

        // Keeps the return button disabled while the top zoom scene is closing, so it cannot be
        // pressed twice during the close.
        if(App.screenStack.Top() as ZoomScene && (App.screenStack.Top() as ZoomScene).isDisabling) {
            m_returnButton.Disable();
        }

        // Debug shortcuts when cheats are enabled: R or the multi-touch tap clears the minigame
        // skip cooldown or the hint cooldown, and E clears the cooldown and fires a hint
        // immediately.
        if(App.CHEATS_ENABLED) {
            if(Input.GetKeyDown(KeyCode.R) || Input.MultiTap(4, 1, -1)) {
                if(!Console.visible) {
                    if(MinigamePanel.visible) {
                        MinigamePanel.skipCooldown = 0;
                    }
                    else {
                        m_hintCooldown = 0.0f;
                    }
                }
            }
        }

        if(App.CHEATS_ENABLED && Input.GetKeyDown(KeyCode.E) && !Console.visible && !MinigamePanel.visible) {
            m_hintCooldown = 0.0f;
            Screen currentScreen = App.screenStack.Top();
            if(currentScreen != null && currentScreen as Scene) {
                Scene currentScene = currentScreen as Scene;
                ActivateHint(currentScene);
            }
        }
    }

    /// <summary>
    /// A held inventory tool is dropped first; when DropActiveTool reports it dropped one, the
    /// click is consumed and the menu does not open. The other click handlers here follow the same
    /// rule.
    /// </summary>
    private void OnMenuButton(MouseResponder btn) {
        if(InventoryPanel.instance != null && InventoryPanel.instance.DropActiveTool(true, true))
            return;

        IngameMenuScreen.DoShow();
    }

    /// <summary>
    /// Records the diary as found and shows its sprite and zone; ValidateStartState shows them from
    /// the same key on later screens.
    /// </summary>
    public void ActivateDiary() {
        GameState.Set("Diary_found", true);
        m_diaryOpen.Show();
        m_zoneDiary.Show();
    }

    /// <summary>
    /// First half of the diary round trip. The zone is swapped for the blocker so extra clicks are
    /// absorbed while the opening animation plays; when it ends the closing sprite is parked at
    /// frame 0, the loading animation is placed on it and the diary screen loads. ScreenLeaved
    /// completes the cycle.
    /// </summary>
    private void OnDiaryClick(MouseResponder m) {
        if(InventoryPanel.instance != null && InventoryPanel.instance.DropActiveTool(true, true))
            return;

        m_zoneDiary.Hide();
        m_zoneDiaryBlocker.Show();

        // Opening the diary clears the new-page flag and stops and rewinds the glow, so it starts
        // from the beginning at the next new page.
        GameState.Set("diary_new_page", false);
        m_diaryGlow.StopAndHide();
        m_diaryGlow.Rewind(false);

        AudioSystem.PlaySound("common/book_open", false);
        m_diaryOpen.PlayAnimation(ChangeType.StartToEnd).onFinish = delegate() {
            m_diaryOpen.Hide();
            m_diaryClose.frame = 0;
            m_diaryClose.Show();

            LoadingAnimation.animationPos = m_diaryClose.globalPos;
            App.LoadScreen("diary_screen", true, true);
        };
    }

    /// <summary>
    /// Hover feedback: the enter sprite loops while the pointer is over the diary and is stopped
    /// and hidden when it leaves.
    /// </summary>
    private void OnDiaryEnter(MouseResponder m) {
        m_diaryEnter.Show();
        m_diaryEnter.PlayAnimation(ChangeType.StartToEndCycled);
    }

    private void OnDiaryLeave(MouseResponder m) {
        m_diaryEnter.StopAnimation();
        m_diaryEnter.Hide();
    }

    /// <summary>
    /// Opening the clock marks it visited, which is what keeps the part-found marker hidden in
    /// ValidateStartState.
    /// </summary>
    private void OnZoneClockClick(MouseResponder m) {
        GameState.Set("clock_visited", true);
        m_clockPartFound.StopAnimation();
        m_clockPartFound.Hide();
        ClockScreen.Load();
    }

    /// <summary>
    /// Flies a collected clock part to the clock button. The zone stays hidden during the flight
    /// and reappears with the pulsing marker in the flight callback, which then calls onFinish.
    /// </summary>
    public void GetClockPart(Sprite part, int number, System.Action onFinish) {
        m_zoneClock.Hide();
        GameState.Set("get_clock_tool", true);
        AudioSystem.PlaySound("common/clock_part", false);

        // The completion check is appended to the caller's onFinish, so the caller's action runs
        // first; when the clock is full it is deactivated, an achievement part is granted, and the
        // clock tool is shown and added to the inventory before the inventory reloads.
        onFinish += delegate() {
            if(ClockScreen.IsFul()) {
                DeactivateClock();
                AchievementsScreen.FindNewAchievementPart(11);

                ToolFoundScreen.Show(Tools.Add("36_clock"), delegate(ToolFoundScreen callback) {
                    InventoryPanel.Reload(true);
                });
            }
        };

        // The flight target x is measured from UI.leftSide, so on a layout with leftSide 100 the
        // part lands at x 1800, y 135.
        ToolFoundScreen.FlyToPanel(part, 2, new Vector3(1900 - UI.leftSide, 135, -5750), delegate(ToolFoundScreen tfs) {
            GameState.Set("clock_visited", false);
            m_zoneClock.Show();
            m_clockPartFound.Show();
            m_clockPartFound.PlayAnimation(ChangeType.StartToEndCycled);
            onFinish();
        });

        // Each part number is recorded once; a duplicate part does not overwrite last_clock_part.
        // These keys are written at call time, not when the flight finishes.
        if(!GameState.Has("clock_parts_found_" + number)) {
            GameState.Set("clock_parts_found_" + number);
            GameState.Set("last_clock_part", (float)number);
        }
    }

    /// <summary>
    /// The first call records the clock as found and shows it; every call, including later ones,
    /// clears clock_visited and starts the part-found marker.
    /// </summary>
    public void ActivateClock() {
        if(!GameState.Has("clock_found")) {
            GameState.Set("clock_found", true);
            m_layerClock.Show();
            m_zoneClock.Show();
        }
        GameState.Set("clock_visited", false);
        m_clockPartFound.Show();
        m_clockPartFound.PlayAnimation(ChangeType.StartToEndCycled);
    }

    /// <summary>
    /// Sets the completion flag that ValidateStartState and ActivateClock's display rely on, so the
    /// clock stays hidden on later screens too.
    /// </summary>
    public void DeactivateClock() {
        GameState.Set("clock_ful");
        m_layerClock.Hide();
        m_zoneClock.Hide();
        m_clockPartFound.Hide();
    }

    public void HideClockZone() {
        m_zoneClock.Hide();
    }

    public void ShowClockZone() {
        m_zoneClock.Show();
    }

    private int m_hintsCount;
    /// <summary>
    /// Setting the count also runs the fade that rewrites the label, so callers need not update the
    /// text themselves.
    /// </summary>
    public int hintsCount {
        get {
            return m_hintsCount;
        }
        set {
            m_hintsCount = value;
            ReInitLeftHintsCount();
        }
    }
    /// <summary>
    /// Removes the count label and its background for good and shifts the button text 20 units
    /// right to fill the gap; Destroy cannot be undone by a later Show.
    /// </summary>
    public void DisableQuantitativeHints() {
        m_hintsLeft.gameObject.SetActive(false);
        m_hintsLeftBg.Destroy();
        m_hintButton.m_text.transform.localPosition += new Vector3(20, 0, 0);
    }

    /// <summary>
    /// Fades the label out over 0.3 s, swaps the text while it is invisible, then fades back in
    /// over 0.3 s, so the change takes 0.6 s in all. The count is read when the swap runs, so
    /// changes during the fade-out still show.
    /// </summary>
    private void ReInitLeftHintsCount() {
        Color color = m_hintsLeft.renderer.material.color;
        color.a = 0;
        TintTo fadeOut = TintTo.Create(0.3f, color);
        color.a = 1;
        TintTo fadeIn = TintTo.Create(0.3f, color);
        SingleAction seq = Sequence.Create(fadeOut, CallFunc.Create(delegate() {
            m_hintsLeft.text = m_hintsCount.ToString();
        }), fadeIn);

        m_hintsLeft.GetActionManager().RunAction(seq);
    }

    /// <summary>
    /// The handler is copied to a local so a listener removed between the null check and the call
    /// cannot make the call fail.
    /// </summary>
    protected virtual void OnShowHint(EventArgs e) {
        EventHandler<EventArgs> handler = showHint;
        if(handler != null)
            handler(this, e);
    }

    /// <summary>
    /// With a tool in hand the button shows that tool's help instead of a scene hint. Otherwise the
    /// top screen must be a Scene; outside tutorial step 6 a hint use clears the hint_not_used
    /// flag.
    /// </summary>
    public void OnHintButton(MouseResponder btn) {
        if(ShowHintScreenIfNeeded())
            return;

        Screen currentScreen = App.screenStack.Top();
        if(currentScreen != null && currentScreen as Scene) {
            if(Tutorial.currentStep != 6) {
                GameState.Remove("hint_not_used");
                Debug.Log("Not Achivmes");
            }
            Scene currentScene = currentScreen as Scene;
            ActivateHint(currentScene);
        }
    }

    private void OnHintButtonUp(MouseResponder btn) {
        ShowHintScreenIfNeeded();
    }

    /// <summary>
    /// Finds a target and shows the hint circle on it. The global hint candidate is used when
    /// GlobalHint is available, else the scene's own; visited candidates are cleared first so the
    /// search starts fresh.
    /// </summary>
    private void ActivateHint(Scene currentScene) {
        if(currentScene != null) {
            currentScene.ClosePostCard(null);
            GlobalHint.ClearVisitedCandidates();
            Vector2? candidate = GlobalHint.Available ? currentScene.GlobalHintCandidate() : currentScene.HintCandidate();

            if(candidate != null) {
                AudioSystem.PlaySound("common/hint", false);
                // Cost of a hint unless unlimited_mode_enabled is set: one from the count while
                // any remain, else 60 seconds off the level timer if that timer is active. With
                // neither, the hint is free.
                if(!GameState.Has("unlimited_mode_enabled")) {
                    if(m_hintsCount > 0) {
                        m_hintsCount--;
                        ReInitLeftHintsCount();
                    }
                    else if(TimerScale.instance.active) {
                        TimerScale.instance.DecreaseTime(60);
                    }
                }
                Vector2 target = (Vector2)candidate;

                m_hintCircle.pos = target;
                m_hintCircle.Show();

                // The circle follows the last hinted child through the synchronizer while its
                // animation plays and is detached when it ends, so a moving or scrolling object
                // keeps the circle on it.
                TransformSynchronizer m_transformController = m_hintCircle.gameObject.GetComponent<TransformSynchronizer>();
                m_transformController.Parent = currentScene.GetChild(currentScene.lastHintedName);
                m_transformController.SyncPosition2D = true;
                m_hintCircle.PlayAnimation(ChangeType.StartToEnd).onFinish += delegate {
                    m_transformController.Parent = null;
                };

                OnShowHint(EventArgs.Empty);
                m_hintCircle.opacity = 1.0f;

                // The button stays disabled for the cooldown; the circle fades at
                // s_hintVisibilityTime (2.2 s) and HideHint runs 0.75 s later, about 2.95 s after
                // the hint.
                m_hintButton.Disable();
                Invoke("HideHintDynamically", s_hintVisibilityTime);

                m_hintCooldown = s_HintCooldownTime;

                // Must follow the cooldown assignment: for a hinted transition
                // ValidateHintIfNeeded lowers the 30-second cooldown to 3.
                ValidateHintIfNeeded(target);
                ShowHintedToolIfNeeded();
                // Quest scenes scroll to bring the target into view; hidden object scenes record
                // that a hint was used in them, once per scene.
                if(currentScene as QuestScene) {
                    currentScene.ScrollTo((Vector2)candidate, -1);
                }
                if(currentScene as HiddenObjectScene) {
                    GameState.SetIfNot(currentScene.name + "_used_hint");
                }
            }
            else {
                // No candidate: no cooldown or cost applies, and the tip says whether unvisited
                // zooms may still hold something.
                if(currentScene.isAllZoomsVisited) {
                    ShowTip(Localization.GetString("global_hint_empty", "tips"));
                }
                else {
                    ShowTip(Localization.GetString("not_all_zones_visited", "tips"));
                }
                AudioSystem.PlaySound("common/tip", false);
            }
        }
    }

    /// <summary>
    /// Returns true when a tool is held: its help picture is shown, the tool dropped, the hint
    /// circle's hide scheduled and the full cooldown started, so tool help costs the same wait as a
    /// hint without spending a hint. Tutorial step 8 keeps the hint_not_used flag.
    /// </summary>
    private bool ShowHintScreenIfNeeded() {
        if(InventoryPanel.instance != null && InventoryPanel.instance.activeTool != null) {
            if(Tutorial.currentStep != 8) {
                GameState.Remove("hint_not_used");
                Debug.Log("Not Achivmes");
            }
            ShowToolHelp();
            InventoryPanel.instance.DropActiveTool(true, true);

            Invoke("HideHintDynamically", s_hintVisibilityTime);

            m_hintCooldown = s_HintCooldownTime;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Static helper that needs InventoryPanel.instance to exist. It uses the held tool or, if none
    /// is held, the tool named by toolName, and does nothing when neither yields a tool.
    /// </summary>
    public static void ShowToolHelp(string toolName = null) {
        Tool tool = InventoryPanel.instance.activeTool;
        if(tool == null && !string.IsNullOrEmpty(toolName)) {
            tool = Tools.Get(toolName);
        }

        if(tool != null) {
            GameState.Set("ingame_panel_last_hinted_tool_name", tool.name);
            InventoryPanel.instance.DropActiveTool(true, true);

            Texture texture = null;

            // A help prefab is rendered off-screen into a texture: it is placed under a temporary
            // root, lit by a temporary orthographic camera sized to the picture's height, rendered
            // once, and the root with its camera is destroyed. The render texture is not under
            // that root, so it survives for the hint screen.
            UnityEngine.Object helpPrefab = Resources.Load("tools_help/" + App.GetHelpTextureName(tool.name));
            if(helpPrefab != null) {
                GameObject temp = new GameObject("temp");
                temp.transform.position = new Vector3(0, 0, 1000);

                GameObject help = (GameObject)GameObject.Instantiate(helpPrefab);
                help.transform.parent = temp.transform;
                help.transform.localPosition = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, -100);
                // Text meshes are given their font's material and localized texts are built before
                // the render, so the captured picture shows the text.
                foreach(TextMesh tm in help.GetComponentsInChildren<TextMesh>(false)) {
                    tm.renderer.sharedMaterial = tm.font.material;
                }
                LocalizedText[] localizedTextComponents = help.GetComponentsInChildren<LocalizedText>(false);
                foreach(LocalizedText t in localizedTextComponents) {
                    t.Build();
                }
                JournalPicture jp = help.GetComponent<JournalPicture>();

                GameObject camera = new GameObject("temp_camera");
                camera.transform.parent = temp.transform;
                camera.transform.localPosition = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, -500);

                Camera cam = camera.AddComponent<Camera>();
                cam.orthographic = true;
                // An orthographic size of half the picture height makes the picture fill the
                // render texture vertically; the transparent clear colour keeps the area around it
                // see-through.
                cam.orthographicSize = jp.height / 2;
                cam.far = 5000;
                cam.clearFlags = CameraClearFlags.SolidColor;
                cam.backgroundColor = new Color(0.0f, 0, 0, 0);
                // The mask limits the capture to a single layer, so nothing else in the scene is
                // drawn into the picture.
                cam.cullingMask = 1 << 27;
                cam.depth = -10.0f;
                RenderTexture rt = new RenderTexture((int)jp.width, (int)jp.height, 32, RenderTextureFormat.ARGB32);
                cam.targetTexture = rt;
                cam.Render();
                texture = rt;

                GameObject.Destroy(temp);
            }
            else {
                // Without a prefab the app's help texture is used, then a fixed placeholder
                // resource; only when all fail is the help screen skipped.
                texture = App.GetHelpTexture(tool.name);
                if(texture == null) texture = Resources.Load("tools_help/" + "texture/gag2") as Texture;
            }

            if(texture != null) {
                HintScreen.DoShow(texture);
            }
            else {
                Debug.Log("help texture == null");
            }
        }
    }

    private void ScrollTo(Scene scene, Vector2 destination, float animationTime = 1) {
        Vector2 sceneScale = scene.scale;
        destination.x -= scene.x;
        destination.y -= scene.y;

        destination = new Vector2(destination.x - App.ScreenWidth / 2.0f, destination.y - App.ScreenHeight / 2.0f);
        float leftFrontier = 0.0f;
        float rightFrontier = 0.0f;
        float downFrontier = 0.0f;
        float upFrontier = 0.0f;

        bool scrollViewSleepedState = false;
        ScrolledView scrollView = scene.GetComponent<ScrolledView>();
        if(scrollView != null) {
            leftFrontier = scrollView.leftFrontier;
            rightFrontier = scrollView.rightFrontier;

            downFrontier = scrollView.downFrontier;
            upFrontier = scrollView.upFrontier;

            scrollViewSleepedState = scrollView.isSleeping;
        }

        float scrollHorizontalMin = -(leftFrontier * sceneScale.x);
        float scrollHorizontalMax = rightFrontier * sceneScale.x + (App.ScreenWidth * sceneScale.x - App.ScreenWidth);

        float scrollVerticalMin = -(downFrontier * sceneScale.y);
        float scrollVerticalMax = upFrontier * sceneScale.y + (App.ScreenHeight * sceneScale.y - App.ScreenHeight);

        destination.x = Mathf.Clamp(destination.x, scrollHorizontalMin, scrollHorizontalMax);
        destination.y = Mathf.Clamp(destination.y, scrollVerticalMin, scrollVerticalMax);

        destination = -destination;
        Vector2 offset = scene.pos - new Vector2(destination.x, destination.y);

        ZoomedScreen zoomScreen = scene.GetComponent<ZoomedScreen>();
        if(zoomScreen != null) {
            zoomScreen.Lock();
            AddTimer((hintCircle.framesCount / hintCircle.FPS), delegate(Timer t) {
                zoomScreen.Unlock();
            });
        }

        Actions.Action moveTo = EaseOut.Create(LocalMoveTo.Create(animationTime, new Vector3(destination.x, destination.y, scene.z)), 2);
        Actions.Action moveBy = EaseOut.Create(MoveBy.Create(animationTime, -offset), 2);
        if(scrollView != null) {
            scrollView.Sleep();
        }
        bool transitionBtnIgnoreMouseState = m_transitionButton.ignoreMouse;
        m_transitionButton.ignoreMouse = true;
        Actions.Action seq = Sequence.Create(moveBy, CallFunc.Create(delegate() {
            if(scene != null) {
                scrollView = scene.GetComponent<ScrolledView>();
                if(scrollView != null) {
                    if(!scrollViewSleepedState) {
                        scrollView.WakeUp();
                    }
                    scrollView.leftFrontier = leftFrontier;
                    scrollView.rightFrontier = rightFrontier;
                    scrollView.downFrontier = downFrontier;
                    scrollView.upFrontier = upFrontier;
                }
            }
        }));
        AddTimer((hintCircle.framesCount / hintCircle.FPS), delegate(Timer t) {
            m_transitionButton.ignoreMouse = transitionBtnIgnoreMouseState;
        });
        scene.RunAction(moveTo);
    }

    /// <summary>
    /// Consumes the is_transition_hinted flag once: the next hint comes after 3 seconds instead of
    /// the full cooldown, and the cursor is drawn on the hinted portal.
    /// </summary>
    private void ValidateHintIfNeeded(Vector2 hintPos) {
        if((bool)GameState.Get("is_transition_hinted", false)) {
            GameState.Set("is_transition_hinted", false);
            m_hintCooldown = 3;
            ShowHintCursorOnPortals(hintPos);
        }
    }

    /// <summary>
    /// Reads and clears the portal name kept under is_portal_hinted, then shows a copy of that
    /// zone's cursor on the hint circle for 2 seconds, marking the zone with cursorShowed
    /// meanwhile.
    /// </summary>
    private void ShowHintCursorOnPortals(Vector2 position) {
        string target = (string)GameState.Get("is_portal_hinted", string.Empty);
        if(target != string.Empty) {
            GameState.Set("is_portal_hinted", string.Empty);
            ActiveZone zone = App.screenStack.Top().GetObject<ActiveZone>(target);

            // Lowest y allowed for the cursor: TouchScreenHint.minLowBound while the inventory is
            // open, half of it when closed. With a bound of 200 a portal at y 80 gets its cursor
            // at 200, or at 100 with the inventory closed.
            float tsHintLowBar = InventoryPanel.instance.open ? TouchScreenHint.minLowBound : TouchScreenHint.minLowBound / 2;
            float yPos = (zone.transform.position.y < tsHintLowBar ? tsHintLowBar : zone.transform.position.y);

            // A circle below the bar stops following its object and is lifted to the bar, so the
            // cursor stays above the inventory area.
            if(m_hintCircle.transform.position.y < tsHintLowBar) {
                m_hintCircle.GetComponent<TransformSynchronizer>().SyncPosition2D = false;
                m_hintCircle.y = tsHintLowBar;
            }

            zone.userInfo["cursorShowed"] = true;
            Sprite sp = TouchScreenHint.CopyCursor(App.cursors[zone.cursor], new Vector3(zone.transform.position.x, yPos, m_hintCircle.transform.position.z - 1), zone.transform);
            if(App.isPhone) {
                sp.scale = new Vector2(1.5f, 1.5f);
            }
            sp.ignoreMouse = true;
            sp.opacity = 1;
            sp.AttachTo(m_hintCircle);
            sp.AddTimer(2, delegate(Timer t) {
                zone.userInfo["cursorShowed"] = false;
                sp.Destroy();
            });
        }
    }

    /// <summary>
    /// Consumes the is_applytooltask_hinted tool name once, resetting the search direction before
    /// looking for that tool's slot.
    /// </summary>
    private void ShowHintedToolIfNeeded() {
        string target = (string)GameState.Get("is_applytooltask_hinted", string.Empty);
        if(target != string.Empty) {
            GameState.Set("is_applytooltask_hinted", string.Empty);
            scrollLeftCheck = true;
            FindInventorySlot(target);
        }
    }

    /// <summary>
    /// Looks for the tool_&lt;name&gt; slot in the inventory. While it is not built, the strip is
    /// scrolled right until FastScrollRight reports no more movement, then left; when both ends
    /// fail an error is logged and the search stops.
    /// </summary>
    private void FindInventorySlot(string toolName) {
        Sprite slot = InventoryPanel.instance.GetObject<Sprite>("tool_" + toolName);
        if(slot == null) {
            if(scrollLeftCheck) {
                if(InventoryPanel.instance.FastScrollRight()) {
                    FindInventorySlot(toolName);
                }
                else {
                    scrollLeftCheck = false;
                    FindInventorySlot(toolName);
                }
            }
            else {
                if(InventoryPanel.instance.FastScrollLeft()) {
                    FindInventorySlot(toolName);
                }
                else {
                    Debug.Log("ERROR!");
                }
            }
        }
        else {
            // A slot at y -200 or below is off the visible strip, so the inventory scrolls toward
            // it (right when the slot is left of centre, else left) and the search repeats.
            if(slot.transform.position.y <= -200) {
                if(slot.transform.position.x < App.ScreenWidth / 2) {
                    InventoryPanel.instance.FastScrollRight();
                }
                else {
                    InventoryPanel.instance.FastScrollLeft();
                }
                FindInventorySlot(toolName);
            }
            else {
                // The visible slot gets a 213 x 211 copy of the hint circle centred on it, and the
                // inventory is opened and held open while it pulses.
                Sprite pulsata = m_hintCircle.Clone();
                pulsata.transform.parent = slot.transform;
                pulsata.width = 213;
                pulsata.height = 211;

                pulsata.HotSpotToCenter();
                pulsata.transform.localPosition = new Vector3(0, 0, -100);
                pulsata.ignoreMouse = true;
                pulsata.visible = true;
                pulsata.opacity = 1;

                InventoryPanel.instance.stayOpend = true;
                InventoryPanel.DoOpen();
                pulsata.PlayAnimation(ChangeType.StartToEnd);
                // The inventory closes one second after the pulse ends and the copy is destroyed
                // when it ends: with 24 frames at 12 FPS the pulse lasts 2 s and the inventory
                // closes at 3 s.
                AddTimer((pulsata.framesCount / pulsata.FPS) + 1, delegate(Timer t) {
                    InventoryPanel.DoClose();
                });

                GameObject.Destroy(pulsata.gameObject, pulsata.framesCount / pulsata.FPS);
            }
        }
    }

    /// <summary>
    /// Lets other code shorten or reset the cooldown; the next UpdateHintFill stores the new value
    /// and updates the button.
    /// </summary>
    public float hintCooldown {
        get {
            return m_hintCooldown;
        }
        set {
            m_hintCooldown = value;
        }
    }

    /// <summary>
    /// Counts the cooldown down and draws it. Outside Deranged mode time counts at half speed, so
    /// the 30-second cooldown takes 60 real seconds. At zero the button enables, the fill jumps to
    /// its last frame, and the ready blink plays only on the frame the cooldown ran out.
    /// </summary>
    private void UpdateHintFill(float timeDelta) {
        if(Profiles.current.options.gameType != GameType.UnlimitedMode) {
            bool blinkHintNeeded = false;
            if(m_hintCooldown > 0) {
                if(Profiles.current.options.gameType == GameType.Deranged) {
                    m_hintCooldown -= timeDelta;
                }
                else {
                    m_hintCooldown -= timeDelta * 0.5f;
                }
                blinkHintNeeded = true;
            }

            if(m_hintCooldown <= 0) {
                m_hintCooldown = 0;
                m_hintButton.Enable();
                m_hintFill.frame = m_hintFill.framesCount - 1;

                if(blinkHintNeeded) {
                    BlinkHintReady();
                }
            }
            else {
                m_hintButton.Disable();
                m_hintFill.Show();
                // The draining cooldown uses only the first half of the fill frames: with 20
                // frames and 15 s left, (10 − 1) × (30 − 15) / 30 = 4.5 floors to frame 4.
                m_hintFill.frame = Mathf.FloorToInt(((m_hintFill.framesCount / 2) - 1) * (s_HintCooldownTime - m_hintCooldown) / s_HintCooldownTime);
            }

            // Saved on every call, including a zero delta, so the value read in the next Awake
            // matches what is shown.
            GameState.Set(s_hintCooldownState, m_hintCooldown);
        }
    }

    /// <summary>
    /// Draws external progress (0 to 1) on the same fill across all frames and hides it at 1: with
    /// 20 frames, 0.5 shows frame 9.
    /// </summary>
    public static void UpdateHintFillProgress(float progress) {
        if(s_instance != null) {
            s_instance.m_hintFill.frame = Mathf.FloorToInt((s_instance.m_hintFill.framesCount - 1) * progress);
            s_instance.m_hintFill.visible = progress < 1.0f;
        }
    }

    /// <summary>
    /// Replaces the fill with the ready animation, which hides itself when it finishes.
    /// </summary>
    public static void BlinkHintReady() {
        if(s_instance != null) {
            s_instance.m_hintFill.Hide();
            s_instance.m_hintReady.ShowAndPlay();
            s_instance.m_hintReady.onFinish += delegate(CompositionSequence a) {
                s_instance.m_hintReady.Hide();
            };
        }
    }

    private const float s_hintVisibilityTime = 2.2f;
    private const float s_HintCooldownTime = 30.0f;
    /// <summary>
    /// Hides the circle and redraws the fill with a zero delta, leaving the cooldown untouched.
    /// </summary>
    public void HideHint() {
        m_hintCircle.Hide();
        UpdateHintFill(0.0f);
    }

    /// <summary>
    /// Fades the circle and fully hides it 0.75 s later, after the fade.
    /// </summary>
    public void HideHintDynamically() {
        m_hintCircle.FadeOut();
        Invoke("HideHint", 0.75f);
    }

    public void HideHintIfNeeded() {
        if(m_hintCircle.visible) {
            HideHintDynamically();
        }
    }

    /// <summary>
    /// Seconds a tip stays up before the timer slides the banner away.
    /// </summary>
    private const float c_tipShownTime = 7.0f;

    /// <summary>
    /// Shows a tip in the top banner. The text is wrapped to the screen width minus 50 and both
    /// side margins; more than two lines shrinks the size and spacing by 0.777, so three desktop
    /// lines use 13 × 0.777 ≈ 10.1. The text then fades from half to full opacity over 0.25 s.
    /// </summary>
    public static void ShowTip(string tip) {
        if(s_instance != null) {
            s_instance.m_tipText.text = tip;
            s_instance.m_tipText.characterSize = (App.isPhone ? 9.8f : 13.0f);
            s_instance.m_tipText.lineSpacing = 0.9f;
            s_instance.m_tipText.AlignWords(App.ScreenWidth - 50 - (UI.leftSide * 2.0f));

            int lines = s_instance.m_tipText.text.Split(new char[] { '\n' }).Length;
            if(lines > 2) {
                s_instance.m_tipText.characterSize *= 0.777f;
                s_instance.m_tipText.lineSpacing *= 0.777f;
            }

            Color color = s_instance.m_tipText.renderer.material.color;
            color.a = 1.0f;

            Color fake = color;
            fake.a = 0.5f;
            s_instance.m_tipText.renderer.material.color = fake;

            s_instance.m_tipText.GetActionManager().RunAction(TintTo.Create(0.25f, color));

            // With no timer the banner slides down to y 1035 and a timer component is added; while
            // a tip is already shown, only the timer is reset to 7 seconds, so the banner does not
            // slide again.
            if(s_instance.m_hideTipTimer == null) {
                s_instance.m_tipBg.RunAction(LocalMoveTo.Create(0.25f, new Vector3(960.0f, 1035.0f, -100.0f)));
                s_instance.m_hideTipTimer = s_instance.gameObject.AddComponent<Timer>();
                s_instance.m_hideTipTimer.Init(c_tipShownTime, HideTip, false);
            }
            else {
                s_instance.m_hideTipTimer.timeToFire = c_tipShownTime;
            }
        }
    }

    /// <summary>
    /// Changes how long the current tip stays; with no tip shown there is no timer and nothing
    /// changes.
    /// </summary>
    public static void SetHintShownTime(float time) {
        if(s_instance && s_instance.m_hideTipTimer != null) {
            s_instance.m_hideTipTimer.timeToFire = time;
        }
    }

    /// <summary>
    /// Public entry: hides the tip, destroying the timer component if one exists.
    /// </summary>
    public static void HideTip() {
        if(s_instance != null) {
            HideTip(s_instance.m_hideTipTimer != null);
        }
    }

    /// <summary>
    /// Moves the banner back up to y 1135, animated for a positive time or snapped for zero. The
    /// timer reference is always cleared, so the next ShowTip creates a fresh timer and slides in
    /// again.
    /// </summary>
    private static void HideTip(bool destroyTimer, float time = 0.25f) {
        if(time > 0.0f) {
            s_instance.m_tipBg.RunAction(LocalMoveTo.Create(time, new Vector3(960.0f, 1135.0f, -100.0f)));
        }
        else {
            s_instance.m_tipBg.transform.localPosition = new Vector3(960.0f, 1135.0f, -100.0f);
        }

        if(destroyTimer && s_instance.m_hideTipTimer != null) {
            GameObject.Destroy(s_instance.m_hideTipTimer);
        }

        s_instance.m_hideTipTimer = null;
    }

    // Used from MouseResponder sme tho
    private static void HideTip(MouseResponder trigger) {
        // Clicks on the banner end the tip early and remove the pending timer.
        HideTip(true);
    }

    // Used from timer response
    private static void HideTip(Timer timer) {
        // When the timer itself fires, its component is not destroyed here.
        HideTip(false);
    }

    /// <summary>
    /// Instantly removes the panel: returns false if it was already hidden. Pending panel moves are
    /// cancelled before the snap so an earlier slide cannot pull them back, and the inventory and
    /// hidden object panel states are saved for Show.
    /// </summary>
    public static bool Hide() {
        if(s_instance != null && s_instance.m_visible) {
            Beholder.HideButtonIfNeeded();
            s_instance.enabled = false;
            s_instance.m_visible = false;
            s_instance.m_panelLeft.transform.GetActionManager().RemoveAllActionByType<LocalMoveTo>();
            s_instance.m_panelRight.transform.GetActionManager().RemoveAllActionByType<LocalMoveTo>();

            s_instance.m_panelLeft.transform.localPosition = new Vector3(UI.leftSide - 500, 160.0f, 0.0f);
            s_instance.m_panelRight.transform.localPosition = new Vector3(UI.rightSide + 500, 155.0f, 0.0f);

            IngamePanel.m_inventoryWasVisible = InventoryPanel.visible;
            if(IngamePanel.m_inventoryWasVisible) {
                InventoryPanel.Hide();
            }

            IngamePanel.m_hoPanelWasVisible = HiddenObjectPanel.visible;
            if(IngamePanel.m_hoPanelWasVisible) {
                HiddenObjectPanel.Hide();
            }

            // The tip is snapped away without animation and the diary, guide and menu buttons stop
            // taking clicks while the panel is off-screen.
            HideTip(true, 0.0f);

            s_instance.m_zoneDiary.ignoreMouse = true;
            s_instance.m_buttonStrategyGuide.ignoreMouse = true;
            s_instance.m_menuButton.ignoreMouse = true;

            s_instance.HideStrategyGuideButton(0);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Instant counterpart of Hide: returns false if already visible, puts the panels back at their
    /// Awake offsets, reopens whatever Hide closed and restores clicks.
    /// </summary>
    public static bool Show() {
        if(s_instance != null && s_instance.m_visible == false) {
            Beholder.ShowButtonIfNeeded();
            s_instance.enabled = true;
            s_instance.m_visible = true;
            s_instance.m_panelLeft.transform.GetActionManager().RemoveAllActionByType<LocalMoveTo>();
            s_instance.m_panelRight.transform.GetActionManager().RemoveAllActionByType<LocalMoveTo>();

            s_instance.m_panelLeft.transform.localPosition = new Vector3(UI.leftSide + 105.0f, 160.0f, 0.0f);
            s_instance.m_panelRight.transform.localPosition = new Vector3(UI.rightSide - 98.0f, 155.0f, 0.0f);

            if(IngamePanel.m_inventoryWasVisible) {
                InventoryPanel.Show();
            }

            if(IngamePanel.m_hoPanelWasVisible) {
                HiddenObjectPanel.Show();
            }

            s_instance.m_zoneDiary.ignoreMouse = false;
            s_instance.m_buttonStrategyGuide.ignoreMouse = false;
            s_instance.m_menuButton.ignoreMouse = false;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Animated Hide: the side panels slide 500 units outward over 0.25 s and the movie bars come
    /// in. Unlike Hide, the component stays enabled.
    /// </summary>
    public static bool HideDynamically() {
        if(s_instance != null && s_instance.m_visible) {
            Beholder.HideButtonIfNeeded();
            s_instance.m_panelLeft.transform.GetActionManager().RemoveAllActionByType<LocalMoveTo>();
            s_instance.m_panelRight.transform.GetActionManager().RemoveAllActionByType<LocalMoveTo>();

            s_instance.m_panelLeft.transform.GetActionManager().RunAction(LocalMoveTo.Create(0.25f, new Vector3(UI.leftSide - 500, 160.0f, 0.0f)));
            s_instance.m_panelRight.transform.GetActionManager().RunAction(LocalMoveTo.Create(0.25f, new Vector3(UI.rightSide + 500, 155.0f, 0.0f)));

            IngamePanel.m_inventoryWasVisible = InventoryPanel.visible;
            if(IngamePanel.m_inventoryWasVisible) {
                InventoryPanel.Hide();
            }

            IngamePanel.m_hoPanelWasVisible = HiddenObjectPanel.visible;
            if(IngamePanel.m_hoPanelWasVisible) {
                HiddenObjectPanel.Hide();
            }
            s_instance.m_visible = false;
            MovieFadeOut();
            HideTip(true, 0.0f);

            s_instance.m_zoneDiary.ignoreMouse = true;
            s_instance.m_buttonStrategyGuide.ignoreMouse = true;
            s_instance.m_menuButton.ignoreMouse = true;
            s_instance.HideStrategyGuideButton(0.25f);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Animated Show: the panels slide back over 0.25 s and the inventory is reopened only once
    /// that slide ends, while the hidden object panel returns at once.
    /// </summary>
    public static bool ShowDynamically() {
        if(s_instance != null && s_instance.m_visible == false) {
            Beholder.ShowButtonIfNeeded();
            s_instance.m_panelLeft.transform.GetActionManager().RemoveAllActionByType<LocalMoveTo>();
            s_instance.m_panelRight.transform.GetActionManager().RemoveAllActionByType<LocalMoveTo>();
            s_instance.m_panelLeft.transform.GetActionManager().RunAction(LocalMoveTo.Create(0.25f, new Vector3(UI.leftSide + 105.0f, 160.0f, 0.0f)));
            s_instance.m_panelRight.transform.GetActionManager().RunAction(LocalMoveTo.Create(0.25f, new Vector3(UI.rightSide - 98.0f, 155.0f, 0.0f)));
            instance.AddTimer(0.25f, delegate(Timer timer) {
                if(IngamePanel.m_inventoryWasVisible) {
                    InventoryPanel.Show();
                }
            });

            if(IngamePanel.m_hoPanelWasVisible) {
                HiddenObjectPanel.Show();
            }
            s_instance.enabled = true;
            s_instance.m_visible = true;

            s_instance.m_zoneDiary.ignoreMouse = false;
            s_instance.m_buttonStrategyGuide.ignoreMouse = false;
            s_instance.m_menuButton.ignoreMouse = false;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Slides the letterbox bars in over 0.25 s, the top to y 1030 and the bottom to y 50,
    /// cancelling any bar move in progress first.
    /// </summary>
    public static void MovieFadeIn() {
        if(s_instance != null) {
            s_instance.m_topFade.actionManager.RemoveAllActionByType<LocalMoveTo>();
            s_instance.m_bottomFade.actionManager.RemoveAllActionByType<LocalMoveTo>();
            s_instance.m_topFade.RunAction(LocalMoveTo.Create(0.25f, new Vector3(960.0f, 1030.0f, -100.0f)));
            s_instance.m_bottomFade.RunAction(LocalMoveTo.Create(0.25f, new Vector3(960.0f, 50.0f, -100.0f)));
        }
    }

    /// <summary>
    /// Slides the bars 110 units further out, to y 1140 and −60, off the screen.
    /// </summary>
    public static void MovieFadeOut() {
        if(s_instance != null) {
            s_instance.m_topFade.RunAction(LocalMoveTo.Create(0.25f, new Vector3(960.0f, 1140.0f, -100.0f)));
            s_instance.m_bottomFade.RunAction(LocalMoveTo.Create(0.25f, new Vector3(960.0f, -60.0f, -100.0f)));
        }
    }

    /// <summary>
    /// Editor-only outline of the App screen rectangle for lining up the panel.
    /// </summary>
    private void OnDrawGizmos() {
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(Vector2.zero, new Vector3(App.ScreenWidth, 0));
        Gizmos.DrawLine(new Vector3(App.ScreenWidth, 0), new Vector3(App.ScreenWidth, App.ScreenHeight));
        Gizmos.DrawLine(new Vector3(App.ScreenWidth, App.ScreenHeight), new Vector3(0, App.ScreenHeight));
        Gizmos.DrawLine(new Vector3(0, App.ScreenHeight), Vector2.zero);
    }

    /// <summary>
    /// Freezes the panel while the application lacks focus and unfreezes it when focus returns.
    /// </summary>
    private void OnApplicationFocus(bool focus) {
        if(focus == false) {
            Freeze();
        }
        else {
            UnFreeze();
        }
    }

    /// <summary>
    /// Passes the freeze on to every MonoBehaviourEx found in the panel's hierarchy; OnUnFreeze
    /// reverses it the same way.
    /// </summary>
    public override void OnFreeze() {
        base.OnFreeze();
        MonoBehaviourEx[] comp = GetComponentsInChildren<MonoBehaviourEx>();
        foreach(MonoBehaviourEx c in comp) {
            c.Freeze();
        }
    }

    public override void OnUnFreeze() {
        base.OnUnFreeze();
        MonoBehaviourEx[] comp = GetComponentsInChildren<MonoBehaviourEx>();
        foreach(MonoBehaviourEx c in comp) {
            c.UnFreeze();
        }
    }

    /// <summary>
    /// When no tool is dropped, only the loading animation origin is set, 100 units below the
    /// button.
    /// </summary>
    private void OnStrategyGuideButton(MouseResponder sgButton) {
        if(InventoryPanel.instance != null && InventoryPanel.instance.DropActiveTool(true, true))
            return;

        LoadingAnimation.animationPos = m_buttonStrategyGuide.pos - new Vector2(0.0f, 100.0f);
    }

    private void OnButtonShowSGClick(MouseResponder m) {
        if(InventoryPanel.instance != null && InventoryPanel.instance.DropActiveTool(true, true))
            return;

        ShowStrategyGuideButton(0.5f);
    }

    /// <summary>
    /// Slides the show button and the guide button into view over animTime, then hides them again 3
    /// seconds later. Positions differ between phone and desktop layouts.
    /// </summary>
    private void ShowStrategyGuideButton(float animTime) {
        float x = App.isPhone ? 380 : 527;
        m_buttonShowSG.MoveTo(new Vector2(90, x), animTime);
        float y = App.isPhone ? 925 : 940;
        m_buttonStrategyGuide.MoveTo(new Vector2(y, 650), animTime);

        AddTimer(3, delegate(Timer t) {
            HideStrategyGuideButton(0.5f);
        });
    }

    /// <summary>
    /// Moves both buttons to their parked positions; Hide and HideDynamically call it with 0 and
    /// 0.25 s.
    /// </summary>
    private void HideStrategyGuideButton(float animTime) {
        float x = App.isPhone ? 380 : 527;
        m_buttonShowSG.MoveTo(new Vector2(30, x), animTime);
        float y = App.isPhone ? 1140 : 2000;
        m_buttonStrategyGuide.MoveTo(new Vector2(y, 650), animTime);
    }

    /// <summary>
    /// Stores the visibility for later Awake calls and applies it at once if the panel exists.
    /// </summary>
    public static void SetStrategyGuideButtonVisibility(bool visible) {
        s_strategyGuideButtonVisibility = visible;
        if(s_instance != null) {
            s_instance.m_buttonShowSG.visible = visible;
            s_instance.m_buttonStrategyGuide.visible = visible;
        }
    }

    /// <summary>
    /// Chooses between the return and transition buttons, which share one place: only one is
    /// visible at a time. Quest scenes without a return location get the transition button; other
    /// scenes get a return button bound to that scene.
    /// </summary>
    public void ShowReturnButtonIfNeeded(Screen currentScreen) {
        if(currentScreen as Scene) {
            Scene currentScene = currentScreen as Scene;
            if(currentScene as QuestScene && currentScene.ReturnLocationID == string.Empty) {
                HideReturnButton();
            }
            else {
                ShowReturnButton(currentScene);
            }
        }
        else {
            // A non-scene screen on top gets a return button that pops the screen stack.
            if(!m_returnButton.visible) {
                m_transitionButton.Hide();
                m_returnButton.ShowAndFadeIn();
            }
            else {
                m_returnButton.ignoreMouse = false;
            }

            // The handler is replaced, not added to, so one click runs one action. Clicks are
            // blocked until 0.2 s after the pop, when the button is re-evaluated for the new top
            // screen.
            m_returnButton.onMouseClick = delegate(MouseResponder a) {
                if(InventoryPanel.instance != null && InventoryPanel.instance.DropActiveTool(true, true))
                    return;

                m_returnButton.ignoreMouse = true;
                App.screenStack.Pop();
                AddTimer(0.2f, delegate(Timer t) {
                    instance.ShowReturnButtonIfNeeded(App.screenStack.Top() as Scene);
                });
            };
        }
    }

    /// <summary>
    /// Swaps back to the transition button and removes the return action so a stale handler cannot
    /// fire.
    /// </summary>
    public void HideReturnButton() {
        if(m_returnButton.visible) {
            m_returnButton.Hide();
            m_transitionButton.ShowAndFadeIn();
        }
        m_returnButton.onMouseClick = null;
    }

    /// <summary>
    /// Binds the return button to the given scene. A zoom scene is closed and the button
    /// re-evaluated 0.2 s later; a clock screen loads its return location if it has one and shows
    /// the clock zone again either way; other scenes load their return location.
    /// </summary>
    private void ShowReturnButton(Scene currentScene) {
        if(!m_returnButton.visible) {
            m_transitionButton.Hide();
            m_returnButton.ShowAndFadeIn();
            m_returnButton.Enable();
        }
        else {
            m_returnButton.Enable();
            m_returnButton.ignoreMouse = false;
        }

        m_returnButton.onMouseClick = delegate(MouseResponder a) {
            if(InventoryPanel.instance != null && InventoryPanel.instance.DropActiveTool(true, true))
                return;

            m_returnButton.ignoreMouse = true;
            if(currentScene as ZoomScene) {
                if(currentScene) {
                    (currentScene as ZoomScene).CloseAt();
                    AddTimer(0.2f, delegate (Timer t) {
                        instance.ShowReturnButtonIfNeeded(App.screenStack.Top() as Scene);
                    });
                }
            }
            else {
                if(currentScene as ClockScreen) {
                    if(currentScene.ReturnLocationID != string.Empty) {
                    	App.LoadLevel(currentScene.ReturnLocationID);
                    }
                    else {
                      Debug.Log("no return location id");
                    }
                    instance.ShowClockZone();
                }
                else {
                    App.LoadLevel(currentScene.ReturnLocationID);
                }
            }
        };
    }

    /// <summary>
    /// A zoomed-in scene is first zoomed back to its minimum scale, and the transition starts 0.1 s
    /// after the delay that zoom reports, or after 0.1 s alone when not zoomed.
    /// </summary>
    private void OnTransitionButtonClick(MouseResponder m) {
        if(InventoryPanel.instance != null && InventoryPanel.instance.DropActiveTool(true, true))
            return;

        Screen currentScreen = App.screenStack.Top();
        if(currentScreen != null && currentScreen as Scene) {
            Scene currentScene = currentScreen as Scene;
            float delay = 0.0f;

            ZoomedScreen zoomedScreen = currentScene.GetComponent<ZoomedScreen>();
            if(zoomedScreen != null && (currentScene.scale.x > 1.0f || currentScene.y > 1.0f)) {
                delay = zoomedScreen.ZoomToMinScale(2);
            }

            AddTimer(delay + 0.1f, delegate (Timer t) {
                ActivateTransition(currentScene);
            });

        }
    }

    /// <summary>
    /// Shows navigation cursors on the scene's usable exits and may scroll toward one. The button
    /// is disabled for 2.5 s so repeated clicks cannot stack the cursors.
    /// </summary>
    private void ActivateTransition(Scene currentScene) {
        m_transitionButton.Disable();
        AddTimer(2.5f, delegate(Timer t) {
            m_transitionButton.Enable();
        });

        Vector2? candidate = null;
        List<ActiveZone> candidates = new List<ActiveZone>();

        int navigationCursorsCount = 0;
        // A portal counts when it takes clicks, does not use the zoom cursor, and its key either
        // lacks "zoom" or has the matching _is_fs_zoom flag. Portals whose x lies outside the
        // screen are kept as scroll candidates.
        foreach(KeyValuePair<string, ActiveZone> kvp in currentScene.portals) {
            if(!kvp.Value.ignoreMouse && kvp.Value.cursor != Cursor.Type.Zoom) {
                if(!kvp.Key.Contains("zoom") || GameState.Has(kvp.Key + "_is_fs_zoom")) {
                    TouchScreenHint.ShowNavigationCursor(kvp.Value);
                    navigationCursorsCount++;
                    if(kvp.Value.transform.position.x < 0 || kvp.Value.transform.position.x > App.ScreenWidth) {
                        candidates.Add(kvp.Value);
                    }
                }
            }
        }

        // A scroll target is picked at random only when every shown cursor is off-screen; if any
        // exit is already visible the scene does not move.
        if(candidates.Count != 0 && candidates.Count == navigationCursorsCount)
            candidate = candidates[Randomizer.Int(0, candidates.Count - 1)].transform.position;

        // For a scrolled scene the shift goes to the nearer scroll limit on the target's side.
        // With scrollLeftDistance 300, scrollRightDistance 300 and scene x −100, a target on the
        // left gives a shift of 300 − (−100) = 400 over 400 / 600 ≈ 0.67 s.
        if(candidate != null && currentScene.scrolled) {
            float xShift = 0;
            if(candidate.Value.x < Mathf.Abs(currentScene.x)) {
                xShift = currentScene.scrollLeftDistance - currentScene.x;
            }
            else {
                if(candidate.Value.x > -currentScene.x + App.ScreenWidth) {
                    xShift = -(currentScene.scrollRightDistance + currentScene.x);
                }
            }

            if(xShift != 0) {
                float time = Mathf.Abs(xShift) / (currentScene.scrollLeftDistance + currentScene.scrollRightDistance);
                // scrolled stays false during the move and is set back in the completion callback
                // if the scene still exists.
                currentScene.scrolled = false;

                Actions.Action moveBy = EaseOut.Create(MoveBy.Create(time, new Vector3(xShift, 0)), 2);
                Actions.Action seq = Sequence.Create(moveBy, CallFunc.Create(delegate() {
                    if(currentScene != null) {
                        currentScene.scrolled = true;
                    }
                }));

                currentScene.RunAction(seq);
            }
        }
    }

    /// <summary>
    /// Pulses a game element by scaling it up by 1.2 over 0.3 s and back by the reverse step,
    /// wrapped in Cyclic to repeat.
    /// </summary>
    public static void BacklightObject(GameElement ge) {
        ScaleBy scaleUp = ScaleBy.Create(0.3f, 1.2f);
        SingleAction seq = Sequence.Create(scaleUp, scaleUp.Reverse());
        ge.RunAction(Cyclic.Create(seq as ActionInterval));
    }

    private static void BacklightObjectUntilClick(MouseResponder m) {
        bool cycle = true;
        m.onMouseClick += delegate(MouseResponder a) {
            cycle = false;
        };

        ScaleTo scaleUp = ScaleTo.Create(0.3f, 1.2f);
        ScaleTo scaleDown = ScaleTo.Create(0.3f, 1.0f);

        SingleAction seq = Sequence.Create(scaleUp, scaleDown, CallFunc.Create(delegate() {
            if(cycle && !m.ignoreMouse) {
                BacklightObjectUntilClick(m);
            }
        }));

        m.RunAction(seq);
    }
}
