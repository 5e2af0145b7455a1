/*
 * Drives an extras screen with three modes: concept art, wallpapers and music. Mode buttons call
 * ChangeState, which shows one image viewer or the music player, picks the matching action buttons
 * and records which viewer Prev and Next act on. RecastButtons then enables or disables Prev and
 * Next from that viewer's index or from the track index. Copy puts the shown concept image into
 * the user's Pictures folder, and Set writes Windows registry values and calls
 * SystemParametersInfo to apply a wallpaper.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using UnityEngine;
using System.DoubletonBase;
using System.IO;
using System.Text;

public class BonusGameplayScreen : Screen
{
	[DllImport("user32.dll", EntryPoint = "SystemParametersInfo", CharSet = CharSet.Auto)]
	static extern int SystemParametersInfo(UInt32 uiAction
		, UInt32 uiParam
		, string pvParam
		, UInt32 fWinIni);

	[SerializeField] private TextButton m_btnMusic;
	[SerializeField] private TextButton m_btnHome;
	[SerializeField] private TextButton m_btnConceptArt;
	[SerializeField] private TextButton m_btnWallpaters;

	[SerializeField] private TextButton m_btnCopy;
	[SerializeField] private TextButton m_btnSet1;

	[SerializeField] private Button m_btnPlay;
	[SerializeField] private Button m_btnPause;

	[SerializeField] private ImageViewer m_imageConceptViewer;
	[SerializeField] private ImageViewer m_imageWallpaperstViewer;
	[SerializeField] private ImageViewer m_imageScreensaversViewer;
	[SerializeField] private MusicPlayer m_musicPlayer;

	[SerializeField] private Button m_btnPrev;
	[SerializeField] private Button m_btnNext;

	/// <summary>
	/// Viewer that Prev/Next and RecastButtons act on. The Music state leaves it pointing at the
	/// last viewer shown, so navigation code checks whether the music player is active before using
	/// it.
	/// </summary>
	private ImageViewer m_currentViewer;

	static uint SPI_SETDESKWALLPAPER = 0x14;//Get in winuser.h
	static uint SPIF_UPDATEINIFILE = 0x1;

	private ExtrasMenuState m_currentState = ExtrasMenuState.ConceptArt;

	private enum ExtrasMenuState
	{
		Music,
		ConceptArt,
		Wallpapers
	}
	
	/// <summary>
	/// Builds the ConceptArt layout that m_currentState starts in, so the screen opens correctly
	/// without a ChangeState call. Unity runs this before Start, where RecastButtons reads
	/// m_currentViewer.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		AudioSystem.StopMusic();
		m_currentViewer = m_imageConceptViewer;
		m_imageWallpaperstViewer.gameObject.SetActive(false);
		m_musicPlayer.gameObject.SetActive(false);
		m_btnSet1.Hide();
		m_btnPlay.Hide();
		m_btnPause.Hide();
	}
	
	public override void Start()
	{
		base.Start();
		IngamePanel.Hide();
		m_btnMusic.onMouseClick += delegate(MouseResponder responder)
		{
			ChangeState(ExtrasMenuState.Music);
		};
		m_btnConceptArt.onMouseClick += delegate(MouseResponder responder)
		{
			ChangeState(ExtrasMenuState.ConceptArt);
		};
		m_btnWallpaters.onMouseClick += delegate(MouseResponder responder)
		{
			ChangeState(ExtrasMenuState.Wallpapers);
		};
		m_btnHome.onMouseClick += delegate(MouseResponder responder)
		{
			App.LoadLevel("main_menu");
		};
						
		m_btnNext.onMouseClick += OnRightClick;
		m_btnPrev.onMouseClick += OnLeftClick;

		m_btnSet1.onMouseClick += OnSetWallpaperClick;
		m_btnCopy.onMouseClick += OnSaveClick;

		// Play and Pause swap visibility so only one of them shows.
		m_btnPlay.onMouseClick += delegate(MouseResponder a)
		{
			m_musicPlayer.PlayTrack();
			m_btnPlay.Hide();
			m_btnPause.Show();
		};
		
		m_btnPause.onMouseClick += delegate(MouseResponder a)
		{
			m_musicPlayer.StopTrack();
			m_btnPause.Hide();
			m_btnPlay.Show();
		};

		RecastButtons();
	}

	/// <summary>
	/// Copy shows only for concept art and Set only for wallpapers. Each viewer keeps its own
	/// index, so switching back returns to the last image shown, and RecastButtons rebuilds
	/// Prev/Next from that index.
	/// </summary>
	private void ChangeState(ExtrasMenuState state)
	{
		m_currentState = state;

		switch (state)
		{
			
		case ExtrasMenuState.ConceptArt:
			m_imageWallpaperstViewer.gameObject.SetActive(false);
			m_imageConceptViewer.gameObject.SetActive(true);
			m_musicPlayer.gameObject.SetActive(false);
			m_currentViewer = m_imageConceptViewer;
			m_btnSet1.Hide();
			m_btnCopy.Show();

			m_btnPlay.Hide();
			m_btnPause.Hide();
			break;

		case ExtrasMenuState.Wallpapers:
			m_imageWallpaperstViewer.gameObject.SetActive(true);
			m_imageConceptViewer.gameObject.SetActive(false);
			m_musicPlayer.gameObject.SetActive(false);
			m_currentViewer = m_imageWallpaperstViewer;
			m_btnSet1.Show();
			m_btnPlay.Hide();
			m_btnCopy.Hide();
			m_btnPause.Hide();
			break;

		case ExtrasMenuState.Music:
			m_imageWallpaperstViewer.gameObject.SetActive(false);
			m_imageConceptViewer.gameObject.SetActive(false);
			m_musicPlayer.gameObject.SetActive(true);
			m_btnSet1.Hide();
			m_btnCopy.Hide();
			m_btnPlay.Show();
			m_btnPause.Hide();
			break;
		}

		RecastButtons();
	}

	/// <summary>
	/// Images and music are handled in two blocks keyed on the music player's active state. Neither
	/// block changes that state, so only one runs per click. A step back always leaves a later
	/// item, so Next is re-enabled.
	/// </summary>
	private void OnLeftClick (MouseResponder m)
	{
		if (!m_musicPlayer.gameObject.activeSelf)
		{
			if (m_currentViewer.imageIndex == 0)
			{
				m_btnPrev.Disable();
			}

			// The viewer lowers its own index in OnLeftClick, but the music index is lowered here
			// before SwitchTrack.
			if (m_currentViewer.imageIndex > 0)
			{
				m_btnNext.Enable();
				m_currentViewer.OnLeftClick();
				if (m_currentViewer.imageIndex == 0)
				{
					m_btnPrev.Disable();
				}
			}
		}
		
		if (m_musicPlayer.gameObject.activeSelf)
		{
			if (m_musicPlayer.index == 0)
			{
				m_btnPrev.Disable();
			}
			if (m_musicPlayer.index > 0)
			{
				m_btnNext.Enable();
				m_musicPlayer.index--;
				m_musicPlayer.SwitchTrack();
				if (m_musicPlayer.index == 0)
				{
					m_btnPrev.Disable();
				}
			}
		}
	}

	/// <summary>
	/// Works toward the last item at length - 1. For example, with 5 images at index 3, one click
	/// moves to 4 and disables Next. ImageViewer.OnRightClick has no bounds check, so this guard
	/// keeps the index inside its array.
	/// </summary>
	private void OnRightClick (MouseResponder m)
	{
		if (!m_musicPlayer.gameObject.activeSelf)
		{
			if (m_currentViewer.imageIndex == m_currentViewer.imagesLength - 1)
			{
				m_btnNext.Disable();
			}
			if (m_currentViewer.imageIndex < m_currentViewer.imagesLength - 1)
			{
				m_btnPrev.Enable();
				m_currentViewer.OnRightClick();
				if (m_currentViewer.imageIndex == m_currentViewer.imagesLength - 1)
				{
					m_btnNext.Disable();
				}
			}
		}

		if (m_musicPlayer.gameObject.activeSelf)
		{
			if (m_musicPlayer.index == m_musicPlayer.tracksLength - 1)
			{
				m_btnNext.Disable();
			}
			if (m_musicPlayer.index < m_musicPlayer.tracksLength - 1)
			{
				m_btnPrev.Enable();
				m_musicPlayer.index++;
				m_musicPlayer.SwitchTrack();
				if (m_musicPlayer.index == m_musicPlayer.tracksLength - 1)
				{
					m_btnNext.Disable();
				}
			}
		}
	}

	/// <summary>
	/// In Music mode the music block overwrites both buttons, so the leftover viewer's index has no
	/// lasting effect.
	/// </summary>
	private void RecastButtons()
	{
		if (m_currentViewer.imageIndex == m_currentViewer.imagesLength - 1)
		{
			m_btnNext.Disable();
		}
		else
		{
			m_btnNext.Enable();
		}

		if (m_currentViewer.imageIndex == 0)
		{
			m_btnPrev.Disable();
		}
		else
		{
			m_btnPrev.Enable();
		}

		if (m_musicPlayer.gameObject.activeSelf)
		{
			if (m_musicPlayer.index == m_musicPlayer.tracksLength - 1)
			{
				m_btnNext.Disable();
			}
			else
			{
				m_btnNext.Enable();
			}
			if (m_musicPlayer.index == 0)
			{
				m_btnPrev.Disable();
			}
			else
			{
				m_btnPrev.Enable();
			}
		}
	}
	
	/// <summary>
	/// Copies the image into Pictures, overwriting a file of the same name, and shows the target
	/// path cropped to 35-character lines. Any exception, such as a missing source file or no
	/// loaded image, is only logged and no dialog appears.
	/// </summary>
	private void OnSaveClick(MouseResponder m)
	{
		try
		{
			Texture2D currentTexture = m_imageConceptViewer.CurrentImage.texture as Texture2D;

			string filename = string.Empty;

			filename += Application.dataPath + "/extra_data/concept_art/";

			string path = filename + currentTexture.name + ".jpg";

			// The platform's separator, which CropPath also splits on.
			string targetPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), currentTexture.name + ".jpg");

			System.IO.File.Copy(path, targetPath, true);

			targetPath = CropPath(targetPath, 35);
			
			MessageDialog.DoShow("message_dialog", Localization.GetString("SAVED_TO", "common") + "\n" + targetPath, null, 8f);

		}
		catch (Exception e)
		{
			LOG.Log(e.ToString());
		}
	}

	/// <summary>
	/// Breaks a path into lines at separators so each line stays under cropStep characters, for
	/// example a 50-character path with a separator at 30 becomes 31 characters, a newline, then
	/// the rest cropped recursively. A segment with no separator before cropStep is kept whole.
	/// </summary>
	private string CropPath(string path, int cropStep)
	{
		string splitSymbol = "/";
		// Only the platform's separator is used; on Windows, paths from Application.dataPath with
		// forward slashes are not split.
		splitSymbol = Path.DirectorySeparatorChar.ToString();

		// Paths of cropStep characters or fewer are returned unchanged, which ends the recursion.
		if (path.Length > cropStep)
		{
			int splitPos = path.IndexOf(splitSymbol);
			if (splitPos == -1)
				return path;
			// Moves splitPos to the last separator before cropStep. With cropStep 35 and
			// separators at 2, 20, 34 and 41, splitPos goes 2, 20, 34 and stops before 41, so the
			// first line is 35 characters. If the first separator is already at or past cropStep,
			// the loop is skipped and the split is made there.
			while (splitPos < cropStep)
			{
				int next = path.IndexOf(splitSymbol, splitPos + 1);
				if (next == -1) break;
				if (next < cropStep)
					splitPos = next;
				else
					break;
			}

			// The remainder is always shorter than the path, so the recursion ends.
			path = path.Substring(0, splitPos + 1) + "\n" + CropPath(path.Substring(splitPos + 1), cropStep);
		}

		return path;
	}
	
	/// <summary>
	/// Records the chosen video, the viewer's texture name plus .ogv, under current_scr in
	/// app.config in the profile save folder, written as ASCII.
	/// </summary>
	private void OnSetClick(MouseResponder m)
	{
		string sourceName = m_imageScreensaversViewer.CurrentImage.texture.name;
		
		string filename = string.Empty;
		
		filename += Application.dataPath + "/extra_data/screensaver/";
		
		SetScreenSaver(filename + "Namariel_Legends.scr");

		StringTable config = new StringTable();
		config.SetString("current_scr", sourceName + ".ogv");
		config.Save(Path.Combine(Profiles.GetSavePath(), "app.config"), true, Encoding.ASCII);

		MessageDialog.DoShow("message_dialog", Localization.GetString("SCREENSAVER_SET", "common"));
	}

	/// <summary>
	/// Both values go under HKEY_CURRENT_USER, so only the current user's settings change.
	/// </summary>
	private void SetScreenSaver(string filename)
	{
		Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\Desktop",                "SCRNSAVE.EXE",      filename);
		Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\Desktop",                "ScreenSaveActive",  "1");
	}

	/// <summary>
	/// Looks for a .bmp named after the shown texture and reports the result in a localized dialog.
	/// Unlike OnSaveClick, this method catches no exceptions.
	/// </summary>
	private void OnSetWallpaperClick(MouseResponder m)
	{
		Texture2D currentTexture = m_imageWallpaperstViewer.CurrentImage.texture as Texture2D;
		
		string filename = string.Empty;
		
		filename += Application.dataPath + "/extra_data/wallpapers/";

		if (SetWallpaper(filename + currentTexture.name + ".bmp"))
		{
			Debug.Log(Application.dataPath + "/extra_data/wallpapers/" + currentTexture.name + ".bmp");
			MessageDialog.DoShow("message_dialog", Localization.GetString("WALLPAPER_SET", "common"));
		}
		else
		{
			MessageDialog.DoShow("message_dialog", Localization.GetString("WALLPAPER_NOT_SET", "common"));
		}
	}

	/// <summary>
	/// The style values are written before SystemParametersInfo runs. SPIF_UPDATEINIFILE makes the
	/// call store the change in the user profile.
	/// </summary>
	bool SetWallpaper(string filename)
	{
		Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\Desktop",                "WallpaperStyle",    "2", RegistryValueKind.String);
		Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\Desktop",                "TileWallpaper",     "0", RegistryValueKind.String);

		SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, filename, SPIF_UPDATEINIFILE);

		return true;
	}
}
