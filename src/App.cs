/*
 * Boots the game and drives global input and cursor handling from one MonoBehaviourEx component.
 * Awake picks a screen resolution, hooks the native window plugin, stores the instance and runs
 * InitEx, which reads the language, loads localization, builds the cursor objects, registers tools
 * and their help textures, calls Init and starts the first level. Every frame DoUpdate runs
 * StaticUpdate, which raycasts under the mouse, sends enter, leave, move, click and zoom events to
 * MouseResponder objects, and then places the software cursor. Cursor choice comes from a stack
 * plus an optional override, and level and screen loads pass through GetLevelName to pick a
 * build-specific scene name. Nearly all state lives in static fields shared by these members, so
 * Awake has to run before anything that reads s_instance, the cursor stack or the cursor
 * dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// The class keeps its state in statics and exposes the component only through instance. A second
/// App component would overwrite s_instance and rerun InitEx, which calls _RegisterToolsHelp again,
/// and Dictionary.Add throws on its first repeated tool key.
/// </summary>
public class App : MonoBehaviourEx
{
	/// <summary>
	/// SetFullscreen multiplies both sides of the target resolution by this factor when switching
	/// to windowed mode.
	/// </summary>
	public const float WINDOW_MODE_SCALE = 0.8f;
	private const float c_windowModeFactor = 0.8f;

	#region Config
	/// <summary>
	/// Set false by OnFocusLost and true by OnFocusGain. This makes a focus loss push pause_screen
	/// once, and a focus gain pop the pause screen only after such a loss.
	/// </summary>
	private bool m_haveFocus = true;
	#endregion

	#region Platform interface

	/// <summary>
	/// Signature of the callback the native plugin invokes on a fullscreen toggle. The instance
	/// handed over is fsCBKDel, and because it is a static field the delegate stays reachable for
	/// as long as native code may call it.
	/// </summary>
	public delegate void FullScreenCallback();
	/// <summary>
	/// Callback signature for text messages from the native plugin. logCBKDel routes them to DOLOG.
	/// </summary>
	public delegate void LogCallback(string str);

	/// <summary>
	/// Represents all publishers that company supported the game.
	/// </summary>
	public enum Publisher
	{
		/// <summary>
		/// PUBLISHER starts from Default and GET_REAL_PUBLISHER then overwrites it. Start and
		/// InitEx branch on the resulting member.
		/// </summary>
		Default,
		PELLARA,
		G5,
		SOLVELIX,
		C1,
		CYDERIX,
	}

	/// <summary>
	/// Win32 call that returns a cursor handle for a cursor file, or IntPtr.Zero when loading
	/// fails. PrepareCursors stores the handle in Cursor.systemRepresentation.
	/// </summary>
	[DllImport("user32.dll", CharSet = CharSet.Auto)]
	static extern IntPtr LoadCursorFromFile(string filename);
	
	/// <summary>
	/// Entry points of the native window-events plugin. Each call in Awake, InitEx and OnDestroy is
	/// wrapped in try/catch, so when the plugin cannot be loaded the exception is only logged.
	/// </summary>
	[DllImport("U3DWindowEventsControl")]
	protected static extern void win32_proc_set_fullscreen_callback(FullScreenCallback clbck);

	[DllImport("U3DWindowEventsControl")]
	protected static extern void win32_proc_set_log_callback(LogCallback clbck);
	
	[DllImport("U3DWindowEventsControl")]
	protected static extern bool win32_proc_intercept_init();
	
	[DllImport("U3DWindowEventsControl")]
	protected static extern void win32_proc_intercept_release();

	/// <summary>
	/// Gives the handle of the active top-level window. MinimizeWindow and MaximizeWindow pass it
	/// to ShowWindow.
	/// </summary>
	[DllImport("user32.dll")]
    protected static extern IntPtr GetForegroundWindow();

	[DllImport("USER32.DLL")]
    protected static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

	[DllImport("user32.dll")]
	static extern IntPtr SetCursor(IntPtr cursor);
	
	[DllImport("U3DWindowEventsControl.dll")]
	private static extern void win32_proc_set_cursor(System.IntPtr cursor);
	
	[DllImport("U3DWindowEventsControl.dll")]
	private static extern System.IntPtr win32_proc_get_cursor();
	
	[DllImport("U3DWindowEventsControl.dll")]
	private static extern System.IntPtr win32_proc_get_default_cursor();
	
	[DllImport("user32.dll")]
	private static extern IntPtr GetCursor();

	/// <summary>
	/// Hook that _UpdateMouse consults on a left-button release when the active tool was taken by
	/// click. Returning false skips wrongToolApplying and keeps the tool in hand.
	/// </summary>
	public static Func<MouseResponder, bool> wrongToolApplyingByClick
	{
		get { return s_wrongToolApplyingByClick; }
		set { s_wrongToolApplyingByClick = value; }
	}

	/// <summary>
	/// Hook that _UpdateMouse calls with the responder under the mouse just before it drops the
	/// active tool after a left release.
	/// </summary>
	public static Action<MouseResponder> wrongToolApplying
	{
		get {  return s_wrongToolApplying; }
		set { s_wrongToolApplying = value; }
	}

	/// <summary>
	/// It doesn't work.
	/// </summary>
	public static bool isPhone
	{
		get { return false; }
	}

	/// <summary>
	/// Goes through IsHD with a ref flag. IsHD sets the flag to true, so GetLevelName takes the
	/// "_shd_webp" branch whenever textures are compressed.
	/// </summary>
	public static bool isHD
	{
		get
		{
			bool res = false;
			IsHD(ref res);
			return res;
		}
	}

	private static void IsHD(ref bool result)
	{
		result = true;
	}

	/// <summary>
	/// It doesn't work.
	/// </summary>
	public static bool isWideDevice
	{
		get { return false; }
	}
	
	public static string bundleIdentifier
	{
		get
		{
			if (s_bundleIdentifier != string.Empty)
				return s_bundleIdentifier;
			return s_bundleIdentifier;
		}
	}

	/// <summary>
	/// Gets prefered language based on "app.ini" file.
	/// </summary>
	/// <returns>Language code.</returns>
	public static Localization.Language GetPreferredLanguage()
	{
		// The ini file is read from the folder above Application.dataPath. A missing file, a
		// missing "language" key, or a value that Enum.Parse rejects all yield EN. Enum.Parse here
		// is case-sensitive, and it also accepts a numeric string such as "2", which becomes
		// (Language)2 even when no member has that value.
		string iniPath = Application.dataPath + "/../app.ini";
		if (File.Exists(iniPath))
		{
			StringTable table = new StringTable();
			table.Load(iniPath);
			
			if (table.HasString("language"))
			{
				try
				{
					Towel.LOG.Log(table.GetString("language"));
					return (Localization.Language)(int)
						Enum.Parse(typeof(Localization.Language), table.GetString("language"));
				}
				catch
				{
					return Localization.Language.EN;
				}
			}
		}
		
		return Localization.Language.EN;
	}

	/// <summary>
	/// Forces a full managed collection first, so that dead managed references no longer keep
	/// assets alive, and then asks Unity to unload every asset left unreferenced.
	/// </summary>
	private void GCCollect()
	{
		Debug.Log("Collect call");
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	#endregion

	#region Overridables
	/// <summary>
	/// While a tool is being dragged rather than taken by click, shifts the hit-test point by
	/// InventoryPanel.iconSeek so it lands where the tool icon sits instead of at the cursor tip.
	/// It leaves the position alone when there is no inventory panel or active tool, or when the
	/// candidate is "button_hint". The method only sets corrected to true, so the caller has to
	/// initialise it to false.
	/// </summary>
	static void CorrectMousePosition(MouseResponder activeCandidate, ref Vector3 mousePosition, ref bool corrected)
	{
		if (GenericPanel<InventoryPanel>.instance == null ||
		    GenericPanel<InventoryPanel>.instance.activeTool == null ||
		    GenericPanel<InventoryPanel>.instance.toolTakedByClick ||
		    activeCandidate != null && activeCandidate.name == "button_hint")
		{
			return;
		}

		mousePosition = mousePosition + new Vector3(InventoryPanel.iconSeek.x, InventoryPanel.iconSeek.y, 0);
		corrected = true;
	}

	public static Vector2 ScreenOffset
	{
		get
		{
			// Computed on first read and cached in m_screenOffset. Later changes to UI.viewSize,
			// such as InitEx switching to 1440x1080, don't show up after that first read. Example:
			// logical 1920x1080 with a 1440x1080 view gives (240, 0).
			if (!m_screenOffset.HasValue)
			{
				m_screenOffset = new Vector2(
					(ScreenWidth - UI.viewSize.x) / 2,
					(ScreenHeight - UI.viewSize.y) / 2);
			}
			
			return m_screenOffset.Value;
		}
	}
	
	#region Initialization
	static void OnStart()
	{
	}

	/// <summary>
	/// The order of steps matters. Language is chosen before Localization.Init so the text path
	/// matches it. Cursors exist before _InitCursors pushes the default one. Tools are registered
	/// before Init loads profiles, and the first level loads last.
	/// </summary>
	static void InitEx()
	{
        // With this cleared, Close no longer copies the live fullscreen state into the current
        // profile's options.
        s_enableScreenControlInEngine = false;

		try
		{
			// Starts the plugin's window-message interception. OnDestroy releases it.
			win32_proc_intercept_init();
		}
		catch (Exception ex)
		{
            Debug.Log(ex.ToString());
		}
	if (isPhone) {
                                
		TouchScreenHint.minLowBound = 190;
                                
		}

		Localization.Language language = GetPreferredLanguage();
		Localization.currentLanguage = language;

		bool useXML = true;
		if (useXML)
		{
			// A localization.xml beside the data folder takes precedence. Without it, the resource
			// path "text/" plus the lower-cased language name is used, for example "text/en" for
			// EN. Setting XmlResolver to null keeps the loader from fetching any external
			// resources the document references.
			string xmlPath = Path.Combine(Application.dataPath, @"../localization.xml");
			if (useXML && File.Exists(xmlPath))
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(xmlPath);
				Localization.Init(doc);
			}
			else
			{
				Localization.Init("text/" + Localization.currentLanguage.ToString().ToLower());
			}
		}

		// Must run after Awake has set s_instance, because every cursor object is parented under
		// (instance as App).transform.
		PrepareCursors();

		/////Tools
		_RegisterTools();	
		Init();

		// Ratio between the logical screen (s_screenSize) and the real window pixels, used to
		// scale Input.mousePosition. Example: a 1280x720 window against the 1920x1080 logical size
		// gives (1.5, 1.5, 1).
		s_mouseScale = new Vector3((1f*ScreenWidth)/UnityEngine.Screen.width, (1f*ScreenHeight)/UnityEngine.Screen.height, 1);
		// Resets the cursor stack to a single Default entry, after Init has already done the same.
		_InitCursors();

		// With SkipLevelLoading set, the three gameplay panels are loaded directly and the logo
		// and audio-dialog path below is skipped. The inventory layout depends on widescreen,
		// which Init has already decided.
		if (SkipLevelLoading)
		{
			Application.LoadLevelAdditive(GetLevelName("ingame_panel"));
			Application.LoadLevelAdditive(widescreen ? GetLevelName("inventory_panel") : GetLevelName("inventory_panel_small"));
			Application.LoadLevelAdditive(GetLevelName("hidden_object_panel"));
		}

		UI.wide = widescreen;
		// For narrower aspects the view is pinned to 1440x1080, a 4:3 area at the logical height,
		// and this replaces the width Init derived from the aspect ratio.
		if (!widescreen)
		{
			UI.viewSize = new Point(1440, 1080);
		}

		_RegisterConsoleCommands();

		if (!SkipLevelLoading)
		{
			// Without an audio device, the logo level only loads from the dialog's callback, so
			// the game waits until the message is dismissed.
			if (!AudioSystem.AudioEnabled)
			{
				MessageDialog.DoShow("message_dialog", 
				    Localization.GetString("no_sound_card"),
				    dlg => 
				    {
						// The G5 member opens its own logo level and every other member opens
						// "publisher_logo".
						switch (PUBLISHER)
						{
							case Publisher.G5:
								LoadLevel("evmelin_logo"); break;

							default:
								LoadLevel("publisher_logo"); break;
						}
					},
				    7);
			}
			else
			{
				switch (PUBLISHER)
				{
					case Publisher.G5:
						LoadLevel("evmelin_logo"); break;
					
					default:
						LoadLevel("publisher_logo"); break;
				}
			}
		}
	}

	/// <summary>
	/// Appends a suffix that depends on isHD when is_textures_compressed is set, and returns the
	/// name unchanged otherwise. Example: "ingame_panel" becomes "ingame_panel_shd_webp" when isHD
	/// is true and "ingame_panel_ssd_webp" when it is false.
	/// </summary>
	public static string GetLevelName(string level_name)
	{
		if (isHD)
		{
			if (is_textures_compressed)
				return level_name + "_shd_webp";
		}
		else
		{
			if (is_textures_compressed)
				return level_name + "_ssd_webp";
		}
		return level_name;
	}

	/// <summary>
	/// Returns null for a null texture. Otherwise it builds a hidden GUI-layer child sprite at
	/// local z 1 under the given cursor, skips automatic collider creation and destroys any
	/// MeshCollider, so the sprite never shows up in mouse raycasts.
	/// </summary>
	static Sprite CreateSystemCursor(Cursor parent, Texture texture, Vector2 hotSpot)
	{
		Sprite systemCursor = null;
		if (texture != null)
		{
			systemCursor = Sprite.Create(parent.name + "(system)", null, texture, hotSpot, SYS_TEX_SIZE);
			systemCursor.transform.parent = parent.transform;
			systemCursor.gameObject.layer = LayerMask.NameToLayer("GUI");
			systemCursor.transform.localPosition = new Vector3(0, 0, 1);
			systemCursor.Hide();
			systemCursor.omitColliderAutoCreation = true;
			Destroy(systemCursor.GetComponent<MeshCollider>());
		}

		return systemCursor;
	}

	/// <summary>
	/// The feedback sheet holds 3x3 cells with 9 frames at 18 FPS, so it plays once in 0.5 s at the
	/// mouse position. The sequence waits that same 0.5 s, fades for 0.25 s and then destroys the
	/// sprite. Its z of -3000 puts it nearer the -z ray origin than scene content behind it.
	/// </summary>
	static void DrawCross()
	{
		Sprite cross = Sprite.Create("cross", Shader.Find("vexillum/Sprites/Normal"),
		                          WebPTexturesCache.GetTextureEx("gui/common/wrong_click_anim"), new Vector2(80, 80));

		cross.rowsCount = 3;
		cross.colsCount = 3;
		cross.framesCount = 9;
		cross.FPS = 18;
		cross.transform.position = mousePosition;
		cross.z = -3000;
		cross.autoPlayType = Towel.ChangeType.StartToEnd;

		cross.RunAction(
            Actions.Sequence.Create(
				Actions.Nop.Create(0.5f),
				Actions.FadeOut.Create(0.25f),
				Actions.CallFunc.Create(() => { cross.Destroy(); })));
	}

	/// <summary>
	/// Builds one GameObject per Cursor.Type under the App transform and keeps it hidden until
	/// _SetCursor selects it. The dictionary is created fresh on each call, and Dictionary.Add
	/// throws if a type is added twice within one call. For animated cursors, cols times rows must
	/// cover framesCount. Example: 5x4 gives 20 cells for the 20-frame default arrow, which loops
	/// every 20/24 ≈ 0.83 s.
	/// </summary>
	static void PrepareCursors()
	{
		s_cursors = new Dictionary<Cursor.Type, GameObject>();
		Cursor cursor = null;
		GameObject go = null;
		
		go = new GameObject("GlobalCursorDefault");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(8, 56);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/default"));
		cursor.Hide();
		cursor.colsCount = 5;
		cursor.rowsCount = 4;
		cursor.framesCount = 20;
		cursor.FPS = 24;
		cursor.width = 54;
		cursor.height = 58;
		// Resize is called after the frame layout and width and height have been assigned, so it
		// works from the final values.
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		go.transform.parent = (instance as App).transform;
		// The default arrow gets only a systemCursorPath and no systemRepresentation handle. The
		// Hand cursor is built the same way.
		cursor.systemCursorPath = "/extra_data/system_cursor/default";
		s_cursors.Add(Cursor.Type.Default, go);
		
		go = new GameObject("GlobalCursorZoom");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(29, 53);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/zoom"));
		cursor.Hide();
		cursor.colsCount = 5;
		cursor.rowsCount = 4;
		cursor.framesCount = 20;
		cursor.FPS = 24;
		cursor.width = 70;
		cursor.height = 70;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/zoom.png");
		cursor.systemCursorPath = "/extra_data/system_cursor/zoom";
		s_cursors.Add(Cursor.Type.Zoom, go);
		go.transform.parent = (instance as App).transform;
		
		go = new GameObject("GlobalCursorLeft");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(73, 34);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/left"));
		cursor.Hide();
		cursor.colsCount = 5;
		// Directional cursors use 5x10 or 10x5 sheets, both 50 cells for 50 frames. At 24 FPS one
		// loop takes about 2.08 s.
		cursor.rowsCount = 10;
		cursor.framesCount = 50;
		cursor.FPS = 24;
		cursor.width = 88;
		cursor.height = 48;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/Left.cur");
		cursor.systemCursorPath = "/extra_data/system_cursor/left";
		s_cursors.Add(Cursor.Type.MoveLeft, go);
		
		go = new GameObject("GlobalCursorRight");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(36, 34);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/right"));
		cursor.Hide();
		cursor.colsCount = 5;
		cursor.rowsCount = 10;
		cursor.framesCount = 50;
		cursor.FPS = 24;
		cursor.width = 84;
		cursor.height = 48;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/Right.cur");
		cursor.systemCursorPath = "/extra_data/system_cursor/right";
		s_cursors.Add(Cursor.Type.MoveRight, go);

		go = new GameObject("GlobalCursorUp");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(38, 39);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/up"));
		cursor.Hide();
		cursor.colsCount = 10;
		cursor.rowsCount = 5;
		cursor.framesCount = 50;
		cursor.FPS = 24;
		cursor.width = 50;
		cursor.height = 72;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/Up.cur");
		cursor.systemCursorPath = "/extra_data/system_cursor/up";
		s_cursors.Add(Cursor.Type.MoveUp, go);
		
		go = new GameObject("GlobalCursorDown");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(37, 62);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/down"));
		cursor.Hide();
		cursor.colsCount = 10;
		cursor.rowsCount = 5;
		cursor.framesCount = 50;
		// The down arrow runs at 12 FPS, half the rate of the other directional cursors, so its
		// 50-frame loop lasts about 4.17 s.
		cursor.FPS = 12;
		cursor.width = 50;
		cursor.height = 84;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		// A second Hide call after the animation setup, repeating the one made right after Init.
		cursor.Hide();
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/Down.cur");
		cursor.systemCursorPath = "/extra_data/system_cursor/down";
		s_cursors.Add(Cursor.Type.MoveDown, go);

		go = new GameObject("GlobalCursorLeftUp");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(58, 34);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/left_up"));
		cursor.Hide();
		cursor.colsCount = 5;
		cursor.rowsCount = 10;
		cursor.framesCount = 50;
		cursor.FPS = 24;
		cursor.width = 62;
		cursor.height = 58;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/LeftUp.cur");
		cursor.systemCursorPath = "/extra_data/system_cursor/left_up";
		s_cursors.Add(Cursor.Type.MoveLeftUp, go);

		go = new GameObject("GlobalCursorRightUp");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(36, 35);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/right_up"));
		cursor.Hide();
		cursor.colsCount = 5;
		cursor.rowsCount = 10;
		cursor.framesCount = 50;
		cursor.FPS = 24;
		cursor.width = 58;
		cursor.height = 58;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/RightUp.cur");
		cursor.systemCursorPath = "/extra_data/system_cursor/right_up";
		s_cursors.Add(Cursor.Type.MoveRightUp, go);

		go = new GameObject("GlobalCursorLeftDown");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(56, 41);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/left_down"));
		cursor.Hide();
		cursor.colsCount = 5;
		cursor.rowsCount = 10;
		cursor.framesCount = 50;
		cursor.FPS = 24;
		cursor.width = 70;
		cursor.height = 66;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/LeftDown.cur");
		cursor.systemCursorPath = "/extra_data/system_cursor/left_down";
		s_cursors.Add(Cursor.Type.MoveLeftDown, go);
		
		go = new GameObject("GlobalCursorRightDown");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(35, 41);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/right_down"));
		cursor.Hide();
		cursor.colsCount = 5;
		cursor.rowsCount = 10;
		cursor.framesCount = 50;
		cursor.FPS = 24;
		cursor.width = 70;
		cursor.height = 66;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/RightDown.cur");
		cursor.systemCursorPath = "/extra_data/system_cursor/right_down";
		s_cursors.Add(Cursor.Type.MoveRightDown, go);

		go = new GameObject("GlobalCursorHand");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(20, 51);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/hand"));
		// The plain hand is a single-frame image. It gets no sheet layout, no Resize call and no
		// autoplay, only a width and height.
		cursor.width = 74;
		cursor.height = 81;
		cursor.Hide();
		go.transform.parent = (instance as App).transform;
		cursor.systemCursorPath = "/extra_data/system_cursor/hand";
		s_cursors.Add(Cursor.Type.Hand, go);
		
		go = new GameObject("GlobalCursorHandAnimated");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(20, 51);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/hand_anim"));
		cursor.Hide();
		cursor.colsCount = 6;
		cursor.rowsCount = 4;
		cursor.framesCount = 24;
		cursor.FPS = 24;
		cursor.width = 74;
		cursor.height = 82;
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEndCycled;
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/Hand.cur");
		cursor.systemCursorPath = "/extra_data/system_cursor/hand";
		s_cursors.Add(Cursor.Type.HandAnimated, go);
		
		go = new GameObject("GlobalCursorLink");
		cursor = go.AddComponent<Cursor>();
		cursor.hotSpot = new Vector2(20, 51);
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/link"));
		// Link reuses the hand's hot spot and its Hand.cur system handle, but it sets no
		// systemCursorPath.
		cursor.width = 74;
		cursor.height = 82;
		cursor.Hide();
		go.transform.parent = (instance as App).transform;
		cursor.systemRepresentation = LoadCursorFromFile(Application.dataPath + "/extra_data/system_cursors/Hand.cur");
		s_cursors.Add(Cursor.Type.Link, go);
		
		//punish arrow in
		go = new GameObject("PunishIn");
		// The punish cursors play once (StartToEnd) instead of looping, and they are scaled to
		// 0.51. The 109x334 PunishIn frame therefore covers about 55.6x170.3 units, with the hot
		// spot set in the unscaled frame.
		cursor = go.AddComponent<Cursor>();
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/default_in"));
		cursor.Hide();
		cursor.colsCount = 11;
		cursor.rowsCount = 4;
		cursor.framesCount = 34;
		cursor.FPS = 30;
		cursor.size = new Vector2(109, 334);
		cursor.hotSpot = new Vector2(15, 331);
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEnd;
		cursor.transform.localScale = new Vector2(0.51f, 0.51f);
		go.transform.parent = (instance as App).transform;
		s_cursors.Add(Cursor.Type.PunishIn, go);

		
		//punish cliether out
		go = new GameObject("PunishOut");
		cursor = go.AddComponent<Cursor>();
		cursor.Init(null, WebPTexturesCache.GetTextureEx("gui/cursor/default_out"));
		cursor.Hide();
		cursor.colsCount = 4;
		cursor.rowsCount = 5;
		cursor.framesCount = 17;
		cursor.FPS = 20;
		// PunishOut has 17 frames in 4x5 cells at 20 FPS, which is about 0.85 s, and it uses a
		// fractional hot spot.
		cursor.size = new Vector2(278, 271);
		cursor.hotSpot = new Vector2(94.5f, 182.1f);
		cursor.Resize();
		cursor.autoPlayType = Towel.ChangeType.StartToEnd;
		cursor.transform.localScale = new Vector2(0.51f, 0.51f);
		go.transform.parent = (instance as App).transform;
		s_cursors.Add(Cursor.Type.PunishOut, go);

		// Setting GameObject.layer affects only the root object of each cursor, not any children
		// it has.
		foreach (var cursorGo in s_cursors.Values)
		{
			cursorGo.layer = LayerMask.NameToLayer("GUI");
		}
	}
	#endregion

	/// <summary>
	/// Stops music and ambient noise and loads whichever of the three panels are missing. It then
	/// resumes the profile's lastLevel if one is stored, or else loads defaulLevelName. Example: a
	/// profile with an empty lastLevel starts "00_intro".
	/// </summary>
	public static void StartPlaying(string defaulLevelName = "00_intro")
	{
		AudioSystem.StopMusic();
		AudioSystem.StopInternoise();

		if (IngamePanel.instance == null)
		{
			Application.LoadLevelAdditive(GetLevelName("ingame_panel"));
		}
		else
		{
            // When the in-game panel already exists it is revalidated rather than reloaded.
            // SetIfNot only writes when the key is absent, so a saved hint cooldown survives and
            // gets copied onto the panel.
            IngamePanel.instance.ValidateStartState();
			GameState.SetIfNot("hint_cooldown", 0.0f);
			IngamePanel.instance.hintCooldown = (float)GameState.Get("hint_cooldown");
		}
		// The ! operator uses Unity's object truth test, so a destroyed panel instance counts as
		// missing and gets loaded again.
		if (!GenericPanel<InventoryPanel>.instance)
		{
			if (isPhone)
				Application.LoadLevelAdditive(GetLevelName("inventory_panel_small"));
			else
			{
				Application.LoadLevelAdditive(widescreen ? GetLevelName("inventory_panel") : GetLevelName("inventory_panel_small"));
			}
		}

		if (!GenericPanel<HiddenObjectPanel>.instance)
			Application.LoadLevelAdditive(GetLevelName("hidden_object_panel"));
		if (Profiles.current != null && Profiles.current.lastLevel.Length > 0)
		{
			LoadLevel(Profiles.current.lastLevel);
		}
		else
		{
			LoadLevel(defaulLevelName);
		}
	}
	#endregion
	
	#region Tools manipulation
	/// <summary>
	/// Registers every inventory tool by name, optionally with a piece count, and then the help
	/// textures. _RegisterToolEx takes the folder from the text before the first underscore, so
	/// each name here needs one.
	/// </summary>
	static void _RegisterTools()
	{
        // name | num of pieces
		_RegisterToolEx("01_car_key");
		_RegisterToolEx("01_medical_saw");
		_RegisterToolEx("01_bell");

		_RegisterToolEx("03_valve");

		_RegisterToolEx("02_shovel");
		_RegisterToolEx("02_handle");

		_RegisterToolEx("03_oxygen_pillow");
		_RegisterToolEx("03_wrong_card1");
		_RegisterToolEx("03_wrong_card2");
		_RegisterToolEx("03_wrong_card3");
		_RegisterToolEx("03_wrong_card4");
		_RegisterToolEx("03_scalpel");

		_RegisterToolEx("04_oxygen_caddy");
		_RegisterToolEx("04_doctor_card");
		_RegisterToolEx("04_gun");

		_RegisterToolEx("05_clock_key");

		_RegisterToolEx("06_key");
		_RegisterToolEx("06_locket");
		_RegisterToolEx("06_bell");
		_RegisterToolEx("06_ring");
		// Registered with 7 pieces. GetAllTools and AddToolCommand set piecesFound to this count
		// to complete the tool at once.
		_RegisterToolEx("06_chess", 7);

		_RegisterToolEx("07_insulating_tape");
		_RegisterToolEx("07_panel");
		_RegisterToolEx("07_mask", 5);
		_RegisterToolEx("07_handle");

		_RegisterToolEx("08_scissors");
		_RegisterToolEx("08_boltcutters");
		_RegisterToolEx("08_bucket");
		_RegisterToolEx("08_sphere_1");
		_RegisterToolEx("08_sphere_2");
		_RegisterToolEx("08_sphere_3");
		_RegisterToolEx("08_growth_accelator");
		_RegisterToolEx("08_ring", 2);

		_RegisterToolEx("10_hatch_ring");
		_RegisterToolEx("10_nail", 6);
		_RegisterToolEx("10_plank", 3);

		_RegisterToolEx("11_magnet");
		_RegisterToolEx("11_crowbar");

		_RegisterToolEx("12_scythe");
		_RegisterToolEx("12_screwdriver");
		_RegisterToolEx("12_shovel");
		_RegisterToolEx("12_stairs");
		_RegisterToolEx("12_hammer");

		_RegisterToolEx("14_fire_sign");
		_RegisterToolEx("14_snowflake_sign");
		_RegisterToolEx("14_aqualung");
		_RegisterToolEx("14_ice_axe"); 

		_RegisterToolEx("15_needle");
		_RegisterToolEx("15_thread");
		_RegisterToolEx("15_batteries", 2);
		_RegisterToolEx("15_balloon");
		_RegisterToolEx("15_handle");
		_RegisterToolEx("15_mechanic_mouse");

		_RegisterToolEx("16_empty_ballon");
		_RegisterToolEx("16_car_part");
		_RegisterToolEx("16_box_puzzle_part");
		_RegisterToolEx("16_glove", 2);

		_RegisterToolEx("17_screwdriver");
		_RegisterToolEx("17_valve");
		_RegisterToolEx("17_wrench");
		_RegisterToolEx("17_mouse_key");
		_RegisterToolEx("17_lamps", 3);
		_RegisterToolEx("17_sphere");
		_RegisterToolEx("17_diving_mask");

		_RegisterToolEx("18_towing_cable");
		_RegisterToolEx("18_steel_plate");

		_RegisterToolEx("19_dry_grass");
		_RegisterToolEx("19_shoe");

		_RegisterToolEx("20_oil_can");
		_RegisterToolEx("20_chain_saw");

		_RegisterToolEx("21_rag");

		_RegisterToolEx("22_stones", 2);
		_RegisterToolEx("22_rope");
		_RegisterToolEx("22_bone");

		_RegisterToolEx("23_dagger");

		_RegisterToolEx("24_electrode");
		_RegisterToolEx("24_welding_apparatus");
		_RegisterToolEx("24_balloon");
		_RegisterToolEx("24_ring");
		_RegisterToolEx("24_flashlight");

		_RegisterToolEx("25_buoy_1");
		_RegisterToolEx("25_buoy_2");
		_RegisterToolEx("25_iron_rod");
		_RegisterToolEx("25_rope");
        
		_RegisterToolEx("27_medallion_parts", 2);

		_RegisterToolEx("28_handle");
		_RegisterToolEx("28_flippers");

		_RegisterToolEx("29_hose");
		_RegisterToolEx("29_solid_grease");

		_RegisterToolEx("30_razor");
		_RegisterToolEx("30_grease");
		_RegisterToolEx("30_can");
		_RegisterToolEx("30_flashlight");
		_RegisterToolEx("30_sleeping_pills");

		_RegisterToolEx("31_flashlight_lamp");
		_RegisterToolEx("31_key");
		_RegisterToolEx("31_knife");
		_RegisterToolEx("31_sleeping_sausage");

		_RegisterToolEx("32_garage_key");
		_RegisterToolEx("32_ladder");
		_RegisterToolEx("32_valve");

		_RegisterToolEx("33_pin");
		_RegisterToolEx("33_board");
		_RegisterToolEx("33_glass");
		_RegisterToolEx("33_picture_part", 3);
		_RegisterToolEx("33_slingshot");
		_RegisterToolEx("33_handle");

		_RegisterToolEx("34_vanish");
		_RegisterToolEx("34_safe_part");
		_RegisterToolEx("34_soap_ball");
		_RegisterToolEx("34_steaming_water");
		_RegisterToolEx("34_locket", 2);

		_RegisterToolEx("35_coin");

		_RegisterToolEx("36_clock");

		_RegisterToolEx("102_oarlock");
		_RegisterToolEx("102_sleeping_dart");
		_RegisterToolEx("102_tranquilizer");

		_RegisterToolEx("103_lian");
		_RegisterToolEx("103_mirror_1");
		_RegisterToolEx("103_mirror_2");
		_RegisterToolEx("103_mirror_3");

		_RegisterToolEx("104_jarrycan");
		_RegisterToolEx("104_part_mirror");
		_RegisterToolEx("104_rag");

		_RegisterToolEx("105_burning_torch");
		_RegisterToolEx("105_torch");

		_RegisterToolEx("106_fridge_handle");
		_RegisterToolEx("106_stone");
		_RegisterToolEx("106_hose");

		_RegisterToolEx("108_glass_knife");
        _RegisterToolEx("108_funnel");
		_RegisterToolEx("108_gasoline");
		_RegisterToolEx("108_hook");
		_RegisterToolEx("108_start");
		_RegisterToolEx("108_key");
        _RegisterToolEx("108_Kettle");
        _RegisterToolEx("108_kettle_of_snow");

		_RegisterToolEx("109_stove_handle");         
		_RegisterToolEx("109_sal_ammoniac");

        _RegisterToolEx("110_crowbar");
        _RegisterToolEx("110_boil");

        _RegisterToolEx("110_pliers");

		// Help entries go into m_toolsHelp, which is never cleared. Calling this a second time,
		// for example through the public RegisterTools, throws ArgumentException on the first
		// repeated tool key.
		_RegisterToolsHelp();
	}

    /// <summary>
    /// Maps each tool to an ordered list of (help texture, GameState key) pairs. The single-string
    /// overload stores just one pair with an empty key, so most tools have exactly one texture.
    /// </summary>
    private static void _RegisterToolsHelp()
	{
		_RegisterToolHelp("01_car_key", "01_car_key");
		_RegisterToolHelp("01_medical_saw", "01_medical_saw");
		_RegisterToolHelp("01_bell", "01_bell");
					  
		_RegisterToolHelp("02_shovel", "02_shovel");
		_RegisterToolHelp("02_handle", "02_handle");
					  
					  
		_RegisterToolHelp("03_scalpel", "03_scalpel");
		_RegisterToolHelp("03_oxygen_pillow", "03_oxygen_pillow");
		_RegisterToolHelp("03_valve", "03_valve");
		_RegisterToolHelp("03_wrong_card1", "03_wrong_card_1");
		_RegisterToolHelp("03_wrong_card2", "03_wrong_card_2");
		_RegisterToolHelp("03_wrong_card3", "03_wrong_card_3");
		_RegisterToolHelp("03_wrong_card4", "03_wrong_card_4");
					  
		_RegisterToolHelp("04_doctor_card", "04_doctor_card");
		_RegisterToolHelp("04_gun", "04_gun");
		_RegisterToolHelp("04_oxygen_caddy", "04_oxygen_caddy");
					  
		_RegisterToolHelp("05_clock_key", "05_clock_key");
					  
		_RegisterToolHelp("06_bell", "06_bell");
		_RegisterToolHelp("06_chess", "06_chess");
		_RegisterToolHelp("06_key", "06_key");
		_RegisterToolHelp("06_ring", "06_ring");
		_RegisterToolHelp("06_locket", "06_locket");
					  
		_RegisterToolHelp("07_handle", "07_handle");
		_RegisterToolHelp("07_mask", "07_mask");
		_RegisterToolHelp("07_insulating_tape", "07_insulating_tape");
		_RegisterToolHelp("07_panel", "07_panel");
					  
		_RegisterToolHelp("08_bucket", "08_bucket");
		_RegisterToolHelp("08_boltcutters", "08_boltcutters");
		_RegisterToolHelp("08_growth_accelator", "08_growth_accelator");
		_RegisterToolHelp("08_ring", "08_ring");
		// GetHelpTextureName returns "08_scissors_1" while GameState lacks "07_mask". Once that
		// state exists, it moves on and tests the second pair the same way.
		_RegisterToolHelp("08_scissors", 
			new KeyValuePair<string, string>("08_scissors_1", "07_mask"),
			new KeyValuePair<string, string>("08_scissors_2", string.Empty));
		_RegisterToolHelp("08_sphere_1", "08_sphere_1");
		_RegisterToolHelp("08_sphere_2", "08_sphere_2");
		_RegisterToolHelp("08_sphere_3", "08_sphere_3");
					  
					  
		_RegisterToolHelp("10_hatch_ring", "10_hatch_ring");
		_RegisterToolHelp("10_nail", "10_nail");
		_RegisterToolHelp("10_plank", "10_plank");
					  
		_RegisterToolHelp("11_crowbar", "11_crowbar");
		_RegisterToolHelp("11_magnet", "11_magnet");
					  
		_RegisterToolHelp("12_hammer", "12_hammer");
		_RegisterToolHelp("12_screwdriver", "12_screwdriver");
		_RegisterToolHelp("12_shovel", "12_shovel");
		_RegisterToolHelp("12_stairs", "12_stairs");
		_RegisterToolHelp("12_scythe",
			new KeyValuePair<string, string>("12_scythe_1", "11_zoom_post_rope_cut"),
			new KeyValuePair<string, string>("12_scythe_2", string.Empty));
					  
		_RegisterToolHelp("14_aqualung", "14_aqualung");
		_RegisterToolHelp("14_fire_sign", "14_fire_sign");
		_RegisterToolHelp("14_ice_axe", "14_ice_axe");
		_RegisterToolHelp("14_snowflake_sign", "14_snowflake_sign");
					  
		_RegisterToolHelp("15_batteries", "15_batteries");
		_RegisterToolHelp("15_handle", "15_handle");
		_RegisterToolHelp("15_mechanic_mouse", "15_mechanic_mouse");
		_RegisterToolHelp("15_needle", "15_needle");
		_RegisterToolHelp("15_thread", "15_thread");
		_RegisterToolHelp("15_balloon", "15_balloon");
					  
		_RegisterToolHelp("16_box_puzzle_part", "16_box_puzzle_part");
		_RegisterToolHelp("16_car_part", "16_car_part");
		_RegisterToolHelp("16_empty_ballon", "16_empty_ballon");
		_RegisterToolHelp("16_glove", "16_glove");
					  
		_RegisterToolHelp("17_lamps", "17_lamps");
		_RegisterToolHelp("17_wrench", "17_wrench");
		_RegisterToolHelp("17_diving_mask", "17_diving_mask");
		_RegisterToolHelp("17_mouse_key", "17_mouse_key");
		_RegisterToolHelp("17_screwdriver", "17_screwdriver");
		_RegisterToolHelp("17_sphere", "17_sphere");
		_RegisterToolHelp("17_valve", "17_valve");
					  
		_RegisterToolHelp("18_towing_cable", "18_towing_cable");
		_RegisterToolHelp("18_steel_plate", 
			new KeyValuePair<string, string>("18_steel_plate", "21_zoom_stone_tool_help"),
			new KeyValuePair<string, string>("18_steel_plate_2", string.Empty));
					  
		_RegisterToolHelp("19_dry_grass", "19_dry_grass");
		_RegisterToolHelp("19_shoe", "19_shoe");
					  
		_RegisterToolHelp("20_oil_can", "20_oil_can");
		_RegisterToolHelp("20_chain_saw", "20_chain_saw");
					  
		_RegisterToolHelp("21_rag", "21_rag");
					  
		_RegisterToolHelp("22_bone", "22_bone");
		_RegisterToolHelp("22_rope", "22_rope");
		// The order is reversed here: "22_stones_2" is offered first, while
		// "22_zoom_fireplace_tool_help" is absent, and "22_stones" comes after it.
		_RegisterToolHelp("22_stones", 
			new KeyValuePair<string, string>("22_stones_2", "22_zoom_fireplace_tool_help"),
			new KeyValuePair<string, string>("22_stones", string.Empty));
					  
		_RegisterToolHelp("23_dagger", "23_dagger");
					  
		_RegisterToolHelp("24_ring", "24_ring");
		_RegisterToolHelp("24_balloon", "24_balloon");
		_RegisterToolHelp("24_flashlight", "24_flashlight");
		_RegisterToolHelp("24_welding_apparatus", "24_welding_apparatus");
		_RegisterToolHelp("24_electrode", "24_electrode");
					  
		_RegisterToolHelp("25_buoy_1", "25_buoy_1");
		_RegisterToolHelp("25_buoy_2", "25_buoy_2");
		_RegisterToolHelp("25_iron_rod", "25_iron_rod");
		_RegisterToolHelp("25_rope", "25_rope");
					  
		_RegisterToolHelp("27_medallion_parts", "27_medallion_parts");
					  
		_RegisterToolHelp("28_flippers", "28_flippers");
		_RegisterToolHelp("28_handle", "28_handle");
					  
		_RegisterToolHelp("29_hose", "29_hose");
		_RegisterToolHelp("29_solid_grease", "29_solid_grease");
					  
		_RegisterToolHelp("30_can", "30_can");
		_RegisterToolHelp("30_flashlight", "30_flashlight");
		_RegisterToolHelp("30_grease", "30_grease");
		_RegisterToolHelp("30_razor", 
			new KeyValuePair<string, string>("30_razor_1", "29_zoom_garbage"),
			new KeyValuePair<string, string>("30_razor_2", string.Empty));
		_RegisterToolHelp("30_sleeping_pills", "30_sleeping_pills");
					  
		_RegisterToolHelp("31_flashlight_lamp", "31_flashlight_lamp");
		_RegisterToolHelp("31_knife", "31_knife");
		_RegisterToolHelp("31_sleeping_sausage", "31_sleeping_sausage");
		_RegisterToolHelp("31_key", "31_key");
					  
		_RegisterToolHelp("32_garage_key", "32_garage_key");
		_RegisterToolHelp("32_ladder", "32_ladder");
		_RegisterToolHelp("32_valve", "32_valve");
					  
		_RegisterToolHelp("33_board", "33_board");
		_RegisterToolHelp("33_glass", "33_glass");
		_RegisterToolHelp("33_handle", "33_handle");
		_RegisterToolHelp("33_picture_part", "33_picture_part");
		_RegisterToolHelp("33_pin", "33_pin");
		_RegisterToolHelp("33_slingshot", "33_slingshot");
					  
		_RegisterToolHelp("34_safe_part", "34_safe_part");
		_RegisterToolHelp("34_soap_ball", "34_soap_ball");
		_RegisterToolHelp("34_steaming_water", "34_steaming_water");
		_RegisterToolHelp("34_vanish", "34_vanish");
		_RegisterToolHelp("34_locket", "34_locket");
					  
		_RegisterToolHelp("35_coin", "35_coin");
					  
		_RegisterToolHelp("36_clock", "36_clock");

		_RegisterToolHelp("102_oarlock", "102_oarlock");
		_RegisterToolHelp("102_sleeping_dart", "102_sleeping_dart");
		_RegisterToolHelp("102_tranquilizer", "102_tranquilizer");

		_RegisterToolHelp("103_lian", "103_lian");
		_RegisterToolHelp("103_mirror_1", "103_mirror_1");
		_RegisterToolHelp("103_mirror_2", "103_mirror_2");
		_RegisterToolHelp("103_mirror_3", "103_mirror_3");

		_RegisterToolHelp("104_jarrycan", "104_jarrycan");
		_RegisterToolHelp("104_part_mirror", "104_part_mirror");
		_RegisterToolHelp("104_rag", "104_rag");

		_RegisterToolHelp("105_burning_torch", "105_burning_torch");
		_RegisterToolHelp("105_torch", "105_torch");

		_RegisterToolHelp("106_fridge_handle", "106_fridge_handle");
		_RegisterToolHelp("106_hose", "106_hose");
		_RegisterToolHelp("106_stone", "106_stone");

        _RegisterToolHelp("108_funnel", "108_funnel");
		_RegisterToolHelp("108_gasoline", "108_gasoline");
		_RegisterToolHelp("108_glass_knife", "108_glass_knife");
		_RegisterToolHelp("108_hook", "108_hook");
        _RegisterToolHelp("108_Kettle", "108_Kettle");
        _RegisterToolHelp("108_kettle_of_snow", "108_kettle_of_snow");
        _RegisterToolHelp("108_key", "108_key");
		_RegisterToolHelp("108_start", "108_start");

		_RegisterToolHelp("109_sal_ammoniac", "109_sal_ammoniac");
        _RegisterToolHelp("109_stove_handle", "109_stove_handle");

		_RegisterToolHelp("110_boil", "110_boil");
        _RegisterToolHelp("110_crowbar", "110_crowbar");
        _RegisterToolHelp("110_pliers", "110_pliers");
	}

    /// <summary>
    /// Walks the pairs in registration order and returns the first texture name whose GameState key
    /// is absent. An unregistered tool, or one whose keys are all present, gives string.Empty.
    /// Example: 12_scythe yields "12_scythe_1" until "11_zoom_post_rope_cut" is set.
    /// </summary>
    public static string GetHelpTextureName(string toolName)
    {
		KeyValuePair<string, string>[] helpInfo;
		if (m_toolsHelp.TryGetValue(toolName, out helpInfo))
		{
			foreach (KeyValuePair<string, string> info in helpInfo)
			{
				if (!GameState.Has(info.Value))
				{
					return info.Key;
				}
			}
		}

		return string.Empty;
    }

    /// <summary>
    /// An empty help name becomes null instead of a texture lookup. Any other name loads from
    /// "tools_help/texture/&lt;name&gt;".
    /// </summary>
    public static Texture GetHelpTexture(string toolName)
    {
		string helpFileName = GetHelpTextureName(toolName);
		if (helpFileName == string.Empty)
		{
			return null;
		}

		return WebPTexturesCache.GetTextureEx(@"tools_help/texture/" + helpFileName);
	}
	
	static Tool _RegisterToolEx(string toolName, int pieces)
	{
		// Takes the folder from the text before the first underscore. Example: "10_nail" gives
		// scene "tools/10/10_nail" and icon "tools/10/10_nail_icon". A name without an underscore
		// makes IndexOf return -1, and Substring(0, -1) then throws ArgumentOutOfRangeException.
		string sceneName = "tools/" + toolName.Substring(0, toolName.IndexOf('_')) + "/" + toolName;

		Tool tool = new Tool(toolName, sceneName + "_icon", sceneName);

		// The display name is looked up in the "tools" localization table. Localization.Init has
		// already run in InitEx before this.
		tool.localizedName = Localization.GetString(toolName, "tools");
		tool.pieces = pieces;
		Tools.RegisterTool(tool);

		return tool;
	}
	
	static Tool _RegisterToolEx(string toolName)
    {
		return _RegisterToolEx(toolName, 1);
    }
	
	/// <summary>
	/// Overload resolution picks this form for exactly one pair and wraps it in a one-element
	/// array. Two or more pairs go to the params overload.
	/// </summary>
	static void _RegisterToolHelp(string toolName, KeyValuePair<string, string> textureCondition)
	{
		m_toolsHelp.Add(toolName, new KeyValuePair<string, string>[]{textureCondition});
	}
	
	static void _RegisterToolHelp(string toolName, params KeyValuePair<string, string>[] textureConditions)
	{
		m_toolsHelp.Add(toolName, textureConditions);
	}
	
	static void _RegisterToolHelp(string toolName, string textureName)
	{
		_RegisterToolHelp(toolName, new KeyValuePair<string, string>(textureName, string.Empty));
	}

	/// <summary>
	/// Each handler receives the whole split command line with the command name at index 0, which
	/// is why the arguments start at index 1, and it returns a status text.
	/// </summary>
	static void _RegisterConsoleCommands()
	{
		Console.RegisterCommand("loadlevel", LoadLevelCommand);
        Console.RegisterCommand("addtool", AddToolCommand);
		Console.RegisterCommand("resetstates", ResetGameStatesCommand);
		Console.RegisterCommand("setstate", SetGameState);
        Console.RegisterCommand("loggamestates", LogGameStates);
        Console.RegisterCommand("win", WinLevelCommand);
        Console.RegisterCommand("openinventory", OpenInventoryCommand);
		Console.RegisterCommand("gettools", GetTools);
        Console.RegisterCommand("reloadscene", ReloadScene);
		Console.RegisterCommand("texturesmemoryusage", TexturesMemoryUsage);
        Console.RegisterCommand("unloadunusedmemory", UnloadUnusedMemory);
        Console.RegisterCommand("dumprootobjects", DumpRootObjects);
        Console.RegisterCommand("resetsystemstates", ResetSystemStates);
        Console.RegisterCommand("setsystemstate", SetSystemState);
        Console.RegisterCommand("takeachievements", TakeAchievements);
        Console.RegisterCommand("sethdstate", SetHDState);
        Console.RegisterCommand("getalltools", GetAllTools);
        Console.RegisterCommand("activatepanel", ActivatePanel);
        Console.RegisterCommand("addtime", AddTime);
        Console.RegisterCommand("decreasetime", DecreaseTime);	
        Console.RegisterCommand("settutorialstep", SetTutorialStep);	
	}
	#endregion

	#region Other functions

	/// <summary>
	/// If "timer_activated" is already in GameState, the first argument is parsed as seconds and
	/// added to the timer. Otherwise the timer is activated and any argument is ignored, which is
	/// why the length check only applies in the active case. Example: "addtime 30" adds 30 s to a
	/// running timer.
	/// </summary>
	static string AddTime(string[] commandInput)
	{
		if (commandInput.Length < 2 && GameState.Has("timer_activated"))
		{
			return "not enough arguments";
		}
		if (GameState.Has("timer_activated"))
		{
			GenericPanel<TimerScale>.instance.AddTime(float.Parse(commandInput[1]));
			return "added " + float.Parse(commandInput[1]) + " seconds to the timer";
		}
		else
		{
			GenericPanel<TimerScale>.instance.Activate();
			return "timer activated";
		}
	}

	/// <summary>
	/// Needs a seconds argument and only acts when "timer_activated" is present in GameState.
	/// float.Parse reads the number using the current culture.
	/// </summary>
	static string DecreaseTime(string[] commandInput)
	{
		if (commandInput.Length < 2)
        {
            return "not enough arguments";
        }
        if (GameState.Has("timer_activated"))
        {
            GenericPanel<TimerScale>.instance.DecreaseTime(float.Parse(commandInput[1]));
            return "time decreased on "  + float.Parse(commandInput[1]) + " seconds";
        }
        return "timer is not activated";
	}

	static string ShowFps(string[] commandInput)
	{
        return "fps:" + (1.0f / Time.smoothDeltaTime);
	}

    static string ActivatePanel(string[] commandInput)
    {
        IngamePanel.instance.ActivateDiary();
        IngamePanel.instance.ActivateClock();
        return "diary and clock were activated";
    }

    /// <summary>
    /// GameState.Reset wipes all progress, not just the scene's. The level then reloads using the
    /// name of the screen currently on top of the stack.
    /// </summary>
    static string ReloadScene(string[] commandInput)
    {
        GameState.Reset();
        LoadLevel(screenStack.Top().name);
        return string.Empty;
    }

	/// <summary>
	/// bool.Parse accepts "true" or "false" in any letter case, and anything else gives the parse
	/// error reply. The flag is stored in AppState under "HD_TEXTURE_STATE_IS_".
	/// </summary>
	static string SetHDState(string[] commandInput)
	{
        if (commandInput.Length < 2)
        {
            return "not enough arguments";
        }

        bool hdState = false;
        try
        {
            hdState = bool.Parse(commandInput[1]);
        }
        catch (Exception)
        {
            return "parse argument error";
        }

        AppState.Set("HD_TEXTURE_STATE_IS_", hdState);
        return "hd textures is " + (hdState ? "enabled" : "disabled");
	}

    static string ResetSystemStates(string[] commandInput)
    {
        AppState.Reset();
        return "resetting system states";
    }

    static string TakeAchievements(string[] commandInput)
    {
        // Sets the eleven flags find_achievements_part_0 through find_achievements_part_10.
        for (int i = 0; i < 11; i++)
        {
            GameState.Set("find_achievements_part_" + i, true);
        }

        return "all achievements enabled";
    }

    static string GetAllTools(string[] commandInput)
    {
        // Adds every registered tool through Tools.Add and marks all its pieces found. A null
        // result is skipped, and the inventory is reloaded once after the loop.
        foreach (var tool in Tools.Registered())
        {
            Tool toolRef = Tools.Add(tool.Key);
            if (toolRef != null)
                toolRef.piecesFound = toolRef.pieces;
        }
        InventoryPanel.Reload(true);
        return "all tools added";
    }
	
	static string MemoryUsage(string[] commandInput)
	{
		return (MemoryDiagnostic.GetUsedMemory()/1024d) + " mb";
	}

	/// <summary>
	/// FindObjectsOfType returns only active objects, so the reply lists active root GameObjects,
	/// one name per line.
	/// </summary>
	static string DumpRootObjects(string[] commandInput)
	{
		string result = string.Empty;
		
		var objects = GameObject.FindObjectsOfType(typeof(GameObject));
		
		for (int i = 0; i < objects.Length; i++)
		{
			GameObject obj = objects[i] as GameObject;
			if (obj.transform.parent == null)
			{
				result += obj.name + "\n";
			}
		}
		
		return result;
	}
	
	static string UnloadUnusedMemory(string[] commandInput)
	{
		Resources.UnloadUnusedAssets();
		return string.Empty;
	}
	
	static string TexturesMemoryUsage(string[] commandInput)
	{
		return "textures usage: " + MemoryDiagnostic.GetTexturesMemoryUsage() + "??";
	}

    /// <summary>
    /// Collects the tool names of every ApplyToolTask in the top screen's active tasks and forwards
    /// them to AddToolCommand. The "addtool " element fills the command-name slot that
    /// AddToolCommand skips, so Count &gt; 1 means at least one tool was found. A name that appears
    /// in several tasks is simply handled once per appearance.
    /// </summary>
    static string GetTools(string[] commandInput)
    {
        List<string> toolsForAdditing = new List<string>();

        Scene activeScene = screenStack.Top().GetComponent<Scene>();

        if (activeScene != null)
        {
            toolsForAdditing.Add("addtool ");
            foreach (var task in activeScene.activeTasks)
            {
                foreach (Task listedTask in task.Value)
                {
                    ApplyToolTask applyToolTask = listedTask as ApplyToolTask;
                    if (applyToolTask != null)
                    {
                        toolsForAdditing.Add(applyToolTask.toolName);
                    }
                }
            }

            if (toolsForAdditing.Count > 1)
            {
                return AddToolCommand(toolsForAdditing.ToArray());
            }
        }
        return "no active tools";
    }
    
	static string ResetGameStatesCommand(string[] commandInput)
    {
        GameState.Reset();
        return "resetting game states";
    }
    
	/// <summary>
	/// Tries the value as a bool, then as a float, then stores it as a string, and the first parse
	/// that succeeds decides the type. Example: "setstate door_open true" stores a bool. "setstate
	/// count 1" stores the float 1, because bool.Parse rejects "1". "setstate label abc" stores a
	/// string.
	/// </summary>
	static string SetGameState(string[] commandInput)
    {
		if (commandInput.Length < 3)
		{
			return "not enough arguments";
		}
		
		string key = commandInput[1];
		try
		{
			bool boolArg = bool.Parse(commandInput[2]);
			GameState.Set(key, boolArg);
			
			return "setting state " + key + " to " + boolArg + " as bool";
		}
		catch (Exception) 
		{
		}
        try
        {
            float floatArg = float.Parse(commandInput[2]);
            GameState.Set(key, floatArg);

            return "setting state " + key + " to " + floatArg + " as float";
        }
        catch (Exception)
        {
        }
		
		GameState.Set(key, commandInput[2]);
		return "setting state " + key + " to " + commandInput[2] + " as string";
	}

    /// <summary>
    /// Follows the same bool, then float, then string order as SetGameState, but writes to AppState
    /// instead of GameState.
    /// </summary>
    static string SetSystemState(string[] commandInput)
    {
        if (commandInput.Length < 3)
        {
            return "not enough arguments";
        }

        string key = commandInput[1];
        try
        {
            bool boolArg = bool.Parse(commandInput[2]);
            AppState.Set(key, boolArg);

            return "setting system state " + key + " to " + boolArg + " as bool";
        }
        catch (Exception) 
        {
        }
        try
        {
            float floatArg = float.Parse(commandInput[2]);
            AppState.Set(key, floatArg);

            return "setting system state " + key + " to " + floatArg + " as float";
        }
        catch (Exception)
        {
        }
        AppState.Set(key, commandInput[2]);
        return "setting system state " + key + " to " + commandInput[2] + " as string";
    }

    static string LogGameStates(string[] commandInput)
    {
        foreach (var state in GameState.GetAll())
        {
            Console.LOG(state.Key + " is " + state.Value);
        }

        return string.Empty;
    }

    /// <summary>
    /// For each name from index 1 on: a tool already in the inventory has its pieces filled. A
    /// registered tool not yet owned is added and filled. Unknown names are only logged. The
    /// inventory reloads after each successful name.
    /// </summary>
    static string AddToolCommand(string[] commandInput)
    {
        if (commandInput.Length < 2)
        {
            return "not enough arguments";
        }

        for (int i = 1; i < commandInput.Length; i++)
        {
            string toolName = commandInput[i];
            Tool tool = Tools.Get(toolName);
            if (tool != null)
            {
                tool.piecesFound = tool.pieces;
                Console.LOG("tool " + toolName + " already found");
                InventoryPanel.Reload(true);
            }
            else if (Tools.Registered().ContainsKey(toolName))
            {
                tool = Tools.Add(toolName);
                tool.piecesFound = tool.pieces;
                InventoryPanel.Reload(true);
                Console.LOG("adding " + toolName + " to inventory");
            }
            else
            {
                Console.LOG("tool " + toolName + " does not exist");
            }
        }

        return string.Empty;
    }
    
	/// <summary>
	/// Syntax: loadlevel &lt;number&gt; [type] [zoom index]. Level keys must start with an integer
	/// prefix before the first underscore. Example: "loadlevel 12 zoom 2" counts the keys of level
	/// 12 containing "_zoom" in enumeration order and loads the second one. "loadlevel 12" loads
	/// the first key with prefix 12.
	/// </summary>
	static string LoadLevelCommand(string[] commandInput)
    {
        if (commandInput.Length < 2)
        {
            return "not enough arguments";
        }
		int levelIndex = 1;
		try
		{
			levelIndex = int.Parse(commandInput[1]);
		}
		catch (FormatException)
		{
			return "first argument should be integer";
		}

        // Zero passes this check, so "loadlevel 0" can still reach a "00_" level.
        if (levelIndex < 0)
        {
            return "level num should be positive.";
        }

        int subLevelIndex = 0;
        int process = 0;
        foreach (var level in Levels.List().Keys)
        {
            int levelId = int.Parse(level.Substring(0, level.IndexOf('_')));
            if (levelId == levelIndex)
            {
                if (commandInput.Length > 2)
                {
                    string levelType = commandInput[2].ToLower();
                    if (level.Contains("_" + levelType))
                    {
                        if (levelType == "zoom")
                        {
                            // process counts only the zoom keys of the requested level, so the
                            // index is 1-based. Without an index argument the first zoom key found
                            // is loaded.
                            process++;
                            if (commandInput.Length > 3)
                            {
                                try
                                {
                                    subLevelIndex = int.Parse(commandInput[3]);
                                }
                                catch (FormatException)
                                {
                                    return "sub level index should be integer";
                                }
                                if (process != subLevelIndex)
                                {
                                    continue;
                                }
                            }
                        }

                        if (levelType == "ho")
                        {
                            // "ho" must be the last three characters of the key. A key where "_ho"
                            // appears elsewhere, which Contains also accepts, is skipped.
                            if (level.LastIndexOf("_ho") != level.Length - 3)
                            {
                                continue;
                            }
                        }
                        LoadLevel(level);
                        return "loading level " + level;
                    }
                    
                }
                else
                {
                    LoadLevel(level);
                    return "loading level " + level;
                }
            }
        }

        return "level not found";
    }

    static string WinLevelCommand(string[] commandInput)
    {
        // A minigame is checked before a hidden-object scene. Any other screen type only gets an
        // error reply.
        Screen screen = screenStack.Top();
        if (screen != null)
        {
            MinigameScene minigameScene = screen as MinigameScene;
            if (minigameScene != null)
            {
                minigameScene.OnComplete();
                return "trying to win mg " + minigameScene.name;
            }

            HiddenObjectScene hiddenObjectScene = screen as HiddenObjectScene;
            if (hiddenObjectScene != null)
            {
                hiddenObjectScene.OnComplete();
                return "trying to win ho " + hiddenObjectScene.name;
            }

            return "Win command error: screen is neither minigame or hidden object scene";
        }
            
        return "Win command error: no screen in screen stack";
    }

    static string OpenInventoryCommand(string[] commandInput)
    {
        InventoryPanel.DoOpen();
        return "opening inventory manually";
    }

    /// <summary>
    /// Requires an integer step of zero or more and writes it straight to Tutorial.currentStep.
    /// </summary>
    static string SetTutorialStep(string[] commandInput)
    {
        if (commandInput.Length < 2)
        {
            return "not enough arguments";
        }
        int tutStep = 1;
        try
        {
            tutStep = int.Parse(commandInput[1]);
        }
        catch (FormatException)
        {
            return "first argument should be integer";
        }

        if (tutStep < 0)
        {
            return "tutorial step should be positive.";
        }

        Tutorial.currentStep = tutStep;
        return "tutorial's step set to " + tutStep;
    }
    #endregion
    
    #region Other functions
    
    /// <summary>
    /// Resolved through CheatsEnable, which reads the ini file once and caches the result.
    /// </summary>
    public static bool CHEATS_ENABLED
    {
        get
        {
            bool res = false;
            IS_REALLY_CHEATS_ENABLED(ref res);
            return res;
        }
    }

    static void IS_REALLY_CHEATS_ENABLED(ref bool flag)
    {
        flag = CheatsEnable();
    }

    /// <summary>
    /// SURVEY, COLLECTORS_EDITION and DEMO are all set to false by their helpers. With SURVEY and
    /// DEMO false, OpenSurveyURL is not called on quit.
    /// </summary>
    public static bool SURVEY
    {
        get
        {
            bool res = false;
            IS_REALLY_SURVEY(ref res);
            return res;
        }
    }

    static void IS_REALLY_SURVEY(ref bool flag)
    {
        flag = false;
    }

    public static bool COLLECTORS_EDITION
    {
        get
        {
            bool res = false;
            IS_REALLY_COLLECTORS_EDITION(ref res);
            return res;
        }
    }

    static void IS_REALLY_COLLECTORS_EDITION(ref bool flag)
    {
        flag = false; 
    }

    public static bool DEMO
    {
        get
        {
            bool res = false;
            IS_REALLY_DEMO(ref res);
            return res;
        }
    }

    static void IS_REALLY_DEMO(ref bool flag)
    {
        flag = false; 
    }

    public static string COMPANY_NAME
    {
        get
        {
            return "EvmelinGS";
        }
    }

    /// <summary>
    /// The placeholder "Application" is replaced by GET_REAL_PRODUCT_NAME before it is returned.
    /// </summary>
    public static string PRODUCT_NAME
    {
        get
        {
            string res = "Application";
            GET_REAL_PRODUCT_NAME(ref res);
            return res;
        }
    }

    static void GET_REAL_PRODUCT_NAME(ref string name)
    {
        name = "DreamScapes2_Nightmares_Heir"; 
    }

    /// <summary>
    /// The helper replaces the "app" placeholder. The result prefixes the screenshot file names in
    /// _UpdateKeyboard.
    /// </summary>
    public static string PRODUCT_CODENAME
    {
        get
        {
            string res = "app";
            GET_REAL_PRODUCT_CODENAME(ref res);
            return res;
        }
    }

    static void GET_REAL_PRODUCT_CODENAME(ref string name)
    {
        name = "sandman2"; 
    }

    /// <summary>
    /// The member set by GET_REAL_PUBLISHER falls in Start's border branch and in InitEx's
    /// "publisher_logo" branch.
    /// </summary>
    public static Publisher PUBLISHER
    {
        get
        {
            Publisher res = Publisher.Default;
            GET_REAL_PUBLISHER(ref res);
            return res;
        }
    }

    static void GET_REAL_PUBLISHER(ref Publisher pbl)
    {
        pbl = Publisher.PELLARA;
    }

    public static bool HARDCORE
    {
        get
        {
            bool res = false;
            return res;
        }
    }
    
    /// <summary>
    /// Outside the editor, the first focus loss pushes pause_screen and clears m_haveFocus, so
    /// repeated loss events don't stack more pause screens.
    /// </summary>
    void OnFocusLost()
    {
        if (!Application.isEditor)
        {
            if (   m_haveFocus )
            {
                LoadScreen("pause_screen");
                m_haveFocus = false;
            }
        }
    }

    /// <summary>
    /// Restores the flag first and pops the pause screen only if one exists, so a pause screen that
    /// was already closed causes no pop.
    /// </summary>
    void OnFocusGain()
    {
        if (!Application.isEditor)
        {
            if ( !m_haveFocus )
            {
                m_haveFocus = true;
                if (PauseScreen.instance != null)
                {
                    s_screenStack.Pop(PauseScreen.instance);
                }
            }
        }
    }
	
	/// <summary>
	/// Shows the in-game menu and drops the held tool, unless the top screen is the diary, main
	/// menu, profiles or new-profile screen. Nothing happens when no inventory panel exists.
	/// </summary>
	void applicationDidBecomeActive()
	{
		if (GenericPanel<InventoryPanel>.instance != null)
		{
			if (s_screenStack != null)
			{
                if (s_screenStack.Top().name == "diary_screen" ||
                    s_screenStack.Top().name == "main_menu" ||
                    s_screenStack.Top().name == "profiles" ||
                    s_screenStack.Top().name == "newProfile")
                {
                    return;
                }
			}
            IngameMenuScreen.DoShow();
			GenericPanel<InventoryPanel>.instance.DropActiveTool(true, true);
		}
	}

	/// <summary>
	/// s_fullscreenForbiddenShown is shared with OnForcingFullscreen, so only one of the two
	/// dialogs can be open at a time. The cursor override in effect beforehand, possibly null, is
	/// captured and restored by the dialog callback. Restoring null falls back to the top of the
	/// cursor stack.
	/// </summary>
	static void OnFullscreenChangeForbidden()
	{
		if (!s_fullscreenForbiddenShown)
		{
			s_fullscreenForbiddenShown = true;
			
			Cursor.Type? outerOverriden = overridenCursor;
			OverrideCursor(Cursor.Type.Default);
			
			MessageDialog.DoShow("message_dialog",
				Localization.GetString("CANNOT_SWITCH_WINDOWED", "common"),
				dlg => 
				{
					s_fullscreenForbiddenShown = false;
					OverrideCursor(outerOverriden);
				},
				7);
		}
	}	
	
	public static void ShowFullscreenChangeForbidden()
	{
		OnFullscreenChangeForbidden();
	}

	static void OnForcingFullscreen()
	{
		if (!s_fullscreenForbiddenShown)
		{
			s_fullscreenForbiddenShown = true;
			
			Cursor.Type? outerOverriden = overridenCursor;
			OverrideCursor(Cursor.Type.Default);
			
			MessageDialog.DoShow("message_dialog",
			                     Localization.GetString("FORCING_FULLSCREEN", "common"),
			                     dlg => 
			                     {
										s_fullscreenForbiddenShown = false;
										OverrideCursor(outerOverriden);
									},
			                     7);
		}
	}

	/// <summary>
	/// Reads app.ini once per process. In a player build the file is looked for above the data
	/// folder, and in the editor under build_survey in the current directory. "CommandLineInit" has
	/// to parse as an int equal to the fixed constant. A missing file or key, or a parse error,
	/// leaves the flag false, and that result is cached too, so editing the file takes effect only
	/// after a restart.
	/// </summary>
	static bool CheatsEnable()
	{
		if (s_cheatsFileRead)
			return s_cheatsEnabled;

		string execWorkDir = !Application.isEditor ?
			Application.dataPath + "/../" :
			Path.Combine(Directory.GetCurrentDirectory(), "build_survey");
		
		string iniPath = Path.Combine(execWorkDir, INI_FILE_NAME);
		
		if (File.Exists(iniPath))
		{
			StringTable table = new StringTable();
			table.Load(iniPath);
			
			try
			{
				s_cheatsEnabled = int.Parse(table.GetString("CommandLineInit")) == 0x74727565;
			}
			catch
			{
				s_cheatsEnabled = false;
			}
		}
		
		s_cheatsFileRead = true;
		return s_cheatsEnabled;
	}

	void DoUpdateEx(float timeDelta)
	{
	}
	
	static bool s_startedInLowRes = false;

	/// <summary>
	/// The native fullscreen callback lands here and requests the opposite of Unity's current
	/// fullscreen state.
	/// </summary>
	public static void FullscreenModeChanged()
	{
		SetFullscreen(!UnityEngine.Screen.fullScreen);
	}
	
	/// <summary>
	/// Responder that received BegamZoom at the start of a two-finger touch. Later zoom factors go
	/// only to it, and only while it stays under the mouse.
	/// </summary>
	static MouseResponder s_zoomedObj = null;

	public static void DOLOG(string str)
	{
		Towel.LOG.Log(str);
	}
	#endregion
	
	#region MonoBehaviour methods
	
	void Awake()
	{
		// Opens HKCU\Software for writing and deletes a vendor subtree with all of its subkeys if
		// present. OnApplicationQuit repeats this.
		using (Microsoft.Win32.RegistryKey soft = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\", true))
		{
			if (soft.OpenSubKey(@"Evmelin Games") != null)
			{
				soft.DeleteSubKeyTree(@"Evmelin Games");
			}
		}		
		
		// Desktops with an aspect below 1.325 are run as 4:3. Width up to 1024 gives 1024x768 and
		// anything wider gives 1280x960. Example: 1280x1024 has a ratio of 1.25, so it becomes
		// 1280x960. A 1920x1080 desktop has a ratio of about 1.78 and keeps its own size. 4:3
		// itself, about 1.333, is not below the threshold.
		if ((float)UnityEngine.Screen.currentResolution.width/(float)UnityEngine.Screen.currentResolution.height < 1.325f)
		{
			if (UnityEngine.Screen.currentResolution.width <= 1024)
			{
				s_screenResolution = new Point(1024, 768);
			}
			else
			{
				s_screenResolution = new Point(1280, 960);
			}
		}
		else
		{
			s_screenResolution = new Point(UnityEngine.Screen.currentResolution.width, UnityEngine.Screen.currentResolution.height);
		}

		// The view starts at the logical 1920x1080 size. Init later replaces it with a width
		// derived from the aspect ratio.
		UI.viewSize = s_screenSize;
		
		// A fresh stack replaces any that screenStack may have created lazily before Awake.
		s_screenStack = new ScreenStack();
		
		try
		{
			// The delegates come from static fields, which keeps them alive while the plugin holds
			// them.
			win32_proc_set_fullscreen_callback(fsCBKDel);
			win32_proc_set_log_callback(logCBKDel);
		}
		catch (Exception ex)
		{
			DebugUtils.Log(ex.ToString());
		}
		
		try
		{
			// Stays IntPtr.Zero if the plugin cannot be called.
			s_defaultSystemCursor = win32_proc_get_default_cursor();
		}
		catch (Exception ex)
		{
			DebugUtils.Log(ex.ToString());
		}
		// Must be set before InitEx, because PrepareCursors parents cursors to this component and
		// delayed loads schedule timers on s_instance.
		s_instance = this;

		InitEx();
		// May be null. _GetObjUnderMouse checks it before exporting ray hits.
		s_debugInformer = GetComponent<DebugInformer>();
	}
	
	void Start()
	{
		OnStart();

		// For the three members listed, black margins are drawn outside the view. For every other
		// member the camera aspect is set to the logical 1920/1080 ≈ 1.778.
		if (PUBLISHER == Publisher.SOLVELIX || PUBLISHER == Publisher.C1 || PUBLISHER == Publisher.PELLARA)
		{
			CreateBorders();
		}
		else
		{
			App.instance.camera.aspect = (float)ScreenWidth / (float)ScreenHeight;
		}
	}
	
	void OnDestroy()
    {
		try
		{
			win32_proc_intercept_release();
		}
		catch (Exception ex)   // DllNotFoundException
		{
			Debug.Log(ex.ToString());
		}
    }
	
	/// <summary>
	/// Outside the editor a full GC runs on every 30th frame, which is about twice a second at 60
	/// FPS. StaticUpdate comes last, so mouse and keyboard handling see this frame's window state.
	/// </summary>
	public override void DoUpdate (float timeDelta)
	{
        if (!Application.isEditor && Time.frameCount % 30 == 0)
		{
			System.GC.Collect();
		}

		AdjustWindowSize();

		s_wasFullscreen = UnityEngine.Screen.fullScreen;

		DoUpdateEx(timeDelta);

		StaticUpdate();
	}

	void OnRenderObject()
	{
		Render();
	}
	#endregion
	
	#region Initialization
	/// <summary>
	/// Uses the resolution picked in Awake. Example: 1280x960 gives about 1.333 and 1920x1080 about
	/// 1.778.
	/// </summary>
	static float GetScreenAspectRatio()
	{
		return (float)s_screenResolution.x / (float)s_screenResolution.y;
	}
	
	/// <summary>
	/// AppState is loaded before anything reads it. widescreen requires an aspect above 1.7, so
	/// 16:9 (1.778) qualifies and 16:10 (1.6) doesn't. The view width is 1080 × aspect, for example
	/// 1728 for 16:10, before InitEx pins non-wide screens to 1440. Without a saved profile the
	/// game switches to fullscreen.
	/// </summary>
	public static void Init()
	{
		s_mouseScale = new Vector3((1f*ScreenWidth)/UnityEngine.Screen.width, (1f*ScreenHeight)/UnityEngine.Screen.height, 1);

        AppState.Load();

		float ar = GetScreenAspectRatio();

		widescreen = ar > 1.7f;
		UI.viewSize = new Point(s_screenSize.y * ar, s_screenSize.y);
		UI.wide = widescreen;
		_InitCursors();
	
		if (Profiles.Load())
		{
			Profiles.ApplyCurrent();
		}
		else
		{
			bool fs = true;
			SetFullscreen(fs);
		}

		RegisterLogCallback();
	}
	
	/// <summary>
	/// Two black planes the size of the logical screen. The left plane's right edge sits at
	/// UI.leftSide and the right plane starts at UI.rightSide, so they cover whatever lies outside
	/// the view. ignoreMouse makes hitRemove drop them from mouse raycasts.
	/// </summary>
	void CreateBorders()
	{
		SpriteBase leftMargin = null;
		SpriteBase rightMargin = null;
		if (leftMargin == null || rightMargin == null)
		{
			leftMargin = ColorPlane.Create("leftMargin", new Vector2(ScreenWidth, ScreenHeight));
			leftMargin.color = Color.black;
			leftMargin.transform.parent = this.transform;
			leftMargin.transform.localPosition = new Vector3((-ScreenWidth) + (UI.leftSide), 0, 1);
			leftMargin.ignoreMouse = true;
			
			rightMargin = ColorPlane.Create("rightMargin", new Vector2(ScreenWidth, ScreenHeight));
			rightMargin.color = Color.black;
			rightMargin.transform.parent = this.transform;
			rightMargin.transform.localPosition = new Vector3(UI.rightSide, 0, 1);
			rightMargin.ignoreMouse = true;
		}
	}
	
	/// <summary>
	/// Exposes tool registration publicly. Because m_toolsHelp keeps its entries, this can succeed
	/// only once per process.
	/// </summary>
	public static void RegisterTools()
	{
		_RegisterTools();
	}
	
	/// <summary>
	/// Saves app's settings.
	/// </summary>
	public static void Close()
	{
		// The fullscreen flag is copied only while s_enableScreenControlInEngine is set, and
		// InitEx clears it. Profiles are saved either way.
		if (Profiles.current != null && s_enableScreenControlInEngine)
			Profiles.current.options.fullScreen = UnityEngine.Screen.fullScreen;
		Profiles.Save();
	}
	
	#endregion
	
	#region Static methods
	
	/// <summary>
	/// Mouse handling runs before keyboard handling each frame.
	/// </summary>
	static void StaticUpdate()
	{
		_UpdateMouse();
		_UpdateKeyboard();
	}
	
	/// <summary>
	/// Scales window pixels to the logical screen. When the view is narrower than the screen, x is
	/// remapped into the centred view. Example with the system cursor, a 1920 screen and a 1440
	/// view: scaled x 0 becomes 240, and 960 becomes 960 × 1440 / 1920 + 240 = 960, so the centre
	/// stays fixed.
	/// </summary>
	public static Vector3 mousePosition
	{
		get 
		{ 
			var offset = Input.mousePosition;
			offset.Scale(s_mouseScale);
			
			if (screenSize != UI.viewSize)
			{
				if (useSystemCursor)
				{
					offset.x = offset.x * UI.viewSize.x / ScreenWidth + (ScreenWidth - UI.viewSize.x) / 2;
				}
				else
				{
					offset.x = offset.x * (UI.viewSize.x + UI.leftSide) / ScreenWidth + (ScreenWidth - UI.viewSize.x - UI.leftSide) / 2;
				}
			}
			
			return offset; 
		}
	}
	
	/// <summary>
	/// The implicit Vector3-to-Vector2 conversion drops z.
	/// </summary>
	public static Vector2 mousePosition2D
	{
		get 
		{ 
			return mousePosition;
		}
	}
	
	/// <summary>
	/// Loads synchronously and without the loading animation.
	/// </summary>
	public static void LoadLevel(string levelID)
	{
		bool async = false,
		     showAnim = false;
		
		LoadLevel(levelID, async, showAnim);
	}
	
	/// <summary>
	/// Clears the screen stack, unloads unused audio and assets, and drops any target-responder
	/// restriction so input isn't limited to responders from the old level. The scene is then
	/// loaded additively, which by itself doesn't unload objects already in the hierarchy.
	/// </summary>
	public static void LoadLevel(string levelID, bool async, bool showAnimation)
	{
		LoadingAnimation.ShowLoadingAnim(true, showAnimation);
		screenStack.Clear();
		AudioSystem.UnloadUnusedData();
		Resources.UnloadUnusedAssets();
		SetTargetResponder(null);
		if( async )
			Application.LoadLevelAdditiveAsync(GetLevelName(levelID));
		else
			Application.LoadLevelAdditive(GetLevelName(levelID));
	}
	
	public static void LoadLevelWithoutAnim(string levelID)
	{
		LoadLevel(levelID, false, false);
	}
	
	/// <summary>
	/// Schedules the load on a timer of the App instance, so s_instance must exist.
	/// </summary>
	public static void LoadLevel(string levelID, float delay)
	{
        s_instance.AddTimer
            (
                delay, 
                timer =>
                    {
                        LoadLevel(levelID);
                    }
            );
	}
	
	public static void LoadLevelAsync(string levelID)
	{
		bool showAnim = false;
		LoadingAnimation.ShowLoadingAnim(true, showAnim);
		LoadLevel(levelID, true, showAnim);
	}
	
	/// <summary>
	/// Differs from LoadLevel in skipping AudioSystem.UnloadUnusedData. With async fixed to false,
	/// it always loads synchronously.
	/// </summary>
	public static void MobileLoadLevel(string levelID)
	{
		bool async = false,
             showAnim = false;
		LoadingAnimation.ShowLoadingAnim(true, showAnim);
		screenStack.Clear();
		Resources.UnloadUnusedAssets();
		SetTargetResponder(null);
		if( async )
			Application.LoadLevelAdditiveAsync(GetLevelName(levelID));
		else
			Application.LoadLevelAdditive(GetLevelName(levelID));
	}
	
	public static void LoadScreen(string levelID)
	{
		LoadScreenStandalone(levelID);
	}
	
	/// <summary>
	/// Freezes the current top screen and loads the screen scene over it without clearing the
	/// stack, so the frozen screen stays underneath.
	/// </summary>
	static void LoadScreenStandalone(string levelID)
	{
		Screen screen = screenStack.Top();
		if (screen != null)
		{
			screen.Freeze();
		}
		
		Application.LoadLevelAdditive(GetLevelName(levelID));
	}
	
	public static void LoadScreen(string levelID, float delay)
	{
        s_instance.AddTimer
            (
                delay,
                timer =>
                {
                    LoadScreen(levelID);
                }
            );
	}
	
	public static void LoadScreenAsync(string levelID)
	{
		bool showAnim = false;
		LoadScreen(levelID, true, showAnim);
	}
	
	/// <summary>
	/// Same as LoadScreenStandalone, with the animation call and the async option added. The first
	/// ShowLoadingAnim argument is false here, while LoadLevel passes true.
	/// </summary>
	public static void LoadScreen(string levelID, bool async, bool showAnimation)
	{
		LoadingAnimation.ShowLoadingAnim(false, showAnimation);
		Screen screen = screenStack.Top();
		if (screen != null)
		{
			screen.Freeze();
		}
		
		if( async )
			Application.LoadLevelAdditiveAsync(GetLevelName(levelID));
		else
			Application.LoadLevelAdditive(GetLevelName(levelID));
	}
	
	/// <summary>
	/// Comparer for List.Sort that orders hits by ascending z of the hit transform. Since rays
	/// start at z -10000 and go toward +z, the nearest object comes first. Example: a hit at z -5
	/// sorts before one at z 10.
	/// </summary>
	public static int HitCloser(RaycastHit r1, RaycastHit r2)
	{
		if (r1.transform.position.z == r2.transform.position.z)
			return 0;
		if (r1.transform.position.z > r2.transform.position.z)
			return 1;
		return -1;
	}
	
	/// <summary>
	/// Casts from the mouse position plus seek, starting at z -10000 and heading toward +z for at
	/// most 10000 units, so only colliders reaching up to z 0 can be hit. A null collider gives
	/// false.
	/// </summary>
	public static bool HitTestItemWithSeek(Collider collider, Vector2 seek)
	{
		if (collider == null)
			return false;

		Vector3 mouse = mousePosition;
		mouse.z = -10000;
		RaycastHit hit;
		return collider.Raycast
            (
                new Ray(mouse + new Vector3(seek.x, seek.y, 0), new Vector3(0, 0, 1)),
                out hit, 10000
            );
	}

	public static bool HitTestItemWithSeek(Collider collider)
    {
		return HitTestItemWithSeek(collider, InventoryPanel.iconSeek);
	}
	
	public static bool HitTestItem(Collider collider)
	{
		return HitTestItemWithSeek(collider, Vector2.zero);
	}
	
	/// <summary>
	/// The scale is rebuilt every frame so window resizes are followed. While TrackMouse or
	/// DragItem is running, the method returns before any dispatch, and their coroutines position
	/// the cursor instead.
	/// </summary>
	static void _UpdateMouse()
	{
		s_mouseScale = new Vector3((1f*ScreenWidth)/UnityEngine.Screen.width, (1f*ScreenHeight)/UnityEngine.Screen.height, 1);
		Vector3 mouse = mousePosition;
		if (s_trackingMouse)
			return;
		Vector2 mouse2D = new Vector2(mouse.x, mouse.y);
		mouse.z = -10000;
		// The bounds are inclusive, so x equal to ScreenWidth still counts as on screen. Off
		// screen, the hovered responder gets MouseLeft and the software cursor is hidden.
		bool isMouseOutOfScreen = mouse.x < 0 || mouse.x > ScreenWidth || mouse.y < 0 || mouse.y > ScreenHeight;
		if (isMouseOutOfScreen)
		{
			if (s_objUnderMouse)
			{
				s_objUnderMouse.MouseLeft(mouse2D);
				s_objUnderMouse = null;
			}
			if (s_currentCursor != null)
			{
				s_currentCursor.Hide();
				s_currentCursor.useSystemCursor = false;
			}
			return;
		}
		MouseResponder objUnderMouse = _GetObjUnderMouse();
		if (objUnderMouse == null)
		{
			// Empty space falls back to the top screen, which then receives the events.
			objUnderMouse = screenStack.Top();
		}
		if (!s_pinchedNow)
		{
			// Enter, leave and move are held back during a pinch. A change of hovered object sends
			// MouseLeft to the old responder and MouseEntered to the new one.
			if (s_objUnderMouse != objUnderMouse)
			{
				if (s_objUnderMouse)
				{
					s_objUnderMouse.MouseLeft(mouse2D);
				}
				if (objUnderMouse)
				{
					// A responder outside the target list gets no MouseEntered. Instead the cursor
					// reverts to Default by pushing another Default entry onto the cursor stack.
					if (s_targetResponders == null || s_targetResponders.Contains(objUnderMouse))
					{
						objUnderMouse.MouseEntered(mouse2D);
					}
					else if (currentCursor != Cursor.Type.Default)
					{
						PushCursor(Cursor.Type.Default);
					}
				}
				s_objUnderMouse = objUnderMouse;
			}
			else if (s_objUnderMouse && s_mousePosition != mouse2D)
			{
				if (s_targetResponders == null || s_targetResponders.Contains(s_objUnderMouse))
				{
					s_objUnderMouse.MouseMoved(mouse2D);
				}
			}
		}
		s_mousePosition = mouse2D;
		if (s_objUnderMouse)
		{
			if (s_targetResponders == null || s_targetResponders.Contains(s_objUnderMouse))
			{
				if (!s_pinchedNow)
				{
					if (Input.GetMouseButtonDown(0))
						s_objUnderMouse.LeftMouseDown(s_mousePosition);
					if (Input.GetMouseButtonUp(0))
					{
						// The flag is cleared before LeftMouseUp, so the responder can set
						// Scene.m_dontDropTool to keep the active tool in hand. Otherwise the tool
						// is dropped after the optional hooks run.
						Scene.m_dontDropTool = false;
						s_objUnderMouse.LeftMouseUp(s_mousePosition);
						if (!Scene.m_dontDropTool && GenericPanel<InventoryPanel>.instance != null)
						{
							bool doNextStep = true;
							var isToolTaked = GenericPanel<InventoryPanel>.instance.toolTakedByClick;
							if (isToolTaked && wrongToolApplyingByClick != null)
							{
								doNextStep = wrongToolApplyingByClick(s_objUnderMouse);
							}
							if (doNextStep)
							{
								if (wrongToolApplying != null)
								{
									wrongToolApplying(s_objUnderMouse);
								}
								GenericPanel<InventoryPanel>.instance.DropActiveTool(true, true);
							}
						}
					}
					if (Input.GetMouseButtonDown(1))
						s_objUnderMouse.RightMouseDown(s_mousePosition);
					if (Input.GetMouseButtonUp(1))
						s_objUnderMouse.RightMouseUp(s_mousePosition);
				}
				// A held tool blocks pinch zoom: BegamZoom and Zoom are sent only when no tool is
				// active.
				bool tookTool = GenericPanel<InventoryPanel>.instance != null && GenericPanel<InventoryPanel>.instance.activeTool != null;
				if (UnityEngine.Input.touchCount == 2)
				{
					if (UnityEngine.Input.touches[0].phase == TouchPhase.Began ||
					   UnityEngine.Input.touches[1].phase == TouchPhase.Began)
					{
						if (!tookTool)
						{
							s_objUnderMouse.BegamZoom();
							s_zoomedObj = s_objUnderMouse;
						}
					}
				}
				float factor;
				// The pinch flag is set only through App.ZoomGestur and cleared once no touches
				// remain. This call goes straight to Input and doesn't set it.
				if (!tookTool && s_zoomedObj == s_objUnderMouse && Input.ZoomGestur(out factor))
				{
					s_objUnderMouse.Zoom(factor);
				}
				
			}
		}
		if (UnityEngine.Input.touchCount == 0)
			s_pinchedNow = false;
		_ShowCurrentCursor();
		// Overrides the false that _ShowCurrentCursor just set. The OS cursor shows in
		// system-cursor mode, or when no software cursor object exists and the type isn't None.
		UnityEngine.Screen.showCursor = useSystemCursor ||
			 (s_currentCursor == null && (s_currentCursorType == null || s_currentCursorType.Value != Cursor.Type.None));
	}
	
	/// <summary>
	/// Reports the pinch through Input and marks s_pinchedNow so _UpdateMouse pauses hover and
	/// click dispatch until all touches end.
	/// </summary>
	public static bool ZoomGestur(out float factor, out float delta)
	{
		bool res = Input.ZoomGestur(out factor, out delta);
		if (res)
			s_pinchedNow = true;
		return res;
	}
	
	/// <summary>
	/// Predicate for RemoveAll. It drops hits without a MouseResponder, responders that ignore the
	/// mouse, and responders whose own HitTest rejects the exact hit point.
	/// </summary>
	static bool hitRemove(RaycastHit hit)
	{
		MouseResponder mouseResponder = hit.collider.GetComponent<MouseResponder>();
		
		return mouseResponder == null ||
			mouseResponder.ignoreMouse ||
				!mouseResponder.HitTest(hit);
	}

	static MouseResponder _GetObjUnderMouse()
	{
		Vector3 mouse = mousePosition;
		mouse.z = -10000;
		
		// Casts along +z from z -10000 against the fixed layer mask. The surviving hits are sorted
		// nearest first.
		var hits = new List<RaycastHit>(Physics.RaycastAll(mouse, new Vector3(0, 0, 1), float.PositiveInfinity, 
            0x0FFF7FFF));
		hits.RemoveAll(hitRemove);
		hits.Sort(HitCloser);
		
		MouseResponder mouseResponder = hits.Count > 0 ? hits[0].collider.GetComponent<MouseResponder>() : null;
		
		if (mouseResponder != null)
		{
			// A responder carrying a RayCaster redirects the query. The hit's texture coordinate
			// becomes a viewport point for the RayCaster's camera, and a second cast there
			// considers only layer 15. Unity reports textureCoord only for MeshCollider hits, so
			// such surfaces need one.
			RayCaster rayCaster = mouseResponder.gameObject.GetComponent<RayCaster>();
			
			if (rayCaster != null)
			{
				RaycastHit hit = hits[0];
				hits = new List<RaycastHit>(Physics.RaycastAll(rayCaster.camera.ViewportPointToRay(hit.textureCoord), float.PositiveInfinity,
					1 << 15));
				
				hits.RemoveAll(hitRemove);
				hits.Sort(HitCloser);
				
				mouseResponder = hits.Count > 0 ? hits[0].collider.GetComponent<MouseResponder>() : null;
			}
		}

		// After a redirect the exported hits are the second cast's list, not the screen-level one.
		if (CHEATS_ENABLED && s_debugInformer != null)
		{
			s_debugInformer.rayHits = hits.ToArray();
		}
		
		return mouseResponder;
	}
	
	/// <summary>
	/// Turns the OS cursor off, moves the software cursor to the mouse at z -9999 so it sits in
	/// front of all content, and shows it unless system-cursor mode is on.
	/// </summary>
	static void _ShowCurrentCursor()
	{
		UnityEngine.Screen.showCursor = false;
		if (s_currentCursor)
		{
			s_currentCursor.transform.position = new Vector3(mousePosition.x, mousePosition.y, -9999);
			s_currentCursor.visible = !s_useSystemCursor;
		}
	}
	
	#region Tracking methods
	
	/// <summary>
	/// Ignored while another track or drag is running, because both use s_trackingMouse. The update
	/// callback fires every frame until the left button is released.
	/// </summary>
	public static void TrackMouse(System.Action<Vector2> onTrackUpdate, System.Action<Vector2> onTrackFinish = null)
	{
		if (s_trackingMouse)
			return;
		s_trackingMouse = true;
		s_onMouseTrackUpdate = onTrackUpdate;
		s_onMouseTrackFinalize = onTrackFinish;
		s_instance.StartCoroutine(s_instance.DoTrackMouse());
	}
	
	/// <summary>
	/// GetMouseButtonUp is true only on the frame of release, so if the button is already up when
	/// tracking starts, the loop runs until the next release. FinishMouseTracking clears the flag.
	/// </summary>
	IEnumerator DoTrackMouse()
	{
		while (!Input.GetMouseButtonUp(0))
		{
			_ShowCurrentCursor();
			ContinueMouseTracking();
			yield return null;
		}
		_ShowCurrentCursor();
		FinishMouseTracking();
		yield return null;
	}
	
	/// <summary>
	/// Refused while any track or drag is active. The callbacks and the item are kept in statics
	/// that DoDragItem reads and clears at the end.
	/// </summary>
	public static void DragItem(GameElement item, 
	                            System.Func<Vector2, bool> onDragFinish,
	                            System.Action<Vector2> onDragAbort,
	                            Transform sceneTransform,
	                            bool ignorePointAndTap = false)
	{
		if (s_trackingMouse)
			return;

		s_trackingMouse = true;
		s_onDragFinish = onDragFinish;
		s_onDragAbort = onDragAbort;
		s_draggedItem = item;
		s_instance.StartCoroutine(s_instance.DoDragItem(sceneTransform, ignorePointAndTap));
	}
	
	public static void DragItem(GameElement item,
	                            System.Func<Vector2, bool> onDragFinish,
	                            System.Action<Vector2> onDragAbort = null,
	                            bool ignorePointAndTap = false)
	{
		DragItem(item, onDragFinish, onDragAbort, null, ignorePointAndTap);
	}
	
	/// <summary>
	/// The item follows the mouse while the button is held, and a right click aborts the drag. A
	/// release close to the start position switches to point-and-tap: the item keeps following
	/// until the next left click places it or a right click aborts. An abort, or a finish callback
	/// returning false, puts the item back at its start position.
	/// </summary>
	IEnumerator DoDragItem(Transform sceneTransform, bool ignorePointAndTap = false)
	{
		bool waitingForNextClick = false;

		var initialMousePos = (Vector2)App.mousePosition;
		var initialItemPos = s_draggedItem.pos;
		var originalZ = s_draggedItem.z;
		// The Hand override holds for the whole drag and is reset to null at the end, which
		// discards any override set beforehand.
		OverrideCursor(Cursor.Type.Hand);

		bool aborted = false;

		while (!Input.GetMouseButtonUp(0))
		{
			_ShowCurrentCursor();
			s_draggedItem.globalPos = CorrectDragPos(App.mousePosition);
			// Reassigned every frame so the dragged item stays in front of scene content.
			s_draggedItem.z = -450;
			if (Input.GetMouseButtonDown(1))
			{
				aborted = true;
				break;
			}

			yield return null;
		}
		
		if (!ignorePointAndTap && !waitingForNextClick && !aborted)
		{
			var currentMousePos = (Vector2) App.mousePosition;

			// Distance is measured in logical units. Example: press at (100,100) and release at
			// (103,103) gives about 4.24, which is under 5, so the item stays attached until the
			// next click.
			if (Vector2.Distance(initialMousePos, currentMousePos) < 5)
			{
				waitingForNextClick = true;

				while (true)
				{
					if (Input.GetMouseButtonDown(0))
					{
						s_draggedItem.globalPos = CorrectDragPos(App.mousePosition);
						break;
					}

					_ShowCurrentCursor();
					s_draggedItem.globalPos = CorrectDragPos(App.mousePosition);
					
					if (Input.GetMouseButtonDown(1))
					{
						aborted = true;
						break;
					}

					yield return null;
				}
			}
		}
		
		if (aborted)
		{
			s_draggedItem.pos = initialItemPos;
			if (s_onDragAbort != null)
			{
				s_onDragAbort(App.mousePosition);
			}
		}
		else if (s_onDragFinish != null &&
			!s_onDragFinish(App.mousePosition))
		{
			s_draggedItem.pos = initialItemPos;
		}
		
		// Restores the original z and clears the shared drag state, including s_correctDragPos, so
		// a position correction applies to one drag only.
		s_draggedItem.z = originalZ;
		s_draggedItem = null;
		s_onDragFinish = null;
        s_correctDragPos = null;
		s_trackingMouse = false;
		
		OverrideCursor(null);
		
		yield return null;
	}
	
    /// <summary>
    /// Optional mapping applied to each drag position, for example to keep the item inside an area.
    /// DoDragItem resets it to null after every drag.
    /// </summary>
    public static Func<Vector2, Vector2> correctDragPos
    {
        get
        {
            return s_correctDragPos;
        }
        set
        {
            s_correctDragPos = value;
        }
    }

    static Vector2 CorrectDragPos(Vector2 v)
    {
        if (correctDragPos != null)
        {
            v = correctDragPos(v);
        }

        return v;
    }
	
	static void ContinueMouseTracking()
	{
		if (s_onMouseTrackUpdate != null)
		{
			s_onMouseTrackUpdate(App.mousePosition);
		}
	}
	
	/// <summary>
	/// Clears the tracking flag only after the finish callback, so objectUnderMouse still raycasts
	/// fresh while that callback runs.
	/// </summary>
	static void FinishMouseTracking()
	{
		if (s_onMouseTrackFinalize != null)
		{
			s_onMouseTrackFinalize(App.mousePosition);
		}
		s_trackingMouse = false;
	}
	
	#endregion
	
	/// <summary>
	/// While tracking, _UpdateMouse stops refreshing s_objUnderMouse, so this getter casts a new
	/// ray instead of returning the stale value.
	/// </summary>
	public static MouseResponder objectUnderMouse { get { return s_trackingMouse ? _GetObjUnderMouse() : s_objUnderMouse; } }
	
	public static bool trackingMouse { get { return s_trackingMouse; } }
	
	static void _UpdateKeyboard()
	{
        // F11 writes a PNG of the App camera into the user's Pictures folder. The next number is
        // one above the highest already present. Example: with _screenshot1 and _screenshot3 on
        // disk it writes _screenshot4. The text between "_screenshot" and ".png" in each match
        // must be an integer, or Int32.Parse throws.
        if (Input.GetKeyDown(KeyCode.F11))
		{
			string docsFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
			DirectoryInfo dirInfo = new DirectoryInfo(docsFolder);
			FileInfo[] screenShots = dirInfo.GetFiles(App.PRODUCT_CODENAME + @"_screenshot*.png");
			int max = 0;
			int current = 0;
			int keyLength = "_screenshot".Length;
			foreach (var screenshot in screenShots)
			{
				current = screenshot.Name.IndexOf("_screenshot") + keyLength;
				current = Int32.Parse(screenshot.Name.Substring(current, screenshot.Name.IndexOf(".png") - current));
				if (current > max)
				{
					max = current;
				}
			}

			// Renders at the logical 1920x1080 size, not at window size. Only this camera's output
			// is captured.
			RenderTexture rt = new RenderTexture(ScreenWidth, ScreenHeight, 24);
			instance.camera.targetTexture = rt;
			Texture2D screenShot = new Texture2D(ScreenWidth, ScreenHeight, TextureFormat.RGB24, false);
			instance.camera.Render();
			RenderTexture.active = rt;
			screenShot.ReadPixels(new Rect(0, 0, ScreenWidth, ScreenHeight), 0, 0);
			instance.camera.targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			byte[] bytes = screenShot.EncodeToPNG();
			File.WriteAllBytes(docsFolder + @"/" + App.PRODUCT_CODENAME + "_screenshot" + (max + 1) + ".png", bytes);
		}
	}

	public static void Render()
	{
	}
	
	/// <summary>
	/// Creates a new, empty stack, keeps any existing cursor objects, and pushes Default. If
	/// Default is already showing, _SetCursor changes nothing.
	/// </summary>
	static void _InitCursors()
	{
		s_cursorStack = new Stack<Cursor.Type>();
		if (s_cursors == null)
		{
			s_cursors = new Dictionary<Cursor.Type, GameObject>();
		}
		PushCursor(Cursor.Type.Default);
	}
	
	public static void PushCursor(Cursor.Type cursor)
	{
		s_cursorStack.Push(cursor);
		_SetCursor(cursor);
	}
	
	/// <summary>
	/// Popping the last entry leaves the current cursor displayed, since _SetCursor is called only
	/// when an entry remains. Example: with a stack of Default and Hand, one pop shows Default
	/// again.
	/// </summary>
	public static void PopCursor()
	{
		if (s_cursorStack.Count > 0)
		{
			s_cursorStack.Pop();
		}
		if (s_cursorStack.Count > 0)
		{
			_SetCursor(s_cursorStack.Peek());
		}
	}

	public static Cursor.Type? currentCursor
	{
		get
		{
			return s_currentCursorType;
		}
	}

	/// <summary>
	/// An override wins over the requested type. Nothing happens if the resulting type is already
	/// current. A type missing from s_cursors, such as None, leaves no software cursor, and
	/// _UpdateMouse then hides the OS cursor as well.
	/// </summary>
	static void _SetCursor(Cursor.Type cursor)
	{
		Cursor.Type a = s_cursorOverride.HasValue ? s_cursorOverride.Value : cursor;
		if (s_currentCursorType != a)
		{
			if (s_currentCursor != null)
			{
				s_currentCursor.Hide();
				s_currentCursor.useSystemCursor = false;
			}

			if (s_cursors.ContainsKey(a))
			{
				var newGameObj = s_cursors[a];
				s_currentCursor = newGameObj.GetComponent<Cursor>();
				s_currentCursor.visible = !s_useSystemCursor;
				s_currentCursor.useSystemCursor = s_useSystemCursor;
			}
			else
			{
				s_currentCursor = null;
			}
			s_currentCursorType = a;
            if (s_currentCursor)
			    s_currentCursor.transform.position = new Vector3(mousePosition.x, mousePosition.y, -9999);
		}
	}
	
	/// <summary>
	/// Setting an override shows it right away. Clearing it with null restores the top of the
	/// cursor stack, and an empty stack leaves the cursor unchanged.
	/// </summary>
	public static void OverrideCursor(Cursor.Type? cursorOverride)
	{
		if (s_cursorOverride != cursorOverride)
		{
			s_cursorOverride = cursorOverride;
			if (s_cursorOverride.HasValue)
			{
				_SetCursor(s_cursorOverride.Value);
			}
			else if (s_cursorStack.Count > 0)
			{
				_SetCursor(s_cursorStack.Peek());
			}
		}
	}
	
	public static Cursor.Type? overridenCursor { get { return s_cursorOverride; } }
	
	public static Point screenSize { get { return s_screenSize; } }
	
	public static int ScreenWidth { get { return s_screenSize.x; } }

	public static int ScreenResolutionWidth { get { return s_screenResolution.x; } }

	public static int ScreenResolutionHeight { get { return s_screenResolution.y; } }

	public static int ScreenHeight { get { return s_screenSize.y; } }
	
	/// <summary>
	/// Created lazily so callers before Awake get a stack. Awake replaces it with a new one.
	/// </summary>
	public static ScreenStack screenStack
	{
		get
		{
			if (s_screenStack == null)
			{
				s_screenStack = new ScreenStack();
			}
			return s_screenStack;
		}
	}
	
	/// <summary>
	/// null lifts the restriction, so every responder gets events. Any other value limits
	/// _UpdateMouse dispatch to that one responder.
	/// </summary>
	public static void SetTargetResponder(MouseResponder responder)
	{
		if (responder == null)
		{
			s_targetResponders = null;
		}
		else
		{
			var list = new List<MouseResponder>();
			list.Add(responder);
			s_targetResponders = list;
		}
	}
	
	public static void SetTargetResponders(List<MouseResponder> responders)
	{
		// The list is stored by reference, so later changes the caller makes to it change which
		// responders receive events.
		s_targetResponders = responders;
	}
	
	#endregion
	
	void OnApplicationPause(bool pause)
	{
	}
	
	/// <summary>
	/// Focus loss mutes audio, may push the pause screen, and freezes this component and every
	/// MonoBehaviourEx found. Focus gain reverses each step in the same order.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if (!focus) 
		{
			AudioSystem.Mute();
			OnFocusLost();
			Freeze();
			var behs = GetObjects<MonoBehaviourEx>(true);
			foreach (MonoBehaviourEx behaviour in behs)
			{
				behaviour.Freeze();
			}
		}
		else
		{
			AudioSystem.UnMute();
			OnFocusGain();
			UnFreeze();
			var behs = GetObjects<MonoBehaviourEx>(true);
			foreach (MonoBehaviourEx behaviour in behs)
			{
				behaviour.UnFreeze();
			}
		}
	}
	
	#region Main mechanics
	
	#region Accessors
	
	/// <summary>
	/// Gets singleton.
	/// </summary>
	public static App instance { get { return s_instance; } }
	
	public static Cursor CurrentCursor { get { return s_currentCursor; } }
	
	/// <summary>
	/// The setter only stores the flag. _ShowCurrentCursor applies it to the software cursor's
	/// visibility on the next frame, and _SetCursor hands it to the next cursor selected.
	/// </summary>
	public static bool useSystemCursor
	{
		get
		{
			return s_useSystemCursor;
		}
		set
		{
			s_useSystemCursor = value;
		}
	}
	
	public static bool widescreen
	{
		get { return s_wideScreen; }
		set { s_wideScreen = value; }
	}
	
	public static Dictionary<Cursor.Type, GameObject> cursors { get { return s_cursors; } }
	
	#endregion
	
	#endregion
	
	#region Pause mechanics
	
	/// <summary>
	/// Removes the vendor registry subtree, opens the survey link when SURVEY or DEMO is set,
	/// clears the screen stack and saves profiles through Close.
	/// </summary>
	void OnApplicationQuit()
	{
		using (Microsoft.Win32.RegistryKey soft = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\", true))
		{
			if (soft.OpenSubKey(@"Evmelin Games") != null)
			{
				soft.DeleteSubKeyTree(@"Evmelin Games");
			}
		}		

        if (App.SURVEY || App.DEMO)
        {
            OpenSurveyURL();
        }

        screenStack.Clear();
        Close();
	}

    /// <summary>
    /// The whole content of survey.txt, newline included, is passed to Application.OpenURL if it
    /// isn't empty. Any exception while reading or opening is swallowed.
    /// </summary>
    public static void OpenSurveyURL()
    {
        try
        {
            string execWorkDir = !Application.isEditor ?
                Application.dataPath + "/../" :
                Path.Combine(Directory.GetCurrentDirectory(), "build_survey");

            execWorkDir = Path.Combine(execWorkDir, @"survey.txt");
            if (File.Exists(execWorkDir))
            {
                StreamReader sr = new StreamReader(execWorkDir);
                string url = sr.ReadToEnd();
                sr.Close();
                if (url.Length > 0)
                {
                    Application.OpenURL(url);
                }
            }
        }
        catch (Exception)
        {
        }
    }
	
	public static void MinimizeWindow()
	{
		if (!Application.isEditor)
		{
        	// 6 is the Win32 SW_MINIMIZE command. In the editor nothing happens, so the editor
        	// window is left alone.
        	ShowWindow(GetForegroundWindow(), 6);
		}
	}

	public static void MaximizeWindow()
	{
		if (!Application.isEditor)
		{
        	// 3 is the Win32 SW_MAXIMIZE command.
        	ShowWindow(GetForegroundWindow(), 3);
		}
	}
	
	public static void AdjustWindowSize()
	{
	}
	
	/// <summary>
	/// Needs the App instance and its camera, and does nothing otherwise. The height comes from the
	/// chosen resolution and the width from the camera aspect, with aspects below 1.325 treated as
	/// 1.33333. Example: a 960 height with camera aspect 1.25 gives 1279.9968, truncated to
	/// 1279x960. Windowed mode scales both by 0.8, giving 1023x768.
	/// </summary>
	public static void SetFullscreen(bool flag)
	{
		if (s_instance != null && s_instance.camera != null)
		{
			float aspect = 1.33333f;
			if (s_instance.camera.aspect < 1.325f)
			{
				aspect = 1.33333f;
			}
			else
			{
				aspect = s_instance.camera.aspect;
			}
			float width = s_screenResolution.y * aspect;
			float height = s_screenResolution.y;
			
			if (!flag)
			{
				width *= WINDOW_MODE_SCALE;
				height *= WINDOW_MODE_SCALE;
			}
			
			UnityEngine.Screen.fullScreen = flag;
			UnityEngine.Screen.SetResolution((int)width, (int)height, flag);
			if (Profiles.current != null)
				Profiles.current.options.fullScreen = flag;
		}
	}

	/// <summary>
	/// Unity log messages are captured only when cheats are enabled.
	/// </summary>
	static void RegisterLogCallback()
	{
		bool cheatsFlag = App.CHEATS_ENABLED;
		if (cheatsFlag)
		{
			Application.RegisterLogCallback(DoLogError);
		}
	}
	
	/// <summary>
	/// Plain Log messages are ignored. Warnings and worse go to the console, and errors, exceptions
	/// and asserts also open it and print the trace. Each message is appended to gameLogs.xml, a
	/// relative path resolved against the process's current directory. The file is created with an
	/// empty Logs root if missing, then fully loaded and saved again for every entry.
	/// </summary>
	static void DoLogError(string condition, string trace, LogType logType)
	{
		if (logType != LogType.Log)
		{
			Console.LOG(logType.ToString() + ": " + condition);
			if (logType == LogType.Error || logType == LogType.Exception || logType == LogType.Assert)
			{
				Console.Show();
				Console.LOG(trace);
			}
			
			string logFileName = @"gameLogs.xml";
			if (!File.Exists(logFileName))
			{
				XmlTextWriter pw = new XmlTextWriter(logFileName, System.Text.Encoding.UTF8);
				pw.WriteStartDocument();
				pw.WriteStartElement("Logs");
				pw.WriteEndElement();
				pw.Close();
			}
			
			XmlDocument logDoc = new XmlDocument();
			logDoc.XmlResolver = null;
			logDoc.Load(logFileName);
			
			XmlNode logNode = logDoc.CreateElement("Log");
			logDoc.DocumentElement.AppendChild(logNode);
			
			XmlAttribute timeAttr = logDoc.CreateAttribute("time");
			timeAttr.Value = System.DateTime.Now.ToString();
			logNode.Attributes.Append(timeAttr);
			
			XmlAttribute typeAttr = logDoc.CreateAttribute("type");
			typeAttr.Value = logType.ToString();
			logNode.Attributes.Append(typeAttr);
			
			XmlNode condNode = logDoc.CreateElement("Condition");
			condNode.InnerText = condition;
			logNode.AppendChild(condNode);
			
			XmlNode traceNode = logDoc.CreateElement("Trace");
			traceNode.InnerText = trace;
			logNode.AppendChild(traceNode);
			
			logDoc.Save(logFileName);
		}
	}
	
	#endregion
	
	#region Fields
	
	#region Platform interface
	
	#region Overridables
	
	/// <summary>
	/// Static fields keep both delegates reachable for as long as the native plugin may invoke
	/// them.
	/// </summary>
	public static FullScreenCallback fsCBKDel = FullscreenModeChanged;
	public static LogCallback logCBKDel = DOLOG;
	#endregion
	#endregion
	
	#region Other

	/// <summary>
	/// Tool name mapped to ordered (help texture, GameState key) pairs, filled by
	/// _RegisterToolsHelp and read by GetHelpTextureName.
	/// </summary>
	static Dictionary<string, KeyValuePair<string, string>[]> m_toolsHelp = new Dictionary<string, KeyValuePair<string, string>[]>();
	static bool s_screenModeCanBeSwitched = false;
	/// <summary>
	/// Cache for ScreenOffset, filled on first read.
	/// </summary>
	static Vector2? m_screenOffset = null;
	/// <summary>
	/// Texture size passed to Sprite.Create for system cursor sprites.
	/// </summary>
	static Vector2 SYS_TEX_SIZE = new Vector2(32, 32);
	/// <summary>
	/// Shared by both fullscreen dialogs so only one can be open at a time.
	/// </summary>
	static bool s_fullscreenForbiddenShown = false;
	/// <summary>
	/// Used by CheatsEnable. GetPreferredLanguage reads the same file name through its own literal.
	/// </summary>
	static string INI_FILE_NAME = "app.ini";
	static bool s_cheatsEnabled = false;
	static bool s_cheatsFileRead = false;
	/// <summary>
	/// Logical screen size that all mouse and layout math is scaled to. It stays 1920x1080 whatever
	/// the window size.
	/// </summary>
	static Point s_screenSize = new Point(1920, 1080);
	/// <summary>
	/// Desktop-derived resolution set in Awake and used for aspect and window size calculations.
	/// </summary>
	static Point s_screenResolution;
	/// <summary>
	/// When true, GetLevelName appends a "_shd_webp" or "_ssd_webp" suffix to level names.
	/// </summary>
	public static bool is_textures_compressed = true;
	public static bool is_video_compressed = true;
	public static bool s_enableScreenControlInEngine = true;

	static DebugInformer s_debugInformer = null;
	static Func<MouseResponder, bool> s_wrongToolApplyingByClick = null;
	static Action<MouseResponder> s_wrongToolApplying = null;
	static string s_bundleIdentifier = string.Empty;
	static IntPtr s_defaultSystemCursor = IntPtr.Zero;
	/// <summary>
	/// True from a detected pinch until all touches end. While set, hover and button events are not
	/// dispatched.
	/// </summary>
	static bool s_pinchedNow = false;
	public static Func<Vector2, Vector2> s_correctDragPos = null;
	static App s_instance = null;
	static ScreenStack s_screenStack = null;
	/// <summary>
	/// Responder hovered on the last frame. It is compared each frame to detect enter and leave
	/// changes.
	/// </summary>
	static MouseResponder s_objUnderMouse = null;
	static Vector2 s_mousePosition = new Vector2(0, 0);
	/// <summary>
	/// null means no restriction. Otherwise only responders in this list receive mouse events.
	/// </summary>
	static List<MouseResponder> s_targetResponders = null;
	static Cursor s_currentCursor = null;
	static bool s_wideScreen = false;
	static bool s_useSystemCursor = false;
	static bool s_wasFullscreen = true;
	/// <summary>
	/// Type currently shown after the override has been applied. It is nullable so the first
	/// _SetCursor call always counts as a change.
	/// </summary>
	static Cursor.Type? s_currentCursorType = null;
	static Cursor.Type? s_cursorOverride = null;
	/// <summary>
	/// Requested cursor types, most recent on top. It is created by _InitCursors and must exist
	/// before PushCursor is called.
	/// </summary>
	static Stack<Cursor.Type> s_cursorStack;
	static Dictionary<Cursor.Type, GameObject> s_cursors;
	static Vector3 s_mouseScale;
	/// <summary>
	/// Set by TrackMouse and DragItem and cleared when they finish. While it is set, _UpdateMouse
	/// skips dispatch and new tracks or drags are refused.
	/// </summary>
	static bool s_trackingMouse;
	static Action<Vector2> s_onMouseTrackUpdate;
	static Action<Vector2> s_onMouseTrackFinalize;
	static GameElement s_draggedItem = null;
	static System.Func<Vector2, bool> s_onDragFinish = null;
	static Action<Vector2> s_onDragAbort = null;
	/// <summary>
	/// When set before InitEx, the gameplay panels are loaded directly and the logo flow is
	/// skipped.
	/// </summary>
	public static bool SkipLevelLoading = false;
	#endregion
	
	#endregion
}
