/*
 * Drives the main menu. Awake shows or hides buttons by build flags, wires each button to a
 * handler, and renders the menu through its own camera into a texture shown on a root sprite.
 * Start enables the bonus button, hides in-game panels, steps through corrupt-profile reports or
 * new-profile creation, and shows one-time completion messages. FixedUpdate shifts the camera
 * slightly against the mouse. The play handlers branch on the profile's game type and the
 * GameState completion flags, going through mode-select and yes/no dialogs before starting a
 * level.
 */
using System;
using System.Text;
using UnityEngine;
using System.IO;

public class MainMenuScreen : Screen
{
	[SerializeField]
	private Button m_playButton;
	[SerializeField]
	private Button m_optionsButton;
	[SerializeField]
	private Button m_exitButton;
	[SerializeField]
	private Button m_creditsButton;
	[SerializeField]
	private Button m_extrasButton;
	[SerializeField]
	private TextButton m_achievementsButton;
	[SerializeField]
	private TextButton m_unlockGameButton;
	[SerializeField]
	private TextButton m_btnProfile;
	[SerializeField]
	private TextMesh m_playerName;
	[SerializeField]
	private GameObject m_target;
	[SerializeField]
	private GameContainer m_clectorEditionText;

	/// <summary>
	/// Camera position at Awake; FixedUpdate measures both the mouse offset and the camera drift
	/// from it.
	/// </summary>
	private Vector2 m_cameraBase = Vector2.zero;
	private Vector2 m_cameraTargetPos = Vector2.zero;
	/// <summary>
	/// SmoothDamp velocity, carried between FixedUpdate calls.
	/// </summary>
	private Vector3 m_velocity = Vector3.zero;

    [SerializeField]
    protected Camera m_camera;
    protected Sprite m_rootSprite;

	public Camera camera
	{
		get
		{
			return m_camera;
		}
		set
		{
			m_camera = value;
		}
	}

	private string SOLVELIX_INI_FILE_NAME = "mpx.ini";

	private static bool m_tapPostAchievements = false;

	public override void Awake()
	{
		base.Awake();

		if(App.SURVEY || App.DEMO)
		{
			m_extrasButton.Disable();
		}
	
		// Stays disabled until Start finds the standard game finished, or cheats on, in the
		// collector's edition.
		m_unlockGameButton.Disable();
	
		if(!App.COLLECTORS_EDITION)
		{          
            m_clectorEditionText.Hide();
            m_unlockGameButton.gameObject.SetActive(false);
            m_extrasButton.gameObject.SetActive(false);
		}

        m_playButton.onMouseClick += OnPlayButton;
        m_unlockGameButton.onMouseClick += OnBonusPlayButton;
		m_exitButton.onMouseClick += OnExitButton;
        m_optionsButton.onMouseClick += OnOptionsButton;
		m_btnProfile.onMouseClick += OnProfileButton;
		m_creditsButton.onMouseClick += OnCreditsButton;
		m_extrasButton.onMouseClick += OnExtrasButtonClick;
		m_achievementsButton.onMouseClick += OnAchievementsButton;
	
		// Must run before OnAwakeScrollable, and m_camera must be assigned because the camera
		// property reads it.
		m_cameraBase = (Vector2)camera.transform.position;
		
		if(Profiles.current != null)
		{
			m_playerName.text = Profiles.current.name.ToUpper();
			AlignPlayerName();
		}

        AudioSystem.PlayInternoise("common/main_menu_idle");

        OnAwakeScrollable();
	}
	
