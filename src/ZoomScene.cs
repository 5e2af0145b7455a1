/*
 * Zoom scenes render their own content through a private camera into a render texture and show it
 * as a framed window over the screen beneath. A dimmed full-screen zone and a close button both
 * close the window. Awake runs the Screen setup, builds the close zone, and then calls OnAwake,
 * which builds the camera, texture, display sprite, close button and border and shifts the scene
 * by offset. The Tall and Wide subclasses set offset and the static border assets before that
 * call, and place the close button after it. Closing is gated by fading, closing and disabling
 * flags and ends by popping the scene from its stack.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Mission;

public class ZoomScene : Scene
{
    public Action<ZoomScene> onClose;

    /// <summary>
    /// OnAwake and OnDrawGizmos overwrite this from zoomSize, so the initial value matters only
    /// before they run.
    /// </summary>
    protected Point m_zoomSize = new Point(640, 480);
    protected bool m_stayFadedOut = false;
    protected virtual Point zoomSize { get { return new Point(640, 480); } }

    /// <summary>
    /// Shifts the zoom window away from the screen centre. Subclasses set it before base Awake,
    /// because OnAwake, isPointInside and the gizmos read it.
    /// </summary>
    protected Vector2 offset { get; set; }
    protected Sprite m_border = null;
    protected ColorPlane m_closeZone;
    protected Button m_closeButton;
    /// <summary>
    /// Shared static border assets. Each subclass Awake overwrites them just before its border is
    /// created, so whichever subclass woke last decides the values held afterwards.
    /// </summary>
    protected static Texture s_borderTexture = null;
    protected static Vector2 s_borderSize = Vector2.zero;
    /// <summary>
    /// Loaded on the first OnAwake that finds it null, then shared by every zoom scene.
    /// </summary>
    protected static Texture s_closeButtonTexture = null;
    private static Vector2 s_closeButtonSize = Vector2.zero;

    private RenderTexture m_renderTexture = null;
    private bool m_isMinigameZoom = false;
    /// <summary>
    /// Cleared by Disable, which stops FadeBackFromNowhere from fading the scene back in.
    /// </summary>
    private bool m_enabled = true;

    /// <summary>
    /// Needs m_inputBlocker (from Screen.Awake) and m_closeZone (from Awake) to exist already,
    /// because it shifts both by offset.
    /// </summary>
    private void OnAwake()
    {
        m_zoomSize = zoomSize;
        // move sprites to zoom layer
        Sprite[] sprites = GetComponentsInChildren<Sprite>();
        foreach (Sprite sprite in sprites)
        {
            sprite.gameObject.layer = 20; // zoom layer
        }

        // move TextMeshes to zoom layer
        TextMesh[] textMeshes = GetComponentsInChildren<TextMesh>();
        foreach (TextMesh textMesh in textMeshes)
        {
            textMesh.gameObject.layer = 20; // zoom layer
        }

        // creating 'mini' camera for zoom area
        GameObject container = new GameObject("zoom_cam");
        container.transform.parent = transform;
        
        Camera renderCamera = container.AddComponent<Camera>();

        renderCamera.orthographic = true;
        // Half the zoom height, so the camera sees exactly zoomSize units vertically; an 800-high
        // zoom gives 400. With the texture's aspect ratio, the width matches as well.
        renderCamera.orthographicSize = m_zoomSize.y / 2;
        renderCamera.transform.position = new Vector3(App.ScreenWidth / 2 + offset.x, App.ScreenHeight / 2, -999);
        renderCamera.far = 11000;
        renderCamera.clearFlags = CameraClearFlags.SolidColor;
        renderCamera.cullingMask = 1048576; // only zoom layer, not background/default or others
        renderCamera.depth = -10; // less than default camera and camera GUI
		
        // The render target is exactly zoomSize, one texel per zoom pixel, with a 24-bit depth
        // buffer.
        m_renderTexture = new RenderTexture(m_zoomSize.x, m_zoomSize.y, 24);
        renderCamera.targetTexture = m_renderTexture;
		container.AddComponent<AlphaFill>();

        // creating copy of root screen object and show it on prepared texture
        container = new GameObject("root_sprite");
        container.transform.parent = transform;
        container.transform.localPosition = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, -900);
        m_rootSprite = container.AddComponent<Sprite>();
        // The hot spot at the texture centre centres the sprite on the screen centre.
        m_rootSprite.hotSpot = new Vector2(m_zoomSize.x / 2, m_zoomSize.y / 2);
        m_rootSprite.omitColliderAutoCreation = true;
        m_rootSprite.width = (int)m_zoomSize.x;
        m_rootSprite.height = (int)m_zoomSize.y;
        m_rootSprite.Init(Shader.Find("evnodor/Sprites/Normal"), m_renderTexture);
        // On Direct3D devices the texture is shifted by half a texel; an 800x600 zoom gives an
        // offset of (0.000625, 0.000833).
        if (SystemInfo.graphicsDeviceVersion.ToLower().StartsWith("direct"))
        {
            m_rootSprite.material.SetTextureOffset("_MainTex", new Vector2(0.5f/m_zoomSize.x, 0.5f/m_zoomSize.y));
        }

        // maximize update view area of the camera
        renderCamera.rect = new Rect(0, 0, 1, 1);

        // The whole scene moves by offset. The fade, input blocker and close zone move back by the
        // same amount so they keep covering the full screen.
        x += offset.x;
        y += offset.y;
        m_fade.x -= offset.x;
        m_fade.y -= offset.y;
        m_inputBlocker.x -= offset.x;
        m_inputBlocker.y -= offset.y;
        m_closeZone.x -= offset.x;
        m_closeZone.y -= offset.y;

        if (s_closeButtonTexture == null)
        {
            string closeButtonTexturePath = App.isPhone ? "gui/zoom/button_close_ios" : "gui/zoom/button_close";
            s_closeButtonTexture = WebPTexturesCache.GetTextureEx(closeButtonTexturePath);
            s_closeButtonSize = App.isPhone ? new Vector2(86, 86) : new Vector2(54, 54);
        }

        m_closeButton = Button.Create("close_button", null, s_closeButtonTexture, s_closeButtonSize);
        m_closeButton.transform.parent = transform;
        m_closeButton.MouseEnterSound = "common/button_enter";
        m_closeButton.MouseClickSound = "common/button_click";
        // Button clicks go through Close and pass the same guards as the close zone.
        m_closeButton.onMouseClick = Close;

        m_border = Sprite.Create("zoom_border", null, s_borderTexture, s_borderSize);
        m_border.transform.parent = transform;
        // The border sits 13 units off centre in y and at z -990, nearer the camera than the
        // displayed texture at -900.
        m_border.transform.localPosition = new Vector3(App.ScreenWidth / 2,
                                                       App.ScreenHeight / 2 + 13,
                                                       -990);
        m_border.ignoreMouse = true;
        m_border.hotSpot = new Vector2(s_borderSize.x / 2.0f, s_borderSize.y/ 2.0f);
        m_border.Resize();

        PlaySound("common/zoom_open", false);
		
		// Set at the end of Awake, before Start runs UpdateMusicAtmosplere. With ContinueInZoom
		// the music condition is false, so whatever music is playing under the zoom keeps going,
		// regardless of the serialized setting.
		m_musicAtmosphere = MusicAtmosphere.ContinueInZoom;
    }

    /// <summary>
    /// A ref-parameter wrapper over isPointInside, used by Close.
    /// </summary>
    private void IsPointInside(Vector2 point, ref bool res)
    {
        res = isPointInside(point);
    }

    /// <summary>
    /// The comparisons are strict, so the window edges count as outside. For a 1024-wide screen, an
    /// 800-wide zoom and offset 0, x has to lie strictly between 112 and 912.
    /// </summary>
    private bool isPointInside(Vector2 point)
    {
        return point.x < (App.ScreenWidth + m_zoomSize.x) / 2 + offset.x && point.x > (App.ScreenWidth - m_zoomSize.x) / 2 + offset.x &&
               point.y < (App.ScreenHeight + m_zoomSize.y) / 2 + offset.y && point.y > (App.ScreenHeight - m_zoomSize.y) / 2 + offset.y;
    }

    /// <summary>
    /// Zooms fade in over 0.25 s and stay marked as fading for the same time, so Close ignores
    /// clicks until the fade ends.
    /// </summary>
    public override void FadeIn(float to)
    {
        base.FadeIn(to, .25f);
        m_fading = true;
        Invoke("DropFadingFlag", .25f);
        
    }

    /// <summary>
    /// Fade-out gets the same 0.25 s duration and the same fading guard as FadeIn.
    /// </summary>
    public override void FadeOut()
    {
        base.FadeOut(.25f);
        m_fading = true;
        Invoke("DropFadingFlag", .25f);
    }

    private void DropFadingFlag()
    {
        m_fading = false;
    }

    public override void CorrectSparkle(Sparkle sp)
    {
        base.CorrectSparkle(sp);
        sp.gameObject.layer = 20; // zoom layer
    }

    /// <summary>
    /// Fades out when another screen covers this one. OnBecameTop fades it back unless a postcard
    /// asked it to stay faded.
    /// </summary>
    public override void OnResignTop()
    {
        FadeOut();
        base.OnResignTop();
    }

    public override void OnBecameTop()
    {
        if (!m_stayFadedOut)
        {
            FadeIn();
        }
        base.OnBecameTop();
    }

    private void OpenInventory()
    {
    }

    /// <summary>
    /// The scene fades out and stays out while the postcard shows. The fade plane moves to z -995,
    /// in front of the border at -990 and the close button at -992. FadeBackFromNowhere is appended
    /// after any callback the caller passed, so the caller's callback runs first.
    /// </summary>
    protected override void ShowPostCard(GameElement postcard, Action onFinish)
    {
        FadeOutAndStayThere();
        m_fade.z = -995;
        if (onFinish != null)
        {
            onFinish += FadeBackFromNowhere;
        }
        else
        {
            onFinish = FadeBackFromNowhere;
        }
        base.ShowPostCard(postcard, onFinish);
    }

    private void FadeOutAndStayThere()
    {
        FadeOut();
        m_stayFadedOut = true;
    }

    private void FadeBackFromNowhere()
    {
        // The fade plane returns to -700 even for a disabled zoom; only the fade-in is skipped.
        m_fade.z = -700;
        if (!m_enabled)
        {
            return;
        }
        m_stayFadedOut = false;
        FadeIn();
    }

    /// <summary>
    /// Only a change of value does anything. True swaps the inventory panel for the minigame panel
    /// and starts its skip cooldown, false swaps them back, and isNeededVisit follows the value.
    /// </summary>
    protected bool isMinigameZoom
    {
        get { return m_isMinigameZoom; }
        set
        {
            if (m_isMinigameZoom != value)
            {
                m_isMinigameZoom = value;
                if (m_isMinigameZoom)
                {
                    GenericPanel<InventoryPanel>.Hide();
                    GenericPanel<MinigamePanel>.Show();
                    // not let to use skip button during 60 secs
                    MinigamePanel.skipCooldown = 60.0f;
                }
                else
                {
                    GenericPanel<MinigamePanel>.Hide();
                    GenericPanel<InventoryPanel>.Show();
                }

                isNeededVisit = value;
            }
        }
    }

    /// <summary>
    /// Puts the inventory panel back when a minigame zoom is left while still flagged.
    /// </summary>
    public override void OnLeave()
    {
        if (isMinigameZoom)
        {
            GenericPanel<MinigamePanel>.Hide();
            GenericPanel<InventoryPanel>.Show();
        }

        base.OnLeave();
    }

	void OnDrawGizmos()
    {
        // Recomputed here because editor gizmos can draw before Awake has run. The four lines
        // outline the zoom window, including its offset.
        m_zoomSize = zoomSize;
        Gizmos.color = Color.magenta;
        
        Gizmos.DrawLine(new Vector3((App.ScreenWidth - m_zoomSize.x) / 2 + offset.x, (App.ScreenHeight - m_zoomSize.y) / 2 + offset.y),
                        new Vector3((App.ScreenWidth + m_zoomSize.x) / 2 + offset.x, (App.ScreenHeight - m_zoomSize.y) / 2 + offset.y));
        Gizmos.DrawLine(new Vector3((App.ScreenWidth + m_zoomSize.x) / 2 + offset.x, (App.ScreenHeight - m_zoomSize.y) / 2 + offset.y),
                        new Vector3((App.ScreenWidth + m_zoomSize.x) / 2 + offset.x, (App.ScreenHeight + m_zoomSize.y) / 2 + offset.y));
        Gizmos.DrawLine(new Vector3((App.ScreenWidth + m_zoomSize.x) / 2 + offset.x, (App.ScreenHeight + m_zoomSize.y) / 2 + offset.y),
                        new Vector3((App.ScreenWidth - m_zoomSize.x) / 2 + offset.x, (App.ScreenHeight + m_zoomSize.y) / 2 + offset.y));
        Gizmos.DrawLine(new Vector3((App.ScreenWidth - m_zoomSize.x) / 2 + offset.x, (App.ScreenHeight + m_zoomSize.y) / 2 + offset.y),
                        new Vector3((App.ScreenWidth - m_zoomSize.x) / 2 + offset.x, (App.ScreenHeight - m_zoomSize.y) / 2 + offset.y));
    }

    public override void Awake()
    {
        base.Awake();

        GameObject go = new GameObject("close_zone");
        go.transform.parent = transform;

        m_closeZone = go.AddComponent<ColorPlane>();
        // At z 1.0 the zone lies behind the zoom content. Each axis takes the larger of the screen
        // and UI view sizes; for example, a 1024x768 screen with a 1136x768 view gives 1136x768.
        m_closeZone.transform.position = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, 1.0f);
        Vector2 size = new Vector2( Mathf.Max(App.ScreenWidth, UI.viewSize.x), Mathf.Max(App.ScreenHeight, UI.viewSize.y));
        m_closeZone.hotSpot = size / 2;
        m_closeZone.Init(size);
        m_closeZone.transform.parent = transform;
        m_closeZone.renderer.sharedMaterial.color = Color.black;
        m_closeZone.opacity = 0.5f;
        // A click anywhere on it goes to Close, which ignores clicks that fall inside the zoom
        // window.
        m_closeZone.onMouseClick = Close;

        // Must come after the close zone exists, because OnAwake repositions it.
        OnAwake();
    }


    public override void Start()
    {
        base.Start();
    }

    public bool enabled
    {
        get { return m_enabled; }
    }

    /// <summary>
    /// Does nothing while closing is disabled, already under way, or a fade is running.
    /// </summary>
    public void Close(MouseResponder closeZone)
    {
        if (m_disabling || m_closing || m_fading)
        {
            return;
        }

        // Only clicks from the close zone are tested against the window, since the zone spans the
        // whole screen beneath the content. The close button closes from any position.
        if (m_closeZone == closeZone)
        {
            bool res = false;
            Vector2 touch = App.mousePosition;
            IsPointInside(touch, ref res);
            if (res)
                return;
        }

        DoClose();
        Scene.m_dontDropTool = true;
    }

    public void Close(GameEvent gameEvent)
    {
        Close((MouseResponder)gameEvent.author);
        // processed is true if closing has started, now or earlier, so a click rejected by a guard
        // leaves the event unprocessed.
        gameEvent.processed = m_closing;
    }

    /// <summary>
    /// Schedules DoClose after the given number of seconds.
    /// </summary>
    public void CloseAt(float time = 0)
    {
        Invoke("DoClose", time);
    }

    /// <summary>
    /// m_closing makes this run at most once. Mouse input on the zone and button is turned off,
    /// onClose is invoked, and the scene is then popped from its stack if it has one.
    /// </summary>
    private void DoClose()
    {
        if (m_closing)
        {
            return;
        }
        m_closing = true;

        if (m_closeZone != null)
        {
            m_closeZone.ignoreMouse = true;
        }

        if (m_closeButton != null)
        {
            m_closeButton.Disable();
        }

        if (onClose != null)
        {
            onClose(this);
        }

        if (m_screenStack != null)
        {
            m_screenStack.Pop(this);
        }
    }
    /// <summary>
    /// m_disabling blocks user closing, m_fading is set during 0.25 s fades, and m_closing is set
    /// once DoClose starts.
    /// </summary>
    private bool m_disabling;
    private bool m_fading;
    private bool m_closing;
    /// <summary>
    /// Toggles user closing: the close button is enabled or disabled, and the m_disabling guard
    /// that Close checks is cleared or set.
    /// </summary>
    public void SetCanClose(bool val)
    {
        if (val)
        {
            if (m_closeButton != null)
                m_closeButton.Enable();
            m_disabling = false;
        }
        else
        {
            if (m_closeButton != null)
                m_closeButton.Disable();
            m_disabling = true;
        }
    }

    public void Disable()
    {
        m_enabled = false;
        // Records the disable in game state under the object's name plus "_disabled"; for example,
        // "zoom_door" gives "zoom_door_disabled" = 1. DoClose does not check m_disabling, so the
        // close still happens.
        GameState.Set(name + "_disabled", 1.0f);
        DoClose();
    }

    protected const float ZoomDisablingTime = 1.5f;

    public bool isDisabling
    {
		get
		{
			return m_disabling;	
		}
    }

    /// <summary>
    /// User closing is blocked at once, and Disable runs after the given delay.
    /// </summary>
    public void DisableAt(float time)
    {
        if (m_closeButton != null)
            m_closeButton.Disable();

        m_disabling = true;
        Invoke("Disable", time);
    }

    /// <summary>
    /// Returns the first responder whose name matches exactly, searching the given list or, when it
    /// is null, the scene's MouseResponder objects. Returns null when nothing matches.
    /// </summary>
    private MouseResponder GetResponderByName(string name, List<MouseResponder> searchContainer = null)
    {
        List<MouseResponder> _objects;
        if (searchContainer != null)
            _objects = searchContainer;
        else
            _objects = this.GetObjects<MouseResponder>(true);
        
        foreach (MouseResponder _object in _objects)
        {
            if (_object.name == name)
                return _object;
        }

        return null;
    }

    /// <summary>
    /// Two passes over activeTasks, whose keys are used as responder names. Applicable tool tasks
    /// are preferred, then find or trigger tasks. The result is a world position, or null.
    /// </summary>
    public override Vector2? HintCandidate() 
    {
        List<MouseResponder> performingElements = new List<MouseResponder>();
        foreach (KeyValuePair<string, List<Task>> item in activeTasks)
        {
            foreach (Task itemTask in item.Value)
            {
                // A task is skipped if hints ignore it, if it is not an ApplyToolTask, if it is
                // complete, if its trigger ignores the mouse, or if its tool is not among the live
                // tools.
                if (m_hintIgnoredTasks.Contains(itemTask.name) ||
                    !(itemTask is ApplyToolTask) ||
                    itemTask.complete ||
                    (itemTask as ApplyToolTask).trigger.ignoreMouse ||
                    !Tools.GetAllAliveNames().Contains((itemTask as ApplyToolTask).toolName )
                   )
                {
                    continue;
                }
                performingElements.Add(GetResponderByName(item.Key));
                // The break lets each key contribute at most one entry.
                break;
            }
        }

        if (performingElements.Count > 0)
        {
            if (performingElements.Count == 1)
            {
                OpenInventory();
                lastHintedName = performingElements[0].name;
                return performingElements[0].transform.position;
            }
            // With several candidates, the filter rejects the zone hinted last time. With
            // candidates door and chest, and door hinted last, chest is chosen.
            MouseResponder hinter = Randomizer.Select(performingElements, zone => zone.name != lastHintedName);
            OpenInventory();
            lastHintedName = hinter.name;
            return hinter.transform.position;
        }


        // Reached only when no tool task qualified. It collects incomplete find-tool or trigger
        // tasks whose responder exists and accepts mouse input.
        List<MouseResponder> findElements = new List<MouseResponder>();
        foreach (KeyValuePair<string, List<Task>> item in activeTasks)
        {
            foreach (Task itemTask in item.Value)
            {
                if (!m_hintIgnoredTasks.Contains(itemTask.name) &&
                    ((itemTask is FindToolTask || itemTask is TriggerTask) && !itemTask.complete)
                   )
                {
                    MouseResponder _object = GetResponderByName(item.Key);
                    if (_object != null && !_object.ignoreMouse)
                    {
                        findElements.Add(_object);
                        break;
                    }
                }
            }
        }

        if (findElements.Count > 0)
        {
            if (findElements.Count == 1)
            {
                lastHintedName = findElements[0].name;
                return findElements[0].transform.position;
            }

            MouseResponder hinter = Randomizer.Select(findElements, zone => zone.name != lastHintedName);
            lastHintedName = hinter.name;
            return hinter.transform.position;
        }

        // Neither pass found a target.
        return null;
    }
}



public class ZoomSceneTall : ZoomScene
{
    /// <summary>
    /// A 600x800 window shifted 23 units in y.
    /// </summary>
    protected override Point zoomSize { get { return new Point(600, 800); } }
    public override void Awake()
    {
        // These must be set before base.Awake, because OnAwake builds and shifts everything from
        // them.
        offset = new Vector2(0, 23);
		string tall = App.isPhone ? "zoom_border_600�800_ios" : "zoom_border_600x800";
        s_borderTexture = WebPTexturesCache.GetTextureEx("gui/zoom/tall/" + tall);
        s_borderSize = App.isPhone ? new Vector2(698, 846) : new Vector2(692, 846);
        base.Awake();
        // The close button is created in OnAwake, so it can only be placed after base.Awake.
        m_closeButton.transform.localPosition = App.isPhone ? new Vector3(1259.041f, 961f, -992f) :new Vector3(1259.041f, 939f, -992f);
    }
}

public class ZoomSceneWide : ZoomScene
{
    /// <summary>
    /// An 800x600 window with no offset; like the tall variant, it sets the border assets before
    /// base.Awake and places the close button after it.
    /// </summary>
    protected override Point zoomSize { get { return new Point(800, 600); } }
    public override void Awake()
    {
        offset = new Vector2(0, 0);
		string wide = App.isPhone ? "zoom_border_800x600_ios" : "zoom_border_800x600";
        s_borderTexture = WebPTexturesCache.GetTextureEx("gui/zoom/wide/" + wide);
        s_borderSize = App.isPhone ? new Vector2(898, 646) : new Vector2(892, 646);
        base.Awake();
        m_closeButton.transform.localPosition = App.isPhone ? new Vector3(1259.041f, 937.6638f, -992f) : new Vector3(1359, 838, -992f);
    }
}
