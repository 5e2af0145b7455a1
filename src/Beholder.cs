/*
 * Hidden eye collectibles are tracked in persistent GameState, and a single pop-up score panel is
 * shared by every scene that uses them. AddBeholderEye attaches two click zones to each eye. The
 * first click reveals a large eye. The second click records the find, raises the per-level and
 * game-wide counters through SetNewBeholderScore, and slides the panel in with ShowBeholderTable.
 * CreateBeholderTable builds the panel once, with its window, eye sprite, three text lines, a
 * full-screen close zone and a side button; each entry point that touches the panel calls it
 * first. SetLevelBeholdersCount stores a level's total, and CheckLevelCompleted compares that
 * total with the level's found count.
 */
using UnityEngine;

/// <summary>
/// Класс для реализации начто типа Discovery на всех сценах и уровнях игры
/// </summary>
public static class Beholder
{
	// magic constants

	private const int c_beholders_quantity = 100; // Кол-во бехолдеров для стандартной компании
	/// <summary>
	/// BeholdersQuantity chooses between these two totals. ShowAchievementsIfNeeded also compares
	/// the saved score against both of them.
	/// </summary>
	private const int c_beholders_quantity_CE = 25; // Кол-во бехолдеров для итогового счета

	#region Private members
		#region Variables

		/// <summary>
		/// Root of the panel. It also holds the Timer components that blink and close the panel, so
		/// destroying it removes those timers as well.
		/// </summary>
		private static GameObject m_beholderTable = null; // Поп-ап таблица
		private static Sprite m_tableWindow = null; // Окно поп-ап таблицы
		private static Sprite m_tableEye = null; // глаз из окна
		private static Button m_showButton = null; // кнопка вызова таблицы
		private static TextMesh m_textTitle = null; // первая строчка
		private static TextMesh m_textMessage = null;// вторая
		private static TextMesh m_textScore = null;// и третья
		private static ActiveZone m_zoneClose = null;// зона закрытия поп-ап
		/// <summary>
		/// True while the current level still has eyes to find. HideButtonIfNeeded and
		/// ShowButtonIfNeeded act only while it is set.
		/// </summary>
		private static bool m_buttonAvailable = false;
		/// <summary>
		/// SetNewBeholderScore sets this when the level's last eye is found. The next
		/// ShowBeholderTable clears it and plays the completion animation instead of the blink.
		/// </summary>
		private static bool m_checkComplete = false;
		/// <summary>
		/// These localized strings are read once, when the static class is first initialised.
		/// </summary>
		private static string m_titleText = Localization.GetString("beholder_title");
		private static string m_neutralizedText = Localization.GetString("beholder_neutralized");
		private static string m_leftText = Localization.GetString("beholder_left");

		/// <summary>
		/// AlignWords fits each text line into a box of this width and the height given below for
		/// that line.
		/// </summary>
		private static float TEXT_WIDTH = 220f;
		private static float TITLE_HEIGHT = 45f;
		private static float MESSAGE_HEIGHT = 35f;
		private static float SCORE_HEIGHT = 25f;
	
		#endregion
	#endregion
	#region Internal members
		#region Srtuct and properities

		/// <summary>
		/// Once the standard game is complete, a separate score key and the total of 25 are used.
		/// The second run therefore counts on its own key against the smaller target.
		/// </summary>
		private static int BeholdersQuantity { get { return GameState.Has("STANDART_GAME_HAS_COMPLETE") ? c_beholders_quantity_CE : c_beholders_quantity; } }
		private static string ScoreStateName { get { return GameState.Has("STANDART_GAME_HAS_COMPLETE") ? "beholder_score_CE" : "beholder_score"; } }
			
		#endregion
		#region Methods