	public override void Start()
	{
		base.Start();

		if(Profiles.current != null && App.COLLECTORS_EDITION)
		{
			if(GameState.Has("STANDART_GAME_HAS_COMPLETE") || App.CHEATS_ENABLED)
			{
				m_unlockGameButton.Enable();
			}
		}
	
		if(GenericPanel<TimerScale>.instance != null)
		{
			GenericPanel<TimerScale>.instance.StopTimer();
		}

		GenericPanel<InventoryPanel>.Hide();		
		GenericPanel<MinigamePanel>.Hide();		
		
		// MovieFadeOut runs only when HideDynamically returns false.
		if(!IngamePanel.HideDynamically())
		{
			IngamePanel.MovieFadeOut();
		}

		// Заводим диалог только для вновь созданного профайла
		// Проверяем есть ли битые профайлы и если есть — предлагаем восстановиться
	
		if(Profiles.corruptProfiles.Count > 0)
		{
			ReportCorruptedProfiles();
		}
		else
		{
			ShowNewProfileDialog();
		}

		// Any dialog from the steps above is shown on a 0.5 s timer, so these lines run before it
		// appears.
		Profiles.ApplyCurrent();
		ShowGameFinishMessage();

		// Clears the label when the last profile is deleted; OnDestroy removes this observer by
		// name.
		NotificationCenter.AddObserver("LastProfileDelete", (notify) => 
        {
			m_playerName.text = string.Empty;
		});

		Resources.UnloadUnusedAssets();
	}


	#region Camera stuff


	public void FixedUpdate()
	{
		const float aliMinDur = 2f;
		float aliMaxDur = 1000;
	
		// Example: a mouse offset of (300, 100) from m_cameraBase gives camPos (30, 10) and a
		// target 30 left of and 10 below base. Offsets are clamped to ±60 horizontally and ±30
		// vertically.
		Vector2 camPos = ((Vector2)Input.mousePosition - m_cameraBase) / 10;
		camPos.x = Mathf.Clamp(camPos.x, -60f, 60f);
		camPos.y = Mathf.Clamp(camPos.y, -30f, 30f);
		
		m_cameraTargetPos = m_cameraBase - camPos;
		
		// Limits the SmoothDamp max speed by drift. Drift up to 55 keeps 1000. Beyond 55 the limit
		// is 150 times a ratio p between the camera x and App.mousePosition2D.x, and which value
		// is the numerator depends on the side of base the camera is on.
		Vector2 x = (Vector2)this.camera.transform.position - m_cameraBase;
		
		if(x.x > 40f && x.x < 50f || (x.x < -40f && x.x > -50f))
		{
			aliMaxDur = 1000;
		}
		else if(x.x > 55f || (x.x < -55f))
		{
			float p = 0f;
	
			if(this.camera.transform.position.x <= m_cameraBase.x)
			{
				p = camera.transform.position.x / App.mousePosition2D.x;
			}
			else
			{
				p = App.mousePosition2D.x / camera.transform.position.x;
			}

			aliMaxDur = 150 * p;
		}

		// Turns the camera to face m_target before moving it.
		camera.transform.LookAt(m_target.transform);

		// The smooth time of 2 seconds keeps the drift slow; the camera keeps its own z.
		camera.transform.position = Vector3.SmoothDamp
		(
			camera.transform.position, 
			new Vector3(m_cameraTargetPos.x, m_cameraTargetPos.y, camera.transform.position.z), 
			ref m_velocity, 
			aliMinDur,
			aliMaxDur
		);
	}

	#endregion

	/// <summary>
	/// Observers are removed by notification name, so every observer for these names goes, not only
	/// the one Start added.
	/// </summary>
	public virtual void OnDestroy()
	{

		NotificationCenter.RemoveAllObserversByNotifiName("LastProfileDelete");
		NotificationCenter.RemoveAllObserversByNotifiName("ProfileChoosed");


	}


	// On Screen show/hide

	public override void OnResignTop()
	{

		base.OnResignTop();

	}

    //call when a screen is on top of stack (via push or pop)
    public override void OnBecameTop()
    {
        // Refreshed each time the screen returns to the top, and blanked when no profile is
        // current.
        m_playerName.text = (Profiles.current != null) ? Profiles.current.name.ToUpper() : string.Empty;
        AlignPlayerName();

        base.OnBecameTop();
    }

	public override void FadeIn(float to)
	{
		base.FadeIn(to);

		if(m_playerName != null)
		{
			m_playerName.FadeInOldWay(to, 0.25f);
		}
	}

	public override void FadeOut()
	{
		base.FadeOut();

		if (m_playerName != null)
		{
			m_playerName.FadeOutOldWay(0.25f);
		}
	}

	private void OnG5MoreGamesClick(MouseResponder m)
	{
	}

	private void OnSolvelixMoreGamesClick(MouseResponder m)
	{
		App.LoadScreen("more_solvelix_games");
	}

