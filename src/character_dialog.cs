using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A container that holds a dialog frame's textual data and options such as sounds, etc.
/// </summary>
public class DialogFrame
{/// <summary>
 /// Initializes a new instance of the <see cref="DialogFrame"/> class.
 /// </summary>
 public DialogFrame(GameElement bg, string t)
    {
        background = bg;
        tag = t;
    }

    /// <summary>
    /// The characteristic background of the current dialog frame.
    /// </summary>
    public GameElement background;

    /// <summary>
    /// The characteristic voice of the current dialog frame.
    /// </summary>
    public AudioItem voice;

    /// <summary>
    /// The text displayed on the exact dialog frame.
    /// </summary>
    public string tag = string.Empty;

    /// <summary>
    /// The frame display time. If it's less than zero, the frame is displayed until a skip action.
    /// </summary>
    public float displayTime = -1.0f;
}

/// <summary>
/// Displays character dialogs frame by frame.
/// </summary>
public class CharacterDialog : MonoBehaviourEx
{
    #region Data member.
    #region Data that's set up during the CharacterDialog creation.
    #region Abstract data useful to all dialogs.
    /// <summary>
    /// The sprite of the frame that is common for all dialogs.
    /// </summary>
    private Sprite m_frameSprite;

    /// <summary>
    /// The textual string that is displayed on the frame.
    /// </summary>
    private TextMesh m_dialogText;

    /// <summary>
    /// The string that advises a player to click in order to proceed to the next frame or to skip.
    /// </summary>
    private TextMesh m_dialogClickText;

    /// <summary>
    /// Component-texture that serves as a button to skip the current dialog.
    /// </summary>
    private TextButton m_skipButton;

    /// <summary>
    /// A texture that forms the dialog's frame.
    /// </summary>
    private static Texture s_dialogFrameTexture = null;

    /// <summary>
    /// The texture of the Skip button.
    /// </summary>
    private static Texture s_skipButtonTexture;

    /// <summary>
    /// Whether the dialog started a temporary internoise because none was playing in the scene.
    /// </summary>
    private bool m_playTempInternoise = false;
    #endregion
    #region Data specifying the current scene dialogue.
    /// <summary>
    /// The name of the current music playing in the background.
    /// </summary>
    private string m_currentMusicName = string.Empty;

    /// <summary>
    /// The list of frames.
    /// </summary>
    protected List<DialogFrame> m_frames;
    #endregion
    #endregion

    #region Data that manages permanent dialog progress state.
    /// <summary>
    /// The index of the current dialog frame.
    /// </summary>
    protected int m_currentFrame = -1;

    /// <summary>
    /// The frame time displayed on a current frame. If the value becomes less then zero
    /// the dialog skip the current frame and goes to the next one.
    /// </summary>
    protected float m_skipFrameTime = -1.0f;
    #endregion
    #endregion

    public virtual event System.Action onFinish;

    #region Properties and events.
    /// <summary>
    /// Gets the list of frames.
    /// </summary>
    /// <value>The list of frames.</value>
    public List<DialogFrame> frames
    {
        get { return m_frames; }
    }
    #endregion

    #region Methods.
    #region Creation and initialization.
    /// <summary>
    /// Initializes the specified dialogData. Prepare() must be called at first
    /// since the element structure is required in the initialization.
    /// </summary>
    /// <param name="dialogData">Dialog data.</param>
    protected virtual void Init(params object[] dialogData)
    {
        onFinish = null;
        m_frames = new List<DialogFrame>();
        // Dialog data is read in pairs: an element, then its text tag. An odd-length array throws
        // at the last pair; an entry of the wrong type becomes null instead of throwing.
        for (var i = 0; i < dialogData.Length; i += 2)
        {
            var frame = dialogData[i] as GameElement;
            var text = dialogData [i + 1] as string;
            m_frames.Add(new DialogFrame(frame, text));
        }
        // -1 means no frame is shown yet, so the first ShowNextFrame displays frame 0.
        m_currentFrame = -1;
    }
    #endregion