		/// <summary>
		///		Добавляем в состояниие бехолдера
		/// </summary>
		public static void AddBeholderEye(string levelId, int number, ActiveZone zoneEyeHide, CompositionSequence animHide, CompositionSequence animCome, ActiveZone zoneEyeIdle, CompositionSequence animIdle)
		{
			// Zoom scenes flagged with _is_fs_zoom use their full id as the level key. Other ids
			// keep only the part before the first underscore, so "12_room" is counted under "12".
			string levelNumber;
			if(GameState.Has(levelId+"_is_fs_zoom"))
			{
				levelNumber = levelId; // Для фон-сет зумов
			}
			else
			{
				levelNumber = levelId.Split('_')[0]; // Остальные уровни
			}

			// Builds the panel on first use, so the click handlers below have texts to write to.
			CreateBeholderTable();

			// An eye that was already collected only has its parts hidden (else branch). Otherwise
			// show_big_beholder_ decides which stage is restored.
			if(!GameState.Has("find_beholder_"+number))
			{
				zoneEyeIdle.cursor = Cursor.Type.HandAnimated;

				animCome.StopAndHide();
				// If the eye was revealed before a scene rebuild, the small eye and its zone are
				// removed and the idle stage is left as it is. Otherwise the idle stage stays
				// hidden until the first click.
				if(GameState.Has("show_big_beholder_"+number))
				{
					zoneEyeHide.Hide();
					animHide.StopAndHide();
				}
				else
				{
					zoneEyeIdle.Hide();
					animIdle.StopAndHide();
				}

				// First click: saves the reveal, zooms the scene out and plays a randomly numbered
				// beholder sound. It then chains come to idle through onFinish, so the idle zone
				// becomes clickable only after the come animation ends.
				zoneEyeHide.onMouseClick = (MouseResponder a) =>
				{
					zoneEyeHide.Hide();
					GameState.Set("show_big_beholder_"+number, true);
					ZoomOutScene(animCome.duration);
					animHide.StopAndHide();
					AudioSystem.PlaySound("beholder/"+Randomizer.Int(1, 8), false);
					animCome.ShowAndPlay();
					animCome.onFinish = (CompositionSequence b) =>
					{
						animCome.Hide();
						animIdle.ShowAndPlay();
						zoneEyeIdle.Show();
					};
				};

				// Second click: marks the eye found first, so a rebuilt scene takes the hidden
				// branch. It then raises the per-level counter, which is stored as a float (0
				// becomes 1 on the first find).
				zoneEyeIdle.onMouseClick = (MouseResponder a) =>
				{
					GameState.Set("find_beholder_"+number, true);
					zoneEyeIdle.Hide();
					animIdle.Stop();

					int foundInLevel = (int)(float)GameState.Get("found_level_"+levelNumber+"_beholders", 0f);
					foundInLevel++;
					GameState.Set("found_level_"+levelNumber+"_beholders", (float)foundInLevel);

					SetNewBeholderScore(levelNumber);
					// SetNewBeholderScore has to run before this call, because it sets
					// m_checkComplete, which ShowBeholderTable reads to choose the completion
					// animation.
					ShowBeholderTable(0.75f);
					AudioSystem.PlaySound("common/take_eye");
					
					ToolFoundScreen.FlyToPanel(animIdle, 1, new Vector3(105f+UI.leftSide, 562, -6505), null);
				};
			}
			else
			{
				// Collected eye: every part stays hidden and no click handlers are attached.
				zoneEyeHide.Hide();
				animHide.StopAndHide();
				zoneEyeIdle.Hide();
				animCome.StopAndHide();
				if(animIdle) animIdle.StopAndHide();
			}
		}
		
