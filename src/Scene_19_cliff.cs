/*
 * The cliff location shows the burning car with Tim stuck by it. Start registers three beholder
 * eyes, the stones zoom, the link back to the road and the Tim click handler. ValidateLayers runs
 * at Start and after each zoom closes. It steps the smoke from small to middle to big based on
 * flags from the post and tusks scenes. Once the rope is applied in the stones zoom, it swaps in
 * the cable-with-rope layer, clears the car, and plays the rescue movie one time before loading
 * the road.
 */
using UnityEngine;

public class Scene_19_cliff : QuestScene 
{
	[SerializeField]	ActiveZone m_portal_18Road;
	[SerializeField]	ActiveZone m_zoneZoomStones;
	[SerializeField]	ActiveZone m_zoneTim;

	[SerializeField]	CompositionSequence m_animCar;
	[SerializeField]	CompositionSequence m_animTimIdle;
	[SerializeField]	CompositionSequence m_animTimScream;
	[SerializeField]	CompositionSequence m_animSmokeSmall;
	[SerializeField]	CompositionSequence m_animSmokeMiddle;
	[SerializeField]	CompositionSequence m_animSmokeBig;

	[SerializeField]	Sprite m_layerTowingCable;
	[SerializeField]	Sprite m_layerCableWithRope;
	[SerializeField]	Sprite m_layerShoe;
	[SerializeField]	Sprite m_layerBrushwood;

	//hide beholderEyesFirst
	[SerializeField]	CompositionSequence m_beholder1hide;
	[SerializeField]	CompositionSequence m_beholder1come;
	[SerializeField]	CompositionSequence m_beholder1idle;

	//hide beholderEyesSecond
	[SerializeField]	CompositionSequence m_beholder2hide;
	[SerializeField]	CompositionSequence m_beholder2come;
	[SerializeField]	CompositionSequence m_beholder2idle;

	//hide beholderEyesThird
	[SerializeField]	CompositionSequence m_beholder3hide;
	[SerializeField]	CompositionSequence m_beholder3come;
	[SerializeField]	CompositionSequence m_beholder3idle;

	//beholder 1
	[SerializeField]	ActiveZone m_zoneBeholder1hide;
	[SerializeField]	ActiveZone m_zoneBeholder1idle;
	//beholder 2
	[SerializeField]	ActiveZone m_zoneBeholder2hide;
	[SerializeField]	ActiveZone m_zoneBeholder2idle;
	//beholder 3
	[SerializeField]	ActiveZone m_zoneBeholder3hide;
	[SerializeField]	ActiveZone m_zoneBeholder3idle;

	public override void Awake()
	{
		base.Awake();
		m_zoneTim.cursor = Cursor.Type.Zoom;

		m_animSmokeMiddle.StopAndHide();
		m_animSmokeBig.StopAndHide();
		m_animTimScream.StopAndHide();

		m_layerTowingCable.Hide();
		m_layerCableWithRope.Hide();

		m_returnLocationID = "18_road";
	}