	private void OnTellAFriendClick(MouseResponder m)
	{
	}

	private void OnPlayButton(MouseResponder button)
	{
		// Without a profile, Play only opens the new-profile prompt.
		if(Profiles.current == null) { ShowNewProfileDialog(); return; }
		// A game type of -1 means unset: mode select picks one, and its callback stores the result
		// before starting the intro.
		if(Profiles.current.options.gameType == -1)
		{
			RequestDialog<int>.DoShow("mode_select", (RequestDialog<int> d) => 
            {
				Profiles.current.options.gameType = d.result;
    			PlayGame();
			});
		}
		else if(GameState.Has("STANDART_GAME_HAS_COMPLETE") || GameState.Has("COLLECTORS_GAME_HAS_COMPLETE"))
		{
			// Once any game is finished there are two paths. In the collector's edition with the
			// bonus game unfinished, play goes to "101_hospital" and clears lastLevel only on the
			// first entry. Otherwise a yes/no prompt offers a full restart.
			if(App.COLLECTORS_EDITION && !GameState.Has("COLLECTORS_GAME_HAS_COMPLETE"))
			{
				if(!GameState.Has("COLLECTORS_GAME_FIRST_IN"))
				{
					GameState.Set("COLLECTORS_GAME_FIRST_IN", true);
					Profiles.current.lastLevel = string.Empty;
					Profiles.current.Save();
				}
				App.StartPlaying("101_hospital");
			}
			else
			{
				string resName = App.isPhone? "yesno_dialog_mobile" : "yesno_dialog";
				
				RequestDialog<bool>.DoShow(resName, (RequestDialog<bool> dialog) => 
                {
					if(dialog.result)
					{
						// Confirming wipes GameState, unsets the game type and last level, saves,
						// and reopens mode select, so the restart begins at the intro.
						GameState.Reset();
						Profiles.current.options.gameType = -1;
						Profiles.current.lastLevel = string.Empty;
						Profiles.current.Save();
					
						RequestDialog<int>.DoShow("mode_select", (RequestDialog<int> d) => 
                        {
							Profiles.current.options.gameType = d.result;
							PlayGame();
						});

					}
				}, Localization.GetString("want_play_again", "common"));
			}
		}
		else
		{
			// Demo and survey builds send a player who finished the demo to the promo screen.
			if(App.DEMO || App.SURVEY)
			{
				if(GameState.Has("DEMO_GAME_HAS_COMPLETE"))
				{
					App.LoadLevel("promo_screen");
				}
				else
				{
					PlayGame();
				}
			}
			else
			{
				PlayGame();
			}
		}
	}

	private void OnBonusPlayButton(MouseResponder button)
	{
		if(Profiles.current == null) { ShowNewProfileDialog(); return; }
		// Bonus play skips mode select and sets an unset game type to 0.
		if(Profiles.current.options.gameType == -1)
		{
			Profiles.current.options.gameType = 0;

		}
		
		if(App.COLLECTORS_EDITION && !GameState.Has("COLLECTORS_GAME_HAS_COMPLETE"))
		{
			if(!GameState.Has("COLLECTORS_GAME_FIRST_IN"))
			{
				GameState.Set("COLLECTORS_GAME_FIRST_IN", true);
				Profiles.current.lastLevel = string.Empty;
				Profiles.current.Save();
			}
			App.StartPlaying("101_hospital");
		}
		else
		{
			// The same restart confirmation as in OnPlayButton.
			string resName = App.isPhone? "yesno_dialog_mobile" : "yesno_dialog";
			
			RequestDialog<bool>.DoShow(resName, (RequestDialog<bool> dialog) => 
            {
				if(dialog.result)
				{
					GameState.Reset();
					Profiles.current.options.gameType = -1;
					Profiles.current.lastLevel = string.Empty;
					Profiles.current.Save();
				
					RequestDialog<int>.DoShow("mode_select", (RequestDialog<int> d) => 
                    {
						Profiles.current.options.gameType = d.result;
						PlayGame();
					});
				}
			}, Localization.GetString("want_play_again", "common"));
		}
	}