		/// <summary>
		/// Same two-stage flow for frame-sheet sprites. Here the idle click also adds time to the
		/// timer panel.
		/// </summary>
		public static void AddBeholderEye(string levelId, int number, ActiveZone zoneEyeHide, Sprite animHide, Sprite animCome, ActiveZone zoneEyeIdle, Sprite animIdle)
		{
			string levelNumber;
			if(GameState.Has(levelId+"_is_fs_zoom"))
			{
				levelNumber = levelId; // Для фон-сет зумов
			}
			else
			{
				levelNumber = levelId.Split('_')[0]; // Остальные уровни
			}

			CreateBeholderTable();

			if(!GameState.Has("find_beholder_"+number))
			{
				zoneEyeIdle.cursor = Cursor.Type.HandAnimated;

				// Прячем анимацию
				animCome.Hide();
				if(GameState.Has("show_big_beholder_"+number))
				{
					// Если большой глаз уже выплыл, то останавливаем и прячем маленький первый кадр, показываем и играем полноэкранную idle
					zoneEyeHide.Hide();
					animHide.Hide();
					animIdle.PlayAnimation(ChangeType.StartToEndCycled);
				}
				else
				{
					// Иначе ничего больше не трогаем и ждем клика
					zoneEyeIdle.Hide();
					animIdle.Hide();
					// The small eye loops while it waits for the first click.
					animHide.PlayAnimation(ChangeType.StartToEndCycled);
				}

				zoneEyeHide.onMouseClick = (MouseResponder a) => 
				{
					// При клике на глаз из "глаза" выпывает большой глаз и проигрывает свое анимацию начала -
					// "Теневой" лаз пропадает, зависит прорзрачности осталтаных
					zoneEyeHide.Hide();
					GameState.Set("show_big_beholder_"+number, true);
					// framesCount divided by FPS gives the come animation length in seconds; for
					// example, 30 frames at 15 FPS is 2 s.
					ZoomOutScene(animCome.framesCount/animCome.FPS);
					animHide.StopAnimation();
					animHide.Hide();
					AudioSystem.PlaySound("beholder/"+Randomizer.Int(1, 8), false);
					animCome.Show();
					animCome.PlayAnimation(ChangeType.StartToEnd).onFinish =new System.Action(() => 
					{
						// после проигрывнаия выключаем анимацию выплывания, включаем анимацию по умолчанию и включаем зону идле
						animCome.Hide();
						animIdle.Show();
						animIdle.PlayAnimation(ChangeType.StartToEndCycled);
						zoneEyeIdle.Show();
					});
				};
				
				// Клик на зону "основного глаза"
				zoneEyeIdle.onMouseClick = (MouseResponder a) =>
				{
					// Записываем в состояние, что нашли бехолдер
					GameState.Set("find_beholder_"+number, true);
					zoneEyeIdle.Hide();
					animIdle.StopAnimation();
					
					// The counter is saved as a float. The double cast reads it back as an int, so
					// 2.0 becomes 2, and 3.0 is saved back.
					int foundInLevel = (int)(float)GameState.Get("found_level_"+levelNumber+"_beholders", 0f);
					foundInLevel++;
					GameState.Set("found_level_"+levelNumber+"_beholders", (float)foundInLevel);
					
					// Обновляем данные на поп-ап (кол-во найденных, кол-во оставшихся, название строчек)
					SetNewBeholderScore(levelNumber);

					ShowBeholderTable(0.75f);
					// Each find adds 15 s to the timer. Finishing the level's last eye adds
					// another 60 s, for 75 s in total on that click, in one call: a second AddTime
					// would be dropped while the first one's animation runs.
					// This must come after SetNewBeholderScore, which has already raised the found
					// count that CheckLevelCompleted compares.
					GenericPanel<TimerScale>.instance.AddTime(CheckLevelCompleted(levelNumber) ? 75f : 15f);

					AudioSystem.PlaySound("common/take_eye");
					
					ToolFoundScreen.FlyToPanel(animIdle, 1, new Vector3(105f+UI.leftSide, 890, -6505), null);
				};
			}
			else
			{
				zoneEyeHide.Hide();
				animHide.Hide();
				zoneEyeIdle.Hide();
				animCome.Hide();
				if(animIdle) animIdle.Hide();
			}
		}
		
		/// <summary>
		/// Acts only when the top of the screen stack is a Scene. Other screens, or a null top, are
		/// left alone.
		/// </summary>
		private static void ZoomOutScene(float waitToUnlock)
		{
			Screen screen = App.screenStack.Top();
			if(screen != null && screen is Scene)
			{
				(screen as Scene).ZoomOut(true);
			}
		}
		
		/// <summary>
		/// Registers a level's eye total and refreshes all three panel lines for that level. It
		/// also decides from the current found count whether the side button is shown.
		/// </summary>
		public static void SetLevelBeholdersCount(string levelId, int beholdersCount)
		{
			string levelName;
			if(GameState.Has(levelId+"_is_fs_zoom"))
			{
				levelName = levelId; // Для фон-сет зумов
			}
			else
			{
				levelName = levelId.Split('_')[0]; // Остальные уровни
			}

			CreateBeholderTable();

			// Completion is checked before the total below is written, so it compares against the
			// total stored on an earlier call. On a first visit that stored total is 0, and
			// CheckLevelCompleted returns false.
			if(CheckLevelCompleted(levelName))
			{
				HideButton();
				m_buttonAvailable = false;
			}
			else
			{
				ShowButton();
				m_buttonAvailable = true;
			}

			// Stored as a float, like every counter here; SetNewBeholderScore and
			// CheckLevelCompleted read it back.
			GameState.Set("level_"+levelName+"_beholders", (float)beholdersCount);
			
			m_textTitle.text = m_titleText;
			m_textTitle.AlignWords(TEXT_WIDTH, TITLE_HEIGHT);
			
			int foudnInLevel		= (int)(float)GameState.Get("found_level_"+levelName+"_beholders", 0f);
			// For example, 3 found of 7 gives "3 / 7 " followed by the localized neutralized text.
			m_textMessage.text		= ""+foudnInLevel+" / "+(beholdersCount)+" "+m_neutralizedText;
			m_textMessage.AlignWords(TEXT_WIDTH, MESSAGE_HEIGHT);
			
			int foundStandardInLevel= (int)(float)GameState.Get(ScoreStateName, 0f);
			// Remaining eyes are the game-wide total minus the game-wide score; for example, 100 −
			// 42 gives 58 in the standard game.
			m_textScore.text		= ""+(BeholdersQuantity - foundStandardInLevel)+" "+m_leftText;
			m_textScore.AlignWords(TEXT_WIDTH, SCORE_HEIGHT);
		}
		
