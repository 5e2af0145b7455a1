/*
 * Sets up the mill interior: three beholder eyes, links to its zooms, its hidden-object scene and
 * the street level, a randomly replayed rat animation, and a plank to find. Progress made
 * elsewhere reaches this scene through game-state flags that ValidateLayers reads at Start and
 * again whenever a zoom closes. Closing a zoom after the box has been opened also plays a one-time
 * movie.
 */
using System;
using Inspiration.Task;
using UnityEngine;

public class Scene_12_mill_inside : QuestScene {

    #region FIELDS

	[SerializeField] private ActiveZone m_portal_11MillStreet;
    [SerializeField] private ActiveZone m_zoneZoomBox;
	[SerializeField] private ActiveZone m_zoneZoomScythe;
	[SerializeField] private ActiveZone m_zoneZoomStairs;
	[SerializeField] private ActiveZone m_zoneZoomMillstone;
    [SerializeField] private ActiveZone m_zoneFindPlank;
	
	[SerializeField] private ActiveZone m_zoneBeholderHide1;
	[SerializeField] private ActiveZone m_zoneBeholderIdle1;

	[SerializeField] private ActiveZone m_zoneBeholderHide2;
	[SerializeField] private ActiveZone m_zoneBeholderIdle2;

	[SerializeField] private ActiveZone m_zoneBeholderHide3;
	[SerializeField] private ActiveZone m_zoneBeholderIdle3;

	[SerializeField] private Sprite m_layerHammer;
    [SerializeField] private Sprite m_layerScythe;
	[SerializeField] private Sprite m_layerHook;
	[SerializeField] private Sprite m_layerStairs;
	[SerializeField] private Sprite m_layerStairsPlanks;
	[SerializeField] private Sprite m_layerPlank;
	[SerializeField] private CompositionElement m_layerBoxOpened;
	[SerializeField] private CompositionSequence m_animRat;

	[SerializeField] private CompositionElement m_beholderHide1;
	[SerializeField] private CompositionElement m_beholderCome1;
	[SerializeField] private CompositionElement m_beholderIdle1;

	[SerializeField] private CompositionElement m_beholderHide2;
	[SerializeField] private CompositionElement m_beholderCome2;
	[SerializeField] private CompositionElement m_beholderIdle2;

	[SerializeField] private CompositionElement m_beholderHide3;
	[SerializeField] private CompositionElement m_beholderCome3;
	[SerializeField] private CompositionElement m_beholderIdle3;

    #endregion

    #region IBACKGROUND

	/// <summary>
	/// The opened box and the stair planks start hidden; ValidateLayers shows them only when their
	/// flags are set.
	/// </summary>
	public override void Awake() {
		base.Awake();
        m_layerBoxOpened.Hide();
        m_layerStairsPlanks.Hide();
        m_animRat.Stop();
	}

	public override void Start() {
		base.Start();

		AudioSystem.PlayInternoise(m_sounds["internoise"]);

		// Three eyes are registered here with ids 24 to 26, while the level's beholder count is
		// set separately to 4.
		Beholder.AddBeholderEye(name, 24, m_zoneBeholderHide1, m_beholderHide1, m_beholderCome1, m_zoneBeholderIdle1, m_beholderIdle1);
		Beholder.AddBeholderEye(name, 25, m_zoneBeholderHide2, m_beholderHide2, m_beholderCome2, m_zoneBeholderIdle2, m_beholderIdle2);
		Beholder.AddBeholderEye(name, 26, m_zoneBeholderHide3, m_beholderHide3, m_beholderCome3, m_zoneBeholderIdle3, m_beholderIdle3);
        Beholder.SetLevelBeholdersCount(name, 4);

        CreateZoomLink(m_zoneZoomBox, "12_zoom_box");
		CreateZoomLink(m_zoneZoomScythe, "12_zoom_scythe");
        CreateZoomLink(m_zoneZoomStairs, "12_zoom_stairs");
        CreateHOLink(m_zoneZoomMillstone, "12_mill_inside_ho");
		CreateLevelLink(m_portal_11MillStreet, "11_mill_street", Cursor.Type.MoveDown);

        // The rat animation replays at random intervals between the bounds passed, 30 and 60.
        PlayRandomAnimation(30.0f, 60.0f, m_animRat);

        AddFindToolTask("10_plank#3", m_layerPlank.gameObject, m_zoneFindPlank, delegate(Task task) {
        });

        ValidateLayers();
	}

	/// <summary>
	/// The movie needs two conditions: the box must have been opened in its zoom, and SetIfNot on
	/// the ran-away flag succeeds only once, so the movie plays a single time. Its sound is stopped
	/// when the movie finishes.
	/// </summary>
	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose(zoom);
        
        if (GameState.Has("11_zoom_box_opened") && GameState.SetIfNot("11_benny_ran_away", true)) {            
            var movie = PlayMovie("12_benny_box", 8f, delegate {
                PlaySound(m_sounds["12_benny_box"], false);
            });
            movie.onFinish += delegate {
                StopSound(m_sounds["12_benny_box"]);
            };
        }

        // Runs again after every zoom closes, so flags set inside the zoom take effect here at
        // once.
        ValidateLayers();
	}

    protected override void OnFirstVisit() {
        base.OnFirstVisit();

        ShowTip("12_firts_visit", true);
    }

	#endregion

    #region METHODS

    /// <summary>
    /// The stairs-found check runs after the planks check, so once the stairs are taken both the
    /// stairs and the planks on them stay hidden, even though planks_applied is also set.
    /// </summary>
    private void ValidateLayers() {
        if (GameState.Has("11_zoom_box_opened")) {
            m_layerBoxOpened.Show();
        }
        
        if (GameState.Has("12_zoom_scythe_found")) {
            m_layerScythe.Hide();
            m_layerHook.Hide();
        }

		if (GameState.Has("12_zoom_stairs_planks_applied")) {
			m_layerStairsPlanks.Show();
		}

		if (GameState.Has("12_zoom_stairs_found")) {
			m_layerStairs.Hide();
			m_layerStairsPlanks.Hide();
		}

		if (GameState.Has("12_zoom_millstone_ho_completed")) {
			m_zoneZoomMillstone.Hide();
		}

		// The hammer is granted once: the hidden-object completion flag must be set, and SetIfNot
		// on the hammer flag blocks repeats. The inventory panel reloads in the found-tool
		// screen's callback.
		if (GameState.Has("12_zoom_millstone_ho_completed") && GameState.SetIfNot("12_mill_inside_hammer_found")) {
			ToolFoundScreen.Show(Tools.Add("12_hammer"), delegate(ToolFoundScreen callback) {
				InventoryPanel.Reload(true);
			}, true);
		}
    }

    #endregion
}
