/*
 * Drives the tree level around Tim and the dog. The Tim zone plays a cry and key-throw sequence
 * and reveals the ground zoom. After the sleeping sausage is applied in that zoom, a dog cutscene
 * moves Tim to the ground and opens a dialogue zone that chains two movies. Progress lives in
 * GameState flags, several set by the zoom scenes. ValidateLayers turns those flags into the
 * visible state and runs at the end of Start, after each zoom closes, and after the disappear
 * movie. Clicks on Tim's cry zone and the dog are plain mouse handlers, separate from the task
 * system.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Scene_32_childhood_tree : QuestScene
{
  private const string MOVIE_CUTSCENE_DOG = "32_cutscene_dog";
  private const string MOVIE_DIALOG_TIM = "32_dialog_tim";
  private const string MOVIE_TIM_DISAPPER = "32_tim_disappear";
  [SerializeField]
  protected ActiveZone m_portal_29ChildhoodHome;
  [SerializeField]
  protected ActiveZone m_zoneZoomMailbox;
  [SerializeField]
  protected ActiveZone m_zoneZoomGround;
  [SerializeField]
  protected ActiveZone m_zoneTim;
  [SerializeField]
  protected ActiveZone m_zoneDog;
  [SerializeField]
  protected ActiveZone m_zoneTimDialogue;
  [SerializeField]
  protected ActiveZone m_zoneTimCry;
  [SerializeField]
  protected ActiveZone m_zoneFindLadder;
  [SerializeField]
  protected CompositionSequence m_animDogAction;
  [SerializeField]
  protected CompositionSequence m_animDogIdle;
  [SerializeField]
  protected CompositionSequence m_animTimOnTreeIdle;
  [SerializeField]
  protected CompositionSequence m_animTimOnGroundIdle;
  [SerializeField]
  protected CompositionSequence m_animTimThrowKey;
  [SerializeField]
  protected CompositionSequence m_animTimCryForHelp;
  [SerializeField]
  protected CompositionSequence[] m_animRandom;
  [SerializeField]
  protected CompositionElement m_layerMailboxOpened;
  [SerializeField]
  protected CompositionElement m_layerKey;
  [SerializeField]
  protected Sprite m_layerLadder;
  [SerializeField]
  protected CompositionSequence m_beholder1hide;
  [SerializeField]
  protected CompositionSequence m_beholder1come;
  [SerializeField]
  protected CompositionSequence m_beholder1idle;
  [SerializeField]
  protected CompositionElement m_beholder2hide;
  [SerializeField]
  protected CompositionElement m_beholder2come;
  [SerializeField]
  protected CompositionElement m_beholder2idle;
  [SerializeField]
  protected CompositionSequence m_beholder3hide;
  [SerializeField]
  protected CompositionSequence m_beholder3come;
  [SerializeField]
  protected CompositionSequence m_beholder3idle;
  [SerializeField]
  protected ActiveZone m_zoneBeholder1hide;
  [SerializeField]
  protected ActiveZone m_zoneBeholder1idle;
  [SerializeField]
  protected ActiveZone m_zoneBeholder2hide;
  [SerializeField]
  protected ActiveZone m_zoneBeholder2idle;
  [SerializeField]
  protected ActiveZone m_zoneBeholder3hide;
  [SerializeField]
  protected ActiveZone m_zoneBeholder3idle;

  public override void Awake()
  {
    base.Awake();
    this.CreateLevelLink(this.m_portal_29ChildhoodHome, "29_childhood_home", Cursor.Type.MoveUp);
    this.CreateZoomLink(this.m_zoneZoomMailbox, "32_zoom_mailbox");
    this.CreateZoomLink(this.m_zoneZoomGround, "32_zoom_ground");
  }

  public override void Start()
  {
    base.Start();
    this.PlaySound(this.m_sounds["internoise"], true);
    // The ground zoom zone stays hidden until the key-throw step reveals it.
    this.m_zoneZoomGround.Hide();
    this.m_zoneTimCry.Hide();
    this.m_zoneTimDialogue.Hide();
    this.m_animDogAction.StopAndHide();
    this.m_animTimOnGroundIdle.StopAndHide();
    this.m_animTimCryForHelp.StopAndHide();
    this.m_animTimThrowKey.StopAndHide();
    this.m_layerMailboxOpened.Hide();
    this.ShowTipOnClick(this.m_zoneDog, "32_click_dog", "32_click_dog_1", "32_click_dog_2");
    // The cry and dog zones are not tasks, so their cursors are set directly here.
    this.m_zoneTimCry.cursor = Cursor.Type.Zoom;
    this.m_zoneDog.cursor = Cursor.Type.HandAnimated;
    // Three eyes are registered here under this scene's name with ids 95 to 97. The mailbox zoom
    // registers one more, id 98, under "32_childhood_tree", and the count passed below is 4.
    Beholder.AddBeholderEye(this.name, 95, this.m_zoneBeholder1hide, this.m_beholder1hide, this.m_beholder1come, this.m_zoneBeholder1idle, this.m_beholder1idle);
    // The second eye is built from CompositionElement fields cast to Sprite, unlike the
    // sequence-based first and third eyes.
    Beholder.AddBeholderEye(this.name, 96, this.m_zoneBeholder2hide, (Sprite) this.m_beholder2hide, (Sprite) this.m_beholder2come, this.m_zoneBeholder2idle, (Sprite) this.m_beholder2idle);
    Beholder.AddBeholderEye(this.name, 97, this.m_zoneBeholder3hide, this.m_beholder3hide, this.m_beholder3come, this.m_zoneBeholder3idle, this.m_beholder3idle);
    Beholder.SetLevelBeholdersCount(this.name, 4);
    this.PlayRandomAnimation(10f, 15f, this.m_animRandom);
    this.m_zoneTimCry.onMouseClick += this.OnTimClick;
    this.m_zoneDog.onMouseClick += this.OnDogClick;
    this.AddFindToolTask("32_ladder", this.m_layerLadder.gameObject, this.m_zoneFindLadder, task => {});
    this.AddTriggerTask(this.m_zoneTim, task =>
    {
      this.m_zoneTim.Hide();
      // When the task is already complete, the key-throw animation is rewound instead of played
      // and the key layer is shown directly.
      if (task.complete)
      {
        this.m_zoneZoomGround.Show();
        this.m_zoneTimCry.Show();
        this.m_animTimThrowKey.Rewind(true);
        this.m_layerKey.Show();
      }
      else
      {
        // This movie carries the 32_tim_throw_key subtitles. Its sprite is made fully transparent,
        // so the scene's own animations stay in view beneath it.
        Movie movie = this.PlayMovie("02_lora_dialogue", 3f, "32_tim_throw_key.srt");
        movie.gameObject.GetComponent<Sprite>().opacity = 0.0f;
        // Only StandaloneMovie and StandaloneWebMMovie get a skip handler. It jumps to the same
        // end state as the animation chain below and also stops the cry animation, which may still
        // be running. The skip button ignores parent opacity, so it is not made invisible along
        // with the movie.
        if ((movie as StandaloneMovie) != null)
        {
          (movie as StandaloneMovie).skipButton.ignoreParentOpacity = true;
          (movie as StandaloneMovie).skipButton.onMouseClick += a =>
          {
            this.m_zoneZoomGround.Show();
            this.m_zoneTimCry.Show();
            this.m_animTimThrowKey.Rewind(true);
            this.m_animTimCryForHelp.StopAndHide();
            this.m_layerKey.Show();
            this.m_animTimOnTreeIdle.ShowAndPlay();
          };
        }
        else if ((movie as StandaloneWebMMovie) != null)
        {
          (movie as StandaloneWebMMovie).skipButton.ignoreParentOpacity = true;
          (movie as StandaloneWebMMovie).skipButton.onMouseClick += a =>
          {
            this.m_zoneZoomGround.Show();
            this.m_zoneTimCry.Show();
            this.m_animTimThrowKey.Rewind(true);
            this.m_animTimCryForHelp.StopAndHide();
            this.m_layerKey.Show();
            this.m_animTimOnTreeIdle.ShowAndPlay();
          };
        }
        // The tree idle is stopped for the cry and throw, and it restarts when the throw ends or
        // the movie is skipped.
        this.m_animTimOnTreeIdle.StopAndHide();
        // onFinish is assigned with =, which replaces any handler already on the returned object.
        // The throw animation starts only after the cry ends.
        this.PlayAnimWithSound(this.m_animTimCryForHelp, this.m_sounds["tim_cry_1"]).onFinish = a =>
        {
          this.m_animTimCryForHelp.Hide();
          this.PlayAnimWithSound(this.m_animTimThrowKey, this.m_sounds["throw_key"]).onFinish += b =>
          {
            this.m_zoneZoomGround.Show();
            this.m_zoneTimCry.Show();
            this.m_animTimThrowKey.Hide();
            this.m_layerKey.Show();
            this.m_animTimOnTreeIdle.ShowAndPlay();
          };
        };
      }
    }, Cursor.Type.Zoom);
    this.AddTriggerTask(this.m_zoneTimDialogue, task =>
    {
      this.m_zoneTimDialogue.Hide();
      // The flag is set before the early return, so ValidateLayers treats the dialogue as played
      // on both paths.
      GameState.Set("32_dialog_movie_played");
      if (task.complete)
        return;
      Movie movie = this.PlayMovie("32_dialog_tim", 7.5f, "32_dialog_tim.srt", () => this.PlayVoice(this.m_sounds["tim_dialog"]));
      // Handlers run in the order they are added, so the voice stops first and then the
      // disappear movie starts.
      movie.onFinish += () => this.StopVoice(this.m_sounds["tim_dialog"]);
      movie.onFinish += () =>
      {
        // The disappear movie starts only after the dialog movie ends. Its callback plays the
        // tim_disapper sound, which the onFinish below stops.
        Movie movie2 = this.PlayMovie("32_tim_disappear", 4f, () => this.PlaySound(this.m_sounds["tim_disapper"]));
        movie2.onFinish += () =>
        {
          IngamePanel.m_inventoryWasVisible = true;
          this.StopSound(this.m_sounds["tim_disapper"]);
          this.m_animTimOnGroundIdle.StopAndHide();
          // By now 32_dialog_movie_played is set, so ValidateLayers ends with the ground zoom zone
          // shown and the dialogue zone hidden.
          this.ValidateLayers();
        };
      };
    }, Cursor.Type.Zoom);
    // Running ValidateLayers last lets the saved flags override the defaults set above.
    this.ValidateLayers();
  }

  protected override void OnFirstVisit()
  {
    base.OnFirstVisit();
    this.ShowTip("32_first_visit");
  }

  public override void OnZoomClose(ZoomScene zoom)
  {
    base.OnZoomClose(zoom);
    // Zooms set flags such as 32_zoom_ground_sausage_applied, so the scene is re-checked each time
    // one closes.
    this.ValidateLayers();
  }

  /// <summary>
  /// Applies each flag in a fixed order, and later blocks can undo earlier ones. For example, the
  /// dialogue zone shown by the dog block is hidden again at the end once the dialog movie has
  /// played.
  /// </summary>
  private void ValidateLayers()
  {
    if (GameState.Has("32_zoom_ground_key_found"))
      this.m_layerKey.Hide();
    if (GameState.Has("32_zoom_mailbox_opened"))
      this.m_layerMailboxOpened.Show();
    // On the call that starts the dog cutscene, this block is skipped, because the flag is checked
    // here before SetIfNot below sets it. The movie's onFinish then applies the same six steps. On
    // later calls this block applies them directly, with no movie.
    if (GameState.Has("32_dog_disappeared"))
    {
      this.m_zoneDog.Hide();
      this.m_zoneTimCry.Hide();
      this.m_animTimOnTreeIdle.Hide();
      this.m_animDogIdle.Hide();
      this.m_animTimOnGroundIdle.ShowAndPlay();
      this.m_zoneTimDialogue.Show();
    }
    // The cutscene starts only when SetIfNot returns true for 32_dog_disappeared.
    if (GameState.Has("32_zoom_ground_sausage_applied") && GameState.SetIfNot("32_dog_disappeared"))
    {
      Movie movie = this.PlayMovie("32_cutscene_dog", 15f, () => this.PlaySound(this.m_sounds["dog_movie"]));
      movie.onFinish += () =>
      {
        this.StopSound(this.m_sounds["dog_movie"]);
        this.m_zoneDog.Hide();
        this.m_zoneTimCry.Hide();
        this.m_animTimOnTreeIdle.Hide();
        this.m_animDogIdle.Hide();
        this.m_animTimOnGroundIdle.ShowAndPlay();
        this.m_zoneTimDialogue.Show();
      };
    }
    // Between applying the sausage and playing the dialogue, the ground zoom stays unreachable.
    if (GameState.Has("32_zoom_ground_sausage_applied") && !GameState.Has("32_dialog_movie_played"))
      this.m_zoneZoomGround.Hide();
    // Everything below applies only after the dialogue movie has played. The ground zoom reopens,
    // and Tim's ground idle and the dialogue zone are removed.
    if (!GameState.Has("32_dialog_movie_played"))
      return;
    this.m_zoneZoomGround.Show();
    this.m_zoneTimDialogue.Hide();
    this.m_animTimOnGroundIdle.StopAndHide();
  }

  /// <summary>
  /// Replays Tim's cry for help with the tim_cry sound and 32_tim_after_key subtitles, using a
  /// transparent movie as in the key-throw step. Either the animation's end or a skip restores the
  /// tree idle and the cry zone.
  /// </summary>
  private void OnTimClick(MouseResponder mr)
  {
    this.m_zoneTimCry.Hide();
    this.m_animTimOnTreeIdle.StopAndHide();
    Movie movie = this.PlayMovie("02_lora_dialogue", 2f, "32_tim_after_key.srt");
    movie.gameObject.GetComponent<Sprite>().opacity = 0.0f;
    if ((movie as StandaloneMovie) != null)
    {
      (movie as StandaloneMovie).skipButton.ignoreParentOpacity = true;
      (movie as StandaloneMovie).skipButton.onMouseClick += a =>
      {
        this.m_animTimCryForHelp.StopAndHide();
        this.m_animTimOnTreeIdle.ShowAndPlay();
        this.m_zoneTimCry.Show();
      };
    }
    else if ((movie as StandaloneWebMMovie) != null)
    {
      (movie as StandaloneWebMMovie).skipButton.ignoreParentOpacity = true;
      (movie as StandaloneWebMMovie).skipButton.onMouseClick += a =>
      {
        this.m_animTimCryForHelp.StopAndHide();
        this.m_animTimOnTreeIdle.ShowAndPlay();
        this.m_zoneTimCry.Show();
      };
    }
    this.PlayAnimWithSound(this.m_animTimCryForHelp, this.m_sounds["tim_cry"]).onFinish = a =>
    {
      this.m_animTimCryForHelp.StopAndHide();
      this.m_animTimOnTreeIdle.ShowAndPlay();
      this.m_zoneTimCry.Show();
    };
  }

  /// <summary>
  /// Hides the dog zone and shows one of two tips when the active tool is 31_sleeping_sausage. It
  /// then plays m_animDogAction three times: with barking, then silently, then silently again after
  /// a 0.25 s timer. After that it restores the idle and the zone.
  /// </summary>
  private void OnDogClick(MouseResponder mr)
  {
    this.m_zoneDog.Hide();
    this.m_animDogIdle.StopAndHide();
    // The null check comes first, so the tool's name is read only when a tool is selected.
    if (GenericPanel<InventoryPanel>.instance.activeTool != null && GenericPanel<InventoryPanel>.instance.activeTool.name == "31_sleeping_sausage")
    {
      List<string> stringList = new List<string>();
      stringList.Add("32_click_dog_with_sausage");
      stringList.Add("32_click_dog_with_sausage_1");
      this.ShowTip(stringList[Randomizer.Int(0, 1)]);
    }
    this.PlayAnimWithSound(this.m_animDogAction, this.m_sounds["dog_barking"]).onFinish = a =>
    {
      this.m_animDogAction.StopAndHide();
      // Each onFinish is assigned with =, so every play replaces the handler left by the previous
      // play of the same sequence.
      this.PlayAnimWithSound(this.m_animDogAction, this.m_sounds["no_sound"]).onFinish = c => this.AddTimer(0.25f, timer => this.PlayAnimWithSound(this.m_animDogAction, this.m_sounds["no_sound"]).onFinish = b =>
      {
        this.m_animDogAction.StopAndHide();
        this.m_animDogIdle.ShowAndPlay();
        this.m_zoneDog.Show();
      });
    };
  }
}