		/// <summary>
		/// Over the given number of seconds, slides the button off to the left and the window into
		/// view. It also shows the full-screen close zone, so a click anywhere hides the panel
		/// before the timer does.
		/// </summary>
		private static void ShowBeholderTable(float time)
		{
			if(m_beholderTable != null)
			{
				m_zoneClose.Show();
				
				if(App.isPhone)
				{
					m_showButton.MoveTo(new Vector3(UI.leftSide-40, 890f), time);
					m_tableWindow.MoveTo(new Vector3(UI.leftSide+320, 890f), time);
				}
				else
				{
					m_showButton.MoveTo(new Vector3(UI.leftSide-400, 890f), time);
					m_tableWindow.MoveTo(new Vector3(UI.leftSide+200, 890f), time);
				}

				// A new open cancels the timers of the earlier one, so the panel closes 3 s after the
				// last open.
				foreach (Timer oldTimer in m_beholderTable.GetComponents<Timer>())
					oldTimer.Destroy();
				Timer eyeAnim = m_beholderTable.AddComponent<Timer>();
				// Clearing the flag here means only the open that follows the last find plays the
				// check animation. The button is hidden because nothing is left to find.
				if(m_checkComplete)
				{
					m_checkComplete = false;
					HideButton();
					m_buttonAvailable = false;
					PlayCompletedAnimation(time);
				}
				else
				{
					// Fires 0.25 s after the slide finishes.
					eyeAnim.Init(time+0.25f, (Timer tmr) =>
					{
						// если это покза первого бехолдера, показывем обучение, покза удефа
						if(!GameState.Has("beholder_first_find"))
						{
							GameState.Set("beholder_first_find", true);
							// One-time tutorial eye: a 35-frame sheet laid out 5 by 7, placed over
							// the panel eye (local z -2 against -1) and destroyed when its single
							// pass ends.
							Sprite tempEye = Sprite.Create("temp_eye", Shader.Find("vexillum/Sprites/Normal"), SubstituteHDTextures.ResourcesLoad("beholder/texture/load_eye_[01-35]"));
							tempEye.framesCount = 35;
							tempEye.FPS = 24f;
							tempEye.transform.parent = m_tableWindow.transform;
							
							tempEye.autoPlayType = ChangeType.None;
							tempEye.colsCount= 5;
							tempEye.rowsCount= 7;
							tempEye.width = 127;
							tempEye.height = 110;
							tempEye.HotSpotToCenter();
							tempEye.Resize();
							
							tempEye.transform.localPosition	= new Vector3(-100f, 2f, -2f);
							tempEye.transform.localScale	= Vector3.one;
							
							tempEye.PlayAnimation(ChangeType.StartToEnd).onFinish = () => 
							{ tempEye.Destroy(); };
						}
						else
						{
							// Every later find plays the panel eye's blink once.
							m_tableEye.PlayAnimation(ChangeType.StartToEnd);
						}
					});
				}

				// Both the close zone and this timer call HideBeholderTable, so one open can reach
				// it twice.
				Timer closeTimer = m_beholderTable.AddComponent<Timer>();
				closeTimer.Init(3f, (Timer tmr) =>
				{
					HideBeholderTable();
				});
			}
		}
		
		/// <summary>
		/// Reverses the open moves over 0.5 s on each device layout, then runs the achievement
		/// check against the current score.
		/// </summary>
		private static void HideBeholderTable()
		{
			if(m_beholderTable != null)
			{
				m_zoneClose.Hide();
				
				if(App.isPhone)
				{
					m_showButton.MoveTo(new Vector3(UI.leftSide+26, 890f), 0.5f);
					m_tableWindow.MoveTo(new Vector3(UI.leftSide-320, 890f), 0.5f);
				}
				else
				{
					m_showButton.MoveTo(new Vector3(UI.leftSide+15, 890f), 0.5f);
					m_tableWindow.MoveTo(new Vector3(UI.leftSide-600, 890f), 0.5f);
				}
				
				ShowAchievementsIfNeeded();
			}
		}
		