	public override void Start()
	{
		base.Start();

		PlaySound(m_sounds["burning car"], true);

		Beholder.AddBeholderEye(name, 47,		m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name, 48,		m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
		Beholder.AddBeholderEye(name, 49,		m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);

		Beholder.SetLevelBeholdersCount(name, 3);

		//zoom links
		CreateZoomLink(m_zoneZoomStones, "19_zoom_stones");

		//normal links
		CreateLevelLink(m_portal_18Road, "18_road", Cursor.Type.MoveDown);

		m_zoneTim.onMouseClick += OnTimClick;

		ValidateLayers();
	}

	public override void OnZoomClose(ZoomScene zoom)
	{
		base.OnZoomClose(zoom);
		ValidateLayers();
	}

	void ValidateLayers()
	{
		// The smoke blocks run in order, so a later flag overrides an earlier one: with both the
		// cable and tusks flags set, small is hidden, middle is shown and then hidden, and big
		// ends up playing.
		if (GameState.Has("18_zoom_post_cable_applied"))
		{
			m_layerTowingCable.Show();
			m_animSmokeSmall.StopAndHide();
			m_animSmokeMiddle.ShowAndPlay();
		}

		if (GameState.Has("19_zoom_stones_grass_found"))
		{
			m_layerBrushwood.Hide();
		}

		if (GameState.Has("21_zoom_tusks_cut"))
		{
			m_animSmokeMiddle.StopAndHide();
			m_animSmokeBig.ShowAndPlay();
		}

		// The rope flag clears the car, Tim and all smoke regardless of the blocks above, leaving
		// only the roped cable.
		if (GameState.Has("19_zoom_stone_rope_applied"))
		{
			m_zoneTim.Hide();
			m_animCar.StopAndHide();
			m_animSmokeBig.StopAndHide();
			m_layerTowingCable.Hide();
			m_layerCableWithRope.Show();
		}

		// SetIfNot is the guard, so the rescue movie runs only on the validation that first sets
		// "19_cliff_tim_rescued"; the road scene then uses that flag to offer Tim's dialog.
		if (GameState.Has("19_zoom_stone_rope_applied") && GameState.SetIfNot("19_cliff_tim_rescued"))
		{
			var movie = PlayMovie("18_rescue_tim", 15f, delegate()
			{
				PlaySound(m_sounds["18_rescue_tim"], false);
			});
			movie.onFinish += delegate()
			{
				StopSound(m_sounds["18_rescue_tim"]);
				App.LoadLevel("18_road");
			};
		}

		if (Tools.Have("19_shoe"))
		{
			m_layerShoe.Hide();
		}
	}

	/// <summary>
	/// With a tool active, only the towing cable and the rope produce a tip, and any other tool
	/// does nothing; with no tool, the scream sequence plays.
	/// </summary>
	void OnTimClick(MouseResponder responder)
	{
		if (GenericPanel<InventoryPanel>.instance.activeTool != null)
		{
			var tool = GenericPanel<InventoryPanel>.instance.activeTool.name;
			if (tool == "18_towing_cable")
			{
				ShowTip("19_click_tim_with_cabel", true);
			}
			else if (tool == "22_rope")
			{
				ShowTip("19_click_tim_with_rope", true);
			}
		}
		else
		{
			PlaySound(m_sounds["tim_scream"], false);
			// The zone is hidden during the scream so it cannot be clicked again until the scream
			// animation ends.
			m_zoneTim.Hide();
			m_animTimIdle.StopAndHide();

			var movie = PlayMovie("02_lora_dialogue", 4.5f, "19_tim_scream.srt", delegate() {});
			// The movie's picture is made fully transparent, and the skip button is set to ignore
			// parent opacity so it stays visible.
			movie.GetComponent<Sprite>().opacity = 0f;

			// Both movie types have their own skipButton, so each is handled separately; skipping
			// either one stops the scream sound.
			var standaloneMovie = movie as StandaloneMovie;
			var webmMovie = movie as StandaloneWebMMovie;
			if (standaloneMovie != null)
			{
				standaloneMovie.skipButton.ignoreParentOpacity = true;
				standaloneMovie.skipButton.onMouseClick += delegate(MouseResponder button)
				{
					StopSound(m_sounds["tim_scream"]);
				};
			}
			else if (webmMovie != null)
			{
				webmMovie.skipButton.ignoreParentOpacity = true;
				webmMovie.skipButton.onMouseClick += delegate(MouseResponder button)
				{
					StopSound(m_sounds["tim_scream"]);
				};
			}

			// When the scream animation ends, the zone comes back and the idle animation loops
			// with its sound.
			PlayAnimWithSound(m_animTimScream, null, false).onFinish += delegate(CompositionSequence finish)
			{
				m_zoneTim.Show();
				m_animTimScream.StopAndHide();
				PlayAnimWithSound(m_animTimIdle, m_sounds["tim_idle"], true);
			};
		}
	}

	protected override void OnFirstVisit()
	{
		base.OnFirstVisit();
		ShowTip("19_first_visit", true);
	}
}
