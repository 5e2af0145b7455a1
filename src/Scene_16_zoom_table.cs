/*
 * Runs a zoom scene around Lora trapped in a jar, where one zone serves both as a dialogue trigger
 * and as the target for the thread tool. Applying the thread sets the rescued flag and swaps the
 * jar layers, with a movie when the task is not yet complete, and reveals the car part to find.
 * Until that flag is set, each click without a tool plays a scream animation together with a
 * subtitled voice line, then shows a tip from a rotating list and re-shows the zone. The scene
 * also registers a hidden eye and a link back down to the stairs location.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Scene_16_zoom_table : QuestScene
{

	[SerializeField] private ActiveZone m_PortalBack;

	[SerializeField] private ActiveZone m_zoneFindGlove;
	[SerializeField] private ActiveZone m_zoneApplyThread;
	[SerializeField] private ActiveZone m_zoneFindCarPart;

	[SerializeField] private CompositionSequence m_animLoraIdle;
	[SerializeField] private CompositionSequence m_animLoraScream;

	[SerializeField] private Sprite m_layerGlove;

	[SerializeField] private CompositionElement m_layerJarStand;
	[SerializeField] private CompositionElement m_layerJarLay;
	[SerializeField] private CompositionElement m_layerCarPart;

	[SerializeField] private CompositionElement m_beholder1hide;
	[SerializeField] private CompositionElement m_beholder1come;
	[SerializeField] private CompositionElement m_beholder1idle;

	[SerializeField] private ActiveZone m_zoneBeholder1hide;
	[SerializeField] private ActiveZone m_zoneBeholder1idle;

	private ShowTipInfo m_tipInfo;
	/// <summary>
	/// These tips are shown in turn, one after each dialogue, through m_tipInfo.GetNext.
	/// </summary>
	private string[] m_tips = new string[] { "16_zoom_table_lora_click", "16_zoom_table_lora_click1", "16_zoom_table_lora_click2" };
	private byte m_indexSubtitles;
	/// <summary>
	/// Each entry holds a subtitles file, a duration passed to PlayMovie and a voice name.
	/// m_indexSubtitles picks the entry used by the next click.
	/// </summary>
	private List<Triplet> m_subtitles = new List<Triplet>{
		new Triplet("16_lora_dialog_1.srt", 2.5f, "16/16_lora_banka_1"),
		new Triplet("16_lora_dialog_2.srt", 2.5f, "16/16_lora_banka_2"),
	};
	public override void Awake()
	{
		base.Awake();

		m_zoneFindCarPart.Hide();

		m_layerJarLay.Hide();
		m_layerCarPart.Hide();

		m_animLoraIdle.ShowAndPlay();
		m_animLoraScream.StopAndHide();
	}

	public override void Start()
	{
		base.Start();

		m_tipInfo = new ShowTipInfo(m_tips);
		
		Beholder.AddBeholderEye("16_tiny_stairs", 37, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);

		CreateLevelLink(m_PortalBack, "16_tiny_stairs", Cursor.Type.MoveDown);

		m_zoneApplyThread.onMouseClick += OnZoneLoraClick;

		AddFindToolTask("16_glove#1", m_layerGlove.gameObject, m_zoneFindGlove, (task) =>
		{

		});

		AddApplyToolTask("15_thread", m_zoneApplyThread, (task) =>
		{
			m_zoneApplyThread.Hide();
			GameState.Set("16_zoom_table_lora_rescued");

			// When the task is not yet complete, the rescue movie plays and the layers change once
			// it finishes. Otherwise the same end state is set at once, with no movie, sound or
			// tip.
			if (task.complete == false)
			{
				var m = PlayMovie("16_zoom_table_rescue_lora", 7.0f, () =>
				{
					PlaySound(m_sounds["16_osvobojdenie_laury_iz_banki"]);
				});

				m.onFinish += () =>
				{
					StopSound(m_sounds["16_osvobojdenie_laury_iz_banki"]);
					m_animLoraIdle.StopAndHide();
					m_layerJarStand.Hide();
					m_layerJarLay.Show();
					m_layerCarPart.Show();
					m_zoneFindCarPart.Show();
					ShowTip("16_tiny_stairs_after_movie_laura_free", true);
				};
			}
			else
			{
				m_animLoraIdle.StopAndHide();
				m_layerJarStand.Hide();
				m_layerJarLay.Show();
				m_layerCarPart.Show();
				m_zoneFindCarPart.Show();
			}
		}, false);

		AddFindToolTask("16_car_part", m_layerCarPart.gameObject, m_zoneFindCarPart, (task) =>
		{

		});
	}

	private void OnZoneLoraClick(MouseResponder mr)
	{
		// This zone is shared with the thread apply task, so a click made while holding any tool
		// is left to that task and does not start the dialogue.
		if (GenericPanel<InventoryPanel>.instance.activeTool != null)
		{
			return;
		}

		var zone = mr as ActiveZone;
		zone.Hide();

		m_animLoraIdle.StopAndHide();

		// The index wraps at click time. With two entries, the first click uses 0 and the second
		// uses 1; the third finds 2 and resets to 0.
		if (m_indexSubtitles >= m_subtitles.Count)
		{
			m_indexSubtitles = 0;
		}
		PlayAnimWithSound(m_animLoraScream, m_sounds["lora_scream"]).onFinish += (CompositionSequence a) =>
		{
			m_animLoraScream.Hide();
			m_animLoraIdle.ShowAndPlay();

			// Once the rescued flag is set, the zone stays hidden, which ends the dialogue clicks.
			if (GameState.Has("16_zoom_table_lora_rescued") == false)
			{
				zone.Show();
			}
		};

		var movie = PlayMovie("02_lora_dialogue", m_subtitles[m_indexSubtitles].duration, m_subtitles[m_indexSubtitles].subtitlesName, () =>
		{
			PlayVoice(m_subtitles[m_indexSubtitles].voiceName);
		});

		// The movie is made fully transparent so its picture does not show over the scene. The
		// skip button is set below to ignore parent opacity so that it stays visible.
		movie.gameObject.GetComponent<Sprite>().opacity = 0.0f;
		movie.onFinish += () =>
		{
			StopVoice(m_subtitles[m_indexSubtitles].voiceName);
			ShowTip(m_tipInfo.GetNext(), true);
			m_animLoraScream.Hide();
			m_animLoraIdle.ShowAndPlay();

			if (GameState.Has("16_zoom_table_lora_rescued") == false)
			{
				zone.Show();
			}

			// The index is raised only after StopVoice, so this handler stops the same voice that
			// the start callback played.
			m_indexSubtitles++;
		};

		if (movie is StandaloneMovie)
		{
			(movie as StandaloneMovie).skipButton.ignoreParentOpacity = true;
		}
		else if (movie is StandaloneWebMMovie)
		{
			(movie as StandaloneWebMMovie).skipButton.ignoreParentOpacity = true;
		}
	}
}