		/// <summary>
		/// Achievement parts fire on exact score values. In the standard game that is 25, 50 and
		/// 100; after completion it is 25 on the separate score key.
		/// </summary>
		private static void ShowAchievementsIfNeeded()
		{
			int foundStandardInLevel = (int)(float)GameState.Get(ScoreStateName, 0f);
			if(!GameState.Has("STANDART_GAME_HAS_COMPLETE"))
			{
				if(foundStandardInLevel == c_beholders_quantity_CE) AchievementsScreen.FindNewAchievementPart(3);
				if(foundStandardInLevel == 50) AchievementsScreen.FindNewAchievementPart(4, 1);
				if(foundStandardInLevel == c_beholders_quantity) AchievementsScreen.FindNewAchievementPart(5);
			}else{
				if(foundStandardInLevel == c_beholders_quantity_CE) AchievementsScreen.FindNewAchievementPart(8);
			}
		}
		
		/// <summary>
		/// Counts found flags for every number from "from" to "to" inclusive, so 1..5 needs five
		/// flags. An empty range such as 5..4 expects 0 and returns true.
		/// </summary>
		private static bool IsAllFindInRange(int from, int to)
		{
			int count = 0;
			for(int i=from; i<=to; i++)
				if(GameState.Has("find_beholder_"+i)) count ++;
			
			if(count == to-from+1) return true;
			return false;
		}
		
		/// <summary>
		/// Only ever hides the button. It does so for a level with no registered total, an id whose
		/// second part is "mg", or a completed level. The "mg" test reads the raw id, so the id has
		/// to contain an underscore.
		/// </summary>
		public static void HideButtonIfUnused(string levelName)
		{
			string level;
			if(GameState.Has(levelName+"_is_fs_zoom"))
			{
				level = levelName; // Для фон-сет зумов
			}
			else
			{
				level = levelName.Split('_')[0]; // Остальные уровни
			}

			if(m_showButton != null)
			{
				if(!GameState.Has("level_"+level+"_beholders") || levelName.Split('_')[1] == "mg" || CheckLevelCompleted(level))
				{
					HideButton();
					m_buttonAvailable = false;
				}
			}
		}
		
		/// <summary>
		/// Does nothing before the panel exists or once the level is done, so a completed level's
		/// button stays hidden.
		/// </summary>
		public static void HideButtonIfNeeded()
		{
			if(m_showButton != null)
			if(m_buttonAvailable)
				HideButton();
		}
		
		public static void ShowButtonIfNeeded()
		{
			if(m_showButton != null)
			if(m_buttonAvailable)
				ShowButton();
		}
		
		/// <summary>
		/// Each device uses its own off-screen and on-screen x, measured from UI.leftSide.
		/// </summary>
		private static void HideButton()
		{	
			m_showButton.x = UI.leftSide + (App.isPhone ? -40 : -500);
			m_showButton.Hide();
		}
		
		private static void ShowButton()
		{
			m_showButton.x = UI.leftSide + (App.isPhone ? 26 : 15);
			m_showButton.Show();
			// Until the first find, the button is shown but parked off-screen.
			if(!GameState.Has("beholder_first_find"))
			{
				m_showButton.x = UI.leftSide-500;
				if(App.isPhone)
					m_showButton.x = UI.leftSide-40;
			}
		}
		
		/// <summary>
		/// Runs after the per-level counter has been raised. It refreshes the count line and adds
		/// one to the game-wide score. When found equals the level total (for example 7 / 7), it
		/// switches the title to the done text and flags completion.
		/// </summary>
		private static void SetNewBeholderScore(string levelNumber)
		{
			int beholdersCount	= (int)(float)GameState.Get("level_"+levelNumber+"_beholders", 0f);
			
			int foudnInLevel	= (int)(float)GameState.Get("found_level_"+levelNumber+"_beholders", 0f);
			m_textMessage.text	= ""+foudnInLevel+" / "+(beholdersCount)+" "+m_neutralizedText;
			m_textMessage.AlignWords(TEXT_WIDTH, MESSAGE_HEIGHT);
			
			int foundStandardInLevel = (int)(float)GameState.Get(ScoreStateName, 0f);
			// Pre-increment: the new value is both saved and used for the remaining line below.
			GameState.Set(ScoreStateName, (float)(++foundStandardInLevel));
			if(beholdersCount == foudnInLevel)
			{
				m_checkComplete = true;
				m_textTitle.text = Localization.GetString("beholder_done");
			}
			else
			{
				m_textTitle.text = m_titleText;
			}
			m_textTitle.AlignWords(TEXT_WIDTH, TITLE_HEIGHT);
			
			m_textScore.text = ""+(BeholdersQuantity - foundStandardInLevel)+" "+m_leftText;
			m_textScore.AlignWords(TEXT_WIDTH, SCORE_HEIGHT);
		}
		