	private void OnExitButton(MouseResponder button)
	{
		string resName = App.isPhone? "yesno_dialog_mobile" : "yesno_dialog";

		RequestDialog<bool>.DoShow(resName, (RequestDialog<bool> dialog) => 
        {
			if(dialog.result)
			{
				// Blocks further clicks on Exit while the application quits.
				m_exitButton.ignoreMouse = true;
				Application.Quit();
			}
		}, Localization.GetString("want_to_exit"));
	}

	private void OnOptionsButton(MouseResponder button)
	{
		App.LoadScreen("options");
	}

	private void OnCreditsButton(MouseResponder m)
	{
		App.LoadLevel("credits");
	}

	private void OnExtrasButtonClick(MouseResponder m)
	{
		App.LoadLevel("bonus_gameplay_screen");
	}

	private void OnProfileButton(MouseResponder m)
	{
		App.LoadScreen("profiles");
	}

	private void OnAchievementsButton(MouseResponder m)
	{
		App.LoadLevel("achievements_screen");
	}

	private void AlignPlayerName()
	{
	}

	#region Game Finish

	private void ShowGameFinishMessage()
	{
		if(Profiles.current != null)
		{
			if(App.COLLECTORS_EDITION)
			{
				// The SHOW_* flags are set before the 1 s timer, so each completion message
				// appears once per GameState.
				if(GameState.Has("STANDART_GAME_HAS_COMPLETE") && !GameState.Has("SHOW_SE_FINISHED_MESSAGE"))
				{
					GameState.Set("SHOW_SE_FINISHED_MESSAGE", true);
					
					AddTimer(1f, (a) => 
                    {
						m_unlockGameButton.Enable();
						
						// The bonus button is enabled both when the message opens and again in its
						// close callback.
						MessageDialog.DoShow("message_dialog", Localization.GetString("standart_game_finished", "common"), (finifh) => 
                        {
							m_unlockGameButton.Enable();
						}, 7f);
					});
				}

				if(GameState.Has("COLLECTORS_GAME_HAS_COMPLETE") && !GameState.Has("SHOW_CE_FINISHED_MESSAGE"))
				{
					GameState.Set("SHOW_CE_FINISHED_MESSAGE", true);
					
					AddTimer(1f, (a) => 
                    {
						MessageDialog.DoShow("message_dialog", Localization.GetString("ce_is_complete", "common"), null, 7f);
					});
				}
			}
			else
			{
				if(GameState.Has("STANDART_GAME_HAS_COMPLETE") && !GameState.Has("SHOW_SE_FINISHED_MESSAGE"))
				{
					GameState.Set("SHOW_SE_FINISHED_MESSAGE", true);
					
					AddTimer(1f, (a) => 
                    {
						MessageDialog.DoShow("message_dialog", Localization.GetString("ce_is_complete", "common"), null, 7f);
					});
				}
			}
		}
	}

	#endregion

	private void PlayGame()
	{
		App.StartPlaying("00_intro");
	}

	private void ReportCorruptedProfiles()
	{
		// Shows one message per corrupt profile in turn, and each dialog's close callback shows
		// the next. Example with two: the first call sees i = 0, not cnt - 1 = 1, so closing it
		// calls showNextCorruptProfile. Then i becomes 1, and the second dialog gets the final
		// callback, which hides the blocker, opens the new-profile prompt and clears the list.
		int cnt = Profiles.corruptProfiles.Count;
		int i = 0;
		
		Action<MessageDialog> showNextCorruptProfile = null;
		showNextCorruptProfile = (a) => 
        {
			string profileName = Profiles.corruptProfiles[i];
			
			MessageDialog.DoShow("message_dialog", "\"" + profileName + "\" " + Localization.GetString("PROFILE_CORRUPT", "common"), (i == cnt - 1)? (m) => 
                {
				m_inputBlocker.Hide(); 
				ShowNewProfileDialog(); 
				Profiles.corruptProfiles.Clear();
			} : showNextCorruptProfile);

			// Incremented after DoShow, so the index test above has already used the current i.
			i++;
		}; 
		
		// Input stays blocked from here until the last dialog closes.
		m_inputBlocker.Show();
		
		AddTimer(0.5f, (Timer timer) => 
        {
			showNextCorruptProfile(null);
		});
	}