    #region Dialog logic.
    /// <summary>
    /// Shows the next frame if there is one.
    /// </summary>
    /// <returns><c>true</c>, if next frame was shown, <c>false</c> otherwise.</returns>
    protected bool ShowNextFrame()
    {
        // With no frames this returns false and nothing is shown; once the last frame is reached
        // it returns false, and Continue then finishes the dialog.
        if (m_currentFrame < m_frames.Count - 1)
        {
            ShowFrame(m_currentFrame + 1);
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Plays the dialog.
    /// </summary>
    public virtual void Play()
    {
        // Music and panels are paused before the first frame so its voice starts in silence.
        OnDialogStart();
        ShowNextFrame();
    }

    /// <summary>
    /// Actions at the dialog start. Hides the hint and the edit. Plays internoise if necessary.
    /// Removes the music.
    /// </summary>
    protected void OnDialogStart()
    {
        IngamePanel.HideDynamically();
        IngamePanel.HideTip();

        if (IngamePanel.instance != null)
        {
            IngamePanel.instance.HideHint ();
        }

        if (AudioSystem.Instance.currentMusic != null)
        {
            // Only the name is kept; OnDialogFinish restarts this music from the name.
            m_currentMusicName = AudioSystem.Instance.currentMusic.name;
            AudioSystem.StopMusic();
        }

        if (AudioSystem.Instance.currentInternoise == null)
        {
            // The flag records that the dialog owns this internoise, so only this one is stopped
            // at the finish and a scene internoise keeps playing.
            m_playTempInternoise = true;
            AudioSystem.PlayInternoise("common/dialog_internoise");
        }
    }

    /// <summary>
    /// Actions after the dialog stop. Shows the IngamePanel. Reset the background music and internoise if necessary.
    /// </summary>
    protected void OnDialogFinish()
    {
        // Show edit panel.
        IngamePanel.ShowDynamically();

        // Restore music.
        if (m_currentMusicName != string.Empty)
        {
            // The name is not cleared here, so a later dialog on the same object that finds no
            // music playing would still restart this track.
            AudioSystem.PlayMusic(m_currentMusicName);
        }

        // Reset the internoises if they were played in the dialog.
        if (m_playTempInternoise)
        {
            m_playTempInternoise = false;
            AudioSystem.StopInternoise();
        }
    }

    /// <summary>
    /// Shows the frame of the specified number.
    /// </summary>
    /// <param name="frameNum">Frame number.</param>
    protected virtual void ShowFrame(int frameNum)
    {
        var dialog = m_frames [frameNum];
        var background = dialog.background;

        // The first frame fades in the shared frame sprite together with its background; later
        // frames only cross-fade the background when it changes.
        if (frameNum == 0)
        {
            m_frameSprite.Show();
            m_frameSprite.FadeIn();

            // Disable the mouse event checking until the end of the frame.
            m_frameSprite.ignoreMouse = true;

            if (background != null)
            {
                // The background is assumed to be a Sprite; any other GameElement gives null here
                // and PlayVideo throws.
                var sprite = background as Sprite;
                sprite.PlayVideo(false);

                background.Show();
                background.FadeIn();

                // Disable the mouse event checking until the end of the frame.
                background.ignoreMouse = true;
            }
        }
        else
        {
            // This reads the old index before m_currentFrame is updated at the end of the method.
            var previousFrame = m_frames [m_currentFrame];
            var previousBackground = previousFrame.background;

            // Frames sharing one background keep it on screen without another fade.
            if (background != previousBackground)
            {
                if (background != null)
                {
                    var sprite = background as Sprite;
                    sprite.PlayVideo(false);

                    background.Show();
                    // Starting at 0.25 opacity instead of 0 shortens the visible fade-in to the
                    // last three quarters.
                    background.opacity = 0.25f;
                    background.RunAction(Actions.FadeTo.Create(0.15f, 1.0f));

                    // Disable the mouse event checking until the end of the frame.
                    background.ignoreMouse = true;
                }

                if (previousBackground != null)
                {
                    previousBackground.opacity = 1f;

                    // The old background waits 0.1 s and then fades out over 0.15 s, so it still
                    // covers the screen while the new one comes up.
                    previousBackground.RunAction(
                        Actions.Sequence.Create(
                            Actions.Nop.Create(0.1f),
                            Actions.FadeTo.Create(0.15f, 0.0f)
                        )
                    );

                    var previousSprite = previousBackground as Sprite;
                    previousSprite.PlayVideo(false);
                }
            }

            if (previousFrame.voice != null)
            {
                previousFrame.voice.Stop();
            }
        }

        if (dialog.voice != null)
        {
            dialog.voice.Play();
        }

        m_dialogText.text = Localization.GetString(dialog.tag, "dialogs");
        m_dialogText.renderer.enabled = true;
        // Text is wrapped to a width of 910 units to fit inside the frame.
        m_dialogText.AlignWords(910.0f);
        m_dialogText.FadeInOldWay(1.0f, 0.25f);

        m_dialogClickText.renderer.enabled = true;

        // One screen-sized collider catches clicks anywhere; it is created on the first frame and
        // only re-enabled on later frames.
        var activeZone = gameObject.GetComponent<ActiveZone>();

        if (activeZone == null)
        {
            activeZone = gameObject.AddComponent<ActiveZone>();

            var activeCollider = gameObject.AddComponent<BoxCollider>();
            activeCollider.size = new Vector3(App.ScreenWidth, App.ScreenHeight, 0.0f);
        }
        else
        {
            activeZone.ignoreMouse = false;
        }

        // Assigned each time so a click always advances to the next frame.
        activeZone.onMouseClick = Continue;
        m_currentFrame = frameNum;
        // A negative display time disables the timer, so the frame waits for a click.
        m_skipFrameTime = dialog.displayTime;
    }

    /// <summary>
    /// Updates the time life of the frame. If a frame is not displayed anymore, then the next frame
    /// is charged. For frames with display time less then zero, do nothing.
    /// </summary>
    /// <param name="timeDelta">Time since last call.</param>
    protected virtual void UpdateFrameTime(float timeDelta)
    {
        // Only a positive value counts down, and Continue is called once when it crosses zero;
        // since Continue resets the value to -1, it does not fire again.
        if (m_skipFrameTime > 0.0f)
        {
            m_skipFrameTime -= timeDelta;

            if (m_skipFrameTime <= 0.0f)
            {
                Continue();
            }
        }
    }

    /// <summary>
    /// Per-frame update.
    /// </summary>
    /// <param name="timeDelta">Time since last call.</param>
    public override void DoUpdate(float timeDelta)
    {
        base.DoUpdate(timeDelta);
        UpdateFrameTime(timeDelta);
    }

    /// <summary>
    /// Continue the dialog display to the next frame.
    /// </summary>
    protected virtual void Continue(MouseResponder mrsp = null)
    {
        // The timer is stopped first so a click and the timer cannot both advance within the same
        // update.
        m_skipFrameTime = -1.0f;

        if (mrsp != null)
        {
            // The clicked responder is muted until ShowFrame re-enables the active zone.
            mrsp.ignoreMouse = true;
        }
        else
        {
            var activeZone = gameObject.GetComponent<ActiveZone>();

            if (activeZone != null)
            {
                activeZone.ignoreMouse = true;
            }
        }

        // Running past the last frame ends the dialog.
        if (!ShowNextFrame()) {
            Finish();
        }
    }

    /// <summary>
    /// Finish the dialog.
    /// </summary>
    protected virtual void Finish()
    {
        // Stop the dialog.
        m_skipFrameTime = -1.0f;

        // Turn off the parts of the frame: background, text to click for skip, button skip
        m_frameSprite.Hide();
        m_skipButton.Hide();

        m_dialogText.renderer.enabled = false;
        m_dialogClickText.renderer.enabled = false;

        // The current frame is cleaned up only when one was shown. When Finish is called before
        // any frame was shown, for example by the skip button, the index is -1 and this is skipped.
        if (m_currentFrame >= 0 && m_currentFrame < m_frames.Count)
        {
            DialogFrame currentFrame = m_frames[m_currentFrame];
            GameElement currentBackground = currentFrame.background;

            if (currentBackground)
            {
                currentBackground.Hide();
            }

            // Stop voices.
            if (currentFrame.voice != null)
            {
                currentFrame.voice.Stop();
            }
        }

        // The scene's audio and panels are restored before the finish subscribers run.
        OnDialogFinish();

        var activeZone = gameObject.GetComponent<ActiveZone>();

        if (activeZone != null)
        {
            activeZone.ignoreMouse = true;
        }

        // Subscribers are called once per finish. Init clears them, so they have to be attached
        // after Create.
        if (null != onFinish)
        {
            onFinish();
        }
    }
    #endregion

    #region Common stuff.
    /// <summary>
    /// Prepares the indispensable data for the dialog.
    /// </summary>
    private void Prepare()
    {
        #region Frame preparing.
        // Each part is first looked up among the existing children, so calling Prepare again on a
        // reused dialog object does not duplicate the children.
        var textureFrame = transform.FindChild ("frame");
        m_frameSprite = null;

        if (textureFrame == null)
        {
            // The texture is static and loaded once, then shared by every dialog.
            if (null == s_dialogFrameTexture)
            {
                s_dialogFrameTexture = WebPTexturesCache.GetTextureEx("gui/character_dialog/panel");
            }

            m_frameSprite = Sprite.Create("frame", Shader.Find("evnodor/Sprites/Normal"), s_dialogFrameTexture, new Vector2(1028, 216));
            m_frameSprite.transform.parent = transform;
            // The hot spot is half of the 1028x216 size, so the sprite is centered on its
            // position.
            m_frameSprite.hotSpot = new Vector2(514f, 108f);
            m_frameSprite.omitColliderAutoCreation = true;

            m_frameSprite.transform.localPosition = new Vector3(0, -435, -50.0f);
            m_frameSprite.transform.localScale = new Vector3(1.3f, 1.0f, 1.0f);
        }
        else
        {
            m_frameSprite = textureFrame.gameObject.GetComponent<Sprite>();
        }
        #endregion

        #region Text displaying skip method initialization.
        GameObject tcGameObject = null;
        textureFrame = transform.FindChild("click_text");

        if (textureFrame != null)
        {
            tcGameObject = textureFrame.gameObject;
        }

        m_dialogClickText = null;

        if (tcGameObject == null)
        {
            tcGameObject = new GameObject("click_text");
            tcGameObject.transform.parent = transform;
            tcGameObject.transform.localPosition = new Vector3(470, -350, -51.0f);

            m_dialogClickText = tcGameObject.AddComponent<TextMesh>();
            m_dialogClickText.font = Resources.Load("gui/font/nrkis") as Font;
            m_dialogClickText.anchor = TextAnchor.MiddleCenter;
            m_dialogClickText.alignment = TextAlignment.Center;
            m_dialogClickText.characterSize = 4.5f;
            m_dialogClickText.lineSpacing = 0.8f;
            m_dialogClickText.text = Localization.GetString("character_dialog_click_phrase");

            MeshRenderer tMeshRenderer = tcGameObject.GetComponent<MeshRenderer>();
            tMeshRenderer.castShadows = false;
            tMeshRenderer.receiveShadows = false;
            tMeshRenderer.material = m_dialogClickText.font.material;
            tMeshRenderer.material.color = new Color(241.0f / 255.0f, 238.0f / 255.0f, 195.0f / 255.0f, 1.0f);
            // The hint text wraps at a width of 250 units.
            m_dialogClickText.AlignWords(250.0f, 40.0f);
        }
        else
        {
            m_dialogClickText = tcGameObject.GetComponent<TextMesh>();
        }
        #endregion

        #region Text dialog preparing.
        GameObject dtGameObject = null;
        textureFrame = transform.FindChild("text");

        if (textureFrame != null)
        {
            dtGameObject = textureFrame.gameObject;
        }

        m_dialogText = null;

        if (dtGameObject == null)
        {
            dtGameObject = new GameObject ("text");
            dtGameObject.transform.parent = transform;
            dtGameObject.transform.localPosition = new Vector3 (-455, -400, -55.0f);

            m_dialogText = dtGameObject.AddComponent<TextMesh> ();
            m_dialogText.font = Resources.Load ("gui/font/nrkis") as Font;
            m_dialogText.anchor = TextAnchor.UpperLeft;
            m_dialogText.characterSize = 17.0f;
            m_dialogText.fontSize = 20;
            m_dialogText.lineSpacing = 1.0f;

            MeshRenderer dMeshRenderer = dtGameObject.GetComponent<MeshRenderer>();
            dMeshRenderer.castShadows = false;
            dMeshRenderer.receiveShadows = false;
            dMeshRenderer.material = m_dialogText.font.material;
            dMeshRenderer.material.color = new Color(241.0f / 255.0f, 238.0f / 255.0f, 195.0f / 255.0f, 1.0f);
        }
        else
        {
            m_dialogText = dtGameObject.GetComponent<TextMesh>();
        }
        #endregion

        #region Dialog skip button preparing.
        GameObject btSkipDialog = null;
        textureFrame = transform.FindChild("button_skip_dialog");

        if (textureFrame != null)
        {
            btSkipDialog = textureFrame.gameObject;
        }

        m_skipButton = null;

        if (btSkipDialog == null)
        {
            if (null == s_skipButtonTexture)
            {
                s_skipButtonTexture = WebPTexturesCache.GetTextureEx("gui/character_dialog/button_skip_dialog");
            }

            m_skipButton = TextButton.Create("button_skip_dialog",
                Shader.Find("evnodor/Sprites/Normal"),
                s_skipButtonTexture,
                new Vector2(212, 57.5f)
                );

            m_skipButton.transform.parent = transform;
            m_skipButton.transform.localPosition = new Vector3(850.0f, 507.0f, -50.0f);

            m_skipButton.MouseEnterSound = "common/button_enter";
            m_skipButton.MouseClickSound = "common/button_click";

            m_skipButton.m_text.characterSize = 13.0f;
            m_skipButton.m_text.font = Resources.Load("gui/font/psicopatologia") as Font;
            m_skipButton.m_text.text = Localization.GetString("character_dialog_skip_button");
            m_skipButton.m_defaultColor = new Color(192.0f / 255.0f, 195.0f / 255.0f, 157.0f / 255.0f, 1.0f);
            m_skipButton.m_overColor = new Color (227.0f / 255.0f, 229.0f / 255.0f, 202.0f / 255.0f, 1.0f);
            m_skipButton.m_pressedColor = new Color(115.0f / 255.0f, 117.0f / 255.0f, 95.0f / 255.0f, 1.0f);
            m_skipButton.m_disableColor = new Color(115.0f / 255.0f, 117.0f / 255.0f, 95.0f / 255.0f, 1.0f);
            m_skipButton.m_text.renderer.sharedMaterial.color = m_skipButton.m_defaultColor;

            // The label is aligned within the button's height and its width minus 10.
            m_skipButton.alignHeight = m_skipButton.height;
            m_skipButton.alignWidth = m_skipButton.width - 10;
            m_skipButton.Autoalign ();
        }
        else
        {
            m_skipButton = btSkipDialog.GetComponent<TextButton>();
            // A reused button can be hidden by an earlier Finish, so it is shown again here.
            m_skipButton.Show ();
        }

        // Skipping goes straight to Finish without advancing through the remaining frames.
        m_skipButton.onMouseClick = (MouseResponder a) =>
        {
            Finish();
        };
        #endregion
    }

    #region Available CharacterDialog's types.
    public CharacterDialog() {
    }
    #endregion
    
    #region Static methods for the CharacterDialog's creation.
    /// <summary>
    /// Creates the CharacterDialog for the following data format: gameElement1, string1, gameElement2, string2, etc.
    /// </summary>
    /// <returns>The character dialog.</returns>
    public static CharacterDialog Create(Component parent, params object[] data)
    {
        // The dialog lives on a "dialogs" child centered on the screen; it is created once and
        // then reused.
        var dialogsPlace = parent.GetChild("dialogs", false);

        if (dialogsPlace == null)
        {
            dialogsPlace = new GameObject();
            dialogsPlace.name = "dialogs";
            dialogsPlace.transform.parent = parent.transform;
            dialogsPlace.transform.localPosition = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, -700);
        }

        var dialog = dialogsPlace.GetComponent<CharacterDialog>();

        if (dialog == null)
        {
            dialog = dialogsPlace.AddComponent<CharacterDialog>();
        }

        // Prepare has to run before Init, since the frames rely on the prepared children.
        dialog.Prepare();
        dialog.Init(data);
        return dialog;
    }
    #endregion
    #endregion
    #endregion
}