		/// <summary>
		/// On a fresh game state the flag is absent, so any panel left over from earlier state is
		/// destroyed and rebuilt. After that the existing panel is reused for as long as it exists.
		/// </summary>
		private static void CreateBeholderTable()
		{
			if(!GameState.Has("beholder_table_created"))
			{
				GameState.Set("beholder_table_created", true);
				if(m_beholderTable != null)
				{
					GameObject.Destroy(m_beholderTable);
					m_beholderTable = null;
				}
			}
			
			if(m_beholderTable == null)
			{
				m_beholderTable = new GameObject("beholder_table");
				// The root sits at z -6500; its children are layered with small negative local z
				// offsets.
				m_beholderTable.transform.position = new Vector3(0f,0f,-6500f);
				
				m_tableWindow = Sprite.Create("window", Shader.Find("vexillum/Sprites/Normal"),
				                              SubstituteHDTextures.ResourcesLoad("beholder/texture/window"), new Vector2(372,132));
				m_tableWindow.transform.parent			= m_beholderTable.transform;
				m_tableWindow.HotSpotToCenter();
				// The window starts off-screen to the left, and Show and HideBeholderTable slide
				// it in and out.
				m_tableWindow.transform.localPosition	= new Vector3(UI.leftSide-500, 890f, -5f);
				m_tableWindow.ignoreMouse				= true;

				m_tableEye = Sprite.Create("eye", Shader.Find("vexillum/Sprites/Normal"),
				                           SubstituteHDTextures.ResourcesLoad("beholder/texture/eye_blink_[16-35]"));
				// Twenty blink frames, numbered 16 to 35, in a 4 by 5 sheet. They play only when
				// ShowBeholderTable starts them.
				m_tableEye.framesCount = 20;
				m_tableEye.FPS = 30f;
				m_tableEye.transform.parent = m_tableWindow.transform;
				
				m_tableEye.autoPlayType = ChangeType.None;
				m_tableEye.colsCount= 4;
				m_tableEye.rowsCount= 5;
				m_tableEye.width = 127;
				m_tableEye.height = 110;
				m_tableEye.HotSpotToCenter();
				m_tableEye.Resize();

				m_tableEye.transform.localPosition	= new Vector3(-100f, 2f, -1f);
				m_tableEye.transform.localScale		= Vector3.one;
				m_tableEye.ignoreMouse				= true;

				GameObject objTitle = new GameObject("text_title");
				objTitle.transform.parent = m_tableWindow.transform;
				objTitle.transform.localPosition = new Vector3(60, 24, -2);
				objTitle.transform.localScale = Vector3.one;
				m_textTitle = objTitle.AddComponent<TextMesh>();
				m_textTitle.font = Resources.Load("gui/font/nrkis") as Font;
				m_textTitle.anchor = TextAnchor.MiddleCenter;
				m_textTitle.alignment = TextAlignment.Center;
				m_textTitle.characterSize = 7f;
				m_textTitle.lineSpacing = 1f;
				MeshRenderer rendererTitle = objTitle.GetComponent<MeshRenderer>();
				rendererTitle.castShadows = true;
				rendererTitle.receiveShadows = true;
				rendererTitle.material = m_textTitle.font.material;
				rendererTitle.material.color = new Color32(255,255,255,255);
				m_textTitle.AlignWords(TEXT_WIDTH, TITLE_HEIGHT);
				
				GameObject objMsg = new GameObject("text_message");
				objMsg.transform.parent = m_tableWindow.transform;
				objMsg.transform.localPosition = new Vector3(60, -8, -3);
				objMsg.transform.localScale = Vector3.one;
				m_textMessage = objMsg.AddComponent<TextMesh>();
				m_textMessage.font = Resources.Load("gui/font/nrkis") as Font;
				m_textMessage.anchor = TextAnchor.MiddleCenter;
				m_textMessage.alignment = TextAlignment.Center;
				m_textMessage.characterSize = 5f;
				m_textMessage.lineSpacing = 0.8f;
				MeshRenderer rendererMsg = objMsg.GetComponent<MeshRenderer>();
				rendererMsg.castShadows = true;
				rendererMsg.receiveShadows = true;
				rendererMsg.material = m_textMessage.font.material;
				rendererMsg.material.color = new Color32(200,200,200,255);
				m_textMessage.AlignWords(TEXT_WIDTH, MESSAGE_HEIGHT);
				
				GameObject objScore = new GameObject("text_score");
				objScore.transform.parent = m_tableWindow.transform;
				objScore.transform.localPosition = new Vector3(60, -36, -4);
				objScore.transform.localScale = Vector3.one;
				m_textScore = objScore.AddComponent<TextMesh>();
				m_textScore.font = Resources.Load("gui/font/nrkis") as Font;
				m_textScore.anchor = TextAnchor.MiddleCenter;
				m_textScore.alignment = TextAlignment.Center;
				m_textScore.characterSize = 5f;
				m_textScore.lineSpacing = 0.75f;
				MeshRenderer rendererScore = objScore.GetComponent<MeshRenderer>();
				rendererScore.castShadows = true;
				rendererScore.receiveShadows = true;
				rendererScore.material = m_textScore.font.material;
				rendererScore.material.color = new Color32(200,200,200,255);
				m_textScore.AlignWords(TEXT_WIDTH, SCORE_HEIGHT);

				if(App.isPhone)
				{
					m_tableWindow.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
					m_tableWindow.transform.localPosition = new Vector3(UI.leftSide-320, 890f, -5f);
				}

				GameObject objClose = new GameObject("zone_close");
				objClose.transform.parent = m_beholderTable.transform;
				objClose.transform.localPosition = new Vector3(512, 384, -1);
				m_zoneClose = objClose.AddComponent<ActiveZone>();
				BoxCollider box = objClose.AddComponent<BoxCollider>();
				// The close zone covers the whole screen and is shown only while the panel is
				// open.
				box.size = new Vector3(App.ScreenWidth, App.ScreenHeight);
				m_zoneClose.onMouseClick = (MouseResponder a) =>
				{
					HideBeholderTable();
				};
				m_zoneClose.Hide();

				m_showButton = Button.Create("show_button", Shader.Find("vexillum/Sprites/Normal"),
				                             SubstituteHDTextures.ResourcesLoad("beholder/texture/show_button"), new Vector2(40,66));
				m_showButton.transform.parent = m_beholderTable.transform;
				m_showButton.HotSpotToCenter();
				m_showButton.Resize();

				m_showButton.transform.localPosition = new Vector3(UI.leftSide+15, 890f, -4f);
				m_showButton.MouseEnterSound = "common/button_enter";
				m_showButton.MouseClickSound = "common/button_click";

				m_showButton.collider.enabled = false;
				m_showButton.collider.enabled = true;

				m_showButton.onMouseClick = (MouseResponder a) =>
				{
					ShowBeholderTable(0.5f);
				};

				// On phones the button and window are scaled by 1.7 and use phone-specific x
				// offsets.
				if(App.isPhone)
				{
					m_showButton.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
					m_showButton.transform.localPosition = new Vector3(UI.leftSide+26, 890f, -4f);
				}

				// покза удефа
				if(!GameState.Has("beholder_first_find"))
				{
					// The same off-screen parking before the first find that ShowButton applies.
					m_showButton.x = UI.leftSide-500;
					if(App.isPhone)
						m_showButton.x = UI.leftSide-40;
				}
			}
		}