	private void ShowNewProfileDialog()
	{
		// With no current profile, this blocks input and prompts for a name after 0.5 s; the
		// blocker is hidden when the prompt closes.
		if(Profiles.current == null)
		{
			// создаем новый профайл

			m_inputBlocker.Show();
		
			AddTimer(0.5f, (timer) => 
            {
				RequestDialog<string>.DoShow("newProfile", (dialog) => 
                {
					m_inputBlocker.Hide();
					
					// The prompt is required, so it closes only with a typed name; an empty one
					// would create no profile.
					if(dialog.result != string.Empty)
					{
						// The new profile is added with true and the profile store is saved at
						// once.
						Profiles.AddProfile(dialog.result, true);
						Profiles.Save();
					}
				}, null, true);
			});
		}
		else
		{
			// запускаем последний активный
			m_playerName.text = Profiles.current.name.ToUpper();
			AlignPlayerName();

			// Records the current full-screen state in the profile's options.
			Profiles.current.options.fullScreen = UnityEngine.Screen.fullScreen;
		}
	}

	private bool SolvelixMoreGamesVisible()
	{
		// In the editor the file is looked for under "build" or "build_CE" in the working
		// directory; in a player it is looked for one folder above the data path.
		string mpxPath = Application.isEditor? Path.Combine(Directory.GetCurrentDirectory(), "build" + (App.COLLECTORS_EDITION? "_CE" : string.Empty)) : Application.dataPath + "/../";
		mpxPath = Path.Combine(mpxPath, SOLVELIX_INI_FILE_NAME);

		if(File.Exists(mpxPath))
		{
			StringTable st = new StringTable();
			st.Load(mpxPath);

			// Accepts "true" or "false" first, then an integer where any value above 0 means
			// visible. So "1" gives true and "0" gives false; an unparsable value or a missing
			// file also gives false.
			try
			{
				return bool.Parse(st.GetString("MoreSolvelixGamesButton"));
			}
			catch
			{
				try
				{
					return int.Parse(st.GetString("MoreSolvelixGamesButton")) > 0;	 
				}
				catch
				{
					return false;
				}
			}
		}

		return false;
	}

    private void OnAwakeScrollable()
    {
        if(m_camera != null)
        {
            //layer & camera
            foreach (Transform t in GetComponentsInChildren<Transform>())
            {
                // Every child except one named "_camera" goes to layer 15, the only layer m_camera
                // culls in.
                if(t.name != "_camera")
                    t.gameObject.layer = 15;

                if( t.renderer != null && t.renderer.sharedMaterial != null)
                {
                    // Render order comes from depth: z = -5 gives queue 50, and z = 3 gives -30.
                    // Changing sharedMaterial affects every renderer that uses that material.
                    t.renderer.sharedMaterial.renderQueue = -(int)(t.transform.position.z * 10);
                }
            }
    
            m_camera.cullingMask = 1 << 15;

            // AlphaFill is added only if absent.
            if(m_camera.GetComponent<AlphaFill>() == null)
                m_camera.gameObject.AddComponent<AlphaFill>();

            GameObject rootSpriteGO = new GameObject("__root_sprite");
            rootSpriteGO.transform.parent = transform;
            // The root sprite is centered on UI.middle at z -900, with its hotspot at half the
            // view size.
            rootSpriteGO.transform.localPosition = new Vector3(UI.middle.x, UI.middle.y, -900f);

            m_rootSprite = rootSpriteGO.AddComponent<Sprite>();
            m_rootSprite.hotSpot = new Vector2(UI.viewSize.x / 2f, UI.viewSize.y / 2f);

            RayCaster rayCaster = m_rootSprite.gameObject.AddComponent<RayCaster>();
            rayCaster.camera = m_camera;

            // The camera draws into a view-sized texture with a 24-bit depth buffer, and the root
            // sprite displays that texture; the RayCaster above is given the same camera.
            RenderTexture texture = new RenderTexture(UI.viewSize.x, UI.viewSize.y, 24);
            m_camera.targetTexture = texture; 
            m_rootSprite.Init(Shader.Find("evnodor/Sprites/Normal"), texture);
        }
    }
}