		/// <summary>
		/// A level with no stored total never counts as done: 0 of 0 returns false, while 5 of 5
		/// returns true.
		/// </summary>
		private static bool CheckLevelCompleted(string levelNumber)
		{
			int beholdersCount	= (int)(float)GameState.Get("level_"+levelNumber+"_beholders", 0f);
			int foudnInLevel	= (int)(float)GameState.Get("found_level_"+levelNumber+"_beholders", 0f);
			
			if(beholdersCount != 0 && beholdersCount == foudnInLevel)
				return true;
			
			return false;
		}

		/// <summary>
		/// Places a fresh check composition at the panel eye's local spot. The static eye is hidden
		/// when the slide ends and restored when the sequence finishes, and the composition is then
		/// destroyed.
		/// </summary>
		private static void PlayCompletedAnimation(float time)
		{
			CompositionSequence sequence = CreateCompositionCheck();
			sequence.name = "animation_completed";
			sequence.transform.parent = m_tableWindow.transform;
			sequence.hotSpot = new Vector2(sequence.width/2f, sequence.height/2f);
			sequence.pos = new Vector2(-100, 2);
			sequence.transform.localScale = Vector3.one;
			sequence.z = -2;
			sequence.manualUpdate = false;

			Timer blinkTimer = m_beholderTable.AddComponent<Timer>();
			blinkTimer.Init(time, (Timer tmr) =>
			{
				m_tableEye.Hide();
				AudioSystem.PlaySound("beholder/beholder_done");
			});

			sequence.PlayAt(time);
			sequence.onFinish = (CompositionSequence a) =>
			{
				m_tableEye.Show();
				GameObject.Destroy(sequence.gameObject);
			};
		}

		/// <summary>
		/// Builds a non-looping 2.333 s composition with four timed layers. The last loading-eye
		/// frame shows from 0 to 0.2 s, a 50-frame completion eye runs from 0.2 to 1.867 s, and its
		/// last frame then holds to the end. A green glow fades 0 to 1 to 0 between 1.133 and 1.867
		/// s.
		/// </summary>
		public static CompositionSequence CreateCompositionCheck()
		{
			#region Properities
			CompositionSequence composition = CompositionSequence.Create();
			
			float ANIM_DURATION = 2333f / 1000f;
			float cool_offset = -1f;
			//declare compo properities
			composition.duration = ANIM_DURATION;
			composition.width = 1024f;
			composition.height = 768f;
			composition.cyclic = false;
			CompositionElement element = null;
			Animator animator;
			#endregion
			// EYE COMPLIT N_4
			#region eye_complite_00_49
			element = CompositionElement.Create("beholder/texture/eye_complite_[00-49]");
			element.name = "eye_complite_00_49_4";
			element.transform.parent = composition.transform;
			element.z = cool_offset;
			//synch z info
			cool_offset -= (element.GetObjects<CompositionElement>(true).Count + 1);
			element.framesCount = 50;
			element.autoPlayType = ChangeType.StartToEndCycled;
			element.FPS = 30;
			element.colsCount = 7;
			element.rowsCount = 8;
			element.width = 128;
			element.height = 110;
			element.hotSpot = new Vector2(64,55);
			element.Resize();
			element.pos = new Vector2(0,0);
			animator = element.gameObject.GetComponent<Animator>();
			animator.SetLifeTime(0.2f, 1.867f);
			animator.Play();
			
			#endregion
			// EYE COMPLIT N_3
			#region eye_complite_49
			element = CompositionElement.Create("beholder/texture/eye_complite_49", new Vector2(128,110));
			element.name = "eye_complite_49_3";
			element.transform.parent = composition.transform;
			element.z = cool_offset;
			//synch z info
			cool_offset -= (element.GetObjects<CompositionElement>(true).Count + 1);
			element.hotSpot = new Vector2(64,55);
			element.Resize();
			element.pos = new Vector2(0,0);
			animator = element.gameObject.GetComponent<Animator>();
			animator.SetLifeTime(1.867f, ANIM_DURATION);
			animator.Play();
			
			#endregion
			// EYE COMPLIT N_2
			#region load_eye_35
			element = CompositionElement.Create("beholder/texture/load_eye_35", new Vector2(127,110));
			element.name = "load_eye_35_2";
			element.transform.parent = composition.transform;
			element.z = cool_offset;
			//synch z info
			cool_offset -= (element.GetObjects<CompositionElement>(true).Count + 1);
			element.hotSpot = new Vector2(63.5f,55);
			element.Resize();
			element.pos = new Vector2(-0.5f,0);
			animator = element.gameObject.GetComponent<Animator>();
			animator.SetLifeTime(0, 0.2f);
			animator.Play();
			
			#endregion
			// EYE COMPLIT N_1
			#region ligth_glow_green
			element = CompositionElement.Create("beholder/texture/ligth_glow_green", new Vector2(40,40));
			element.name = "ligth_glow_green_1";
			element.transform.parent = composition.transform;
			element.z = cool_offset;
			//synch z info
			cool_offset -= (element.GetObjects<CompositionElement>(true).Count + 1);

			// The additive shader makes the glow brighten whatever is drawn beneath it.
			element.renderer.sharedMaterial.shader = Shader.Find("vexillum/Sprites/Additive");
			element.hotSpot = new Vector2(20,20);
			element.Resize();
			element.pos = new Vector2(-4.25f,0.75f);
			element.scale = new Vector2(2.925f,2.925f);
			element.opacity = 0; 
			animator = element.gameObject.GetComponent<Animator>();
			animator.SetLifeTime(1.133f, 1.867f);
			animator.SetKey(Animator.Trace.Opacity, 1.133f, 0);
			animator.SetKey(Animator.Trace.Opacity, 1.533f, 1);
			animator.SetKey(Animator.Trace.Opacity, 1.867f, 0);
			animator.Play();
			
			#endregion

			return composition;
		}
		#endregion
	#endregion

	/// <summary>
	/// Reads the same find_beholder_ flag that the idle click sets.
	/// </summary>
	public static bool IsFindBeholder(int number)
	{
		return GameState.Has("find_beholder_"+number);
	}
}
