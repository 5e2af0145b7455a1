/*
 * The whirlpool zoom. It links back to the dreamworld, to the dump and to the buoy zoom, and
 * applying the aqualung to the batiscaf portal plays a movie and loads the batiscaf level.
 * ValidateLayers chooses between two states. While no sphere is inserted and the alarm-clock part
 * is not found, the whirlpool animation and batiscaf portal are active. Otherwise the whirlpool is
 * hidden and the dump portal opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scene_08_zoom_whirpool : QuestScene
{
	#region === Serialized Fields ===
	[SerializeField] private ActiveZone m_portalBack;
	[SerializeField] private ActiveZone m_portal23Batiscaf;
	[SerializeField] private ActiveZone m_zoneZoomBouy;

	[SerializeField] private ActiveZone m_zoneBeholderHide;
    [SerializeField] private ActiveZone m_zoneBeholderIdle;
	[SerializeField] private ActiveZone m_portalDump;
	[SerializeField] private ActiveZone m_zoneTipDump;
	[SerializeField] private ActiveZone m_zoneTipWhirpool;

    [SerializeField] private CompositionElement m_beholderHide;
    [SerializeField] private CompositionElement m_beholderCome;
    [SerializeField] private CompositionElement m_beholderIdle;
	[SerializeField] private CompositionElement m_animWhirpool;
	[SerializeField] private CompositionElement m_animWhirpoolTrace;
	private static System.Action rw;

    #endregion
    public override void Awake()
	{
		base.Awake();
		CreateLevelLink(m_portalBack, "08_dreamworld_2_green", Cursor.Type.MoveDown);
		CreateLevelLink(m_portalDump, "27_dump", Cursor.Type.MoveUp);
		CreateZoomLink(m_zoneZoomBouy, "08_zoom_bouy");
		ShowTipOnClick(m_portal23Batiscaf, new[] { "08_zoom_whirpool_click" });
		ShowTipOnClick(m_zoneTipDump, new[] { "08_zoom_whirpool_portal_click", "08_zoom_whirpool_portal_click_1" });
		ShowTipOnClick(m_zoneTipWhirpool, new[] { "08_zoom_whirpool_click_no_whirpool", "08_zoom_whirpool_click_no_whirpool_1" });

		GlobalHint.RegisterMiniQuestInfo(this.name, m_portalDump.name, "hint_08_to_08_zoom_whirpool");
		GlobalHint.RegisterMiniQuestInfo(this.name, m_portal23Batiscaf.name, "08_need_go_in_whirpool");
	}

	public override void Start()
	{
		base.Start();
		// Entering this zoom clears both hint flags registered just above, since the player has
		// now reached it.
		GameState.Remove("hint_08_to_08_zoom_whirpool");
		GameState.Remove("08_need_go_in_whirpool");

		Beholder.AddBeholderEye(
            this.name,
            11,
            m_zoneBeholderHide,
            m_beholderHide,
            m_beholderCome,
            m_zoneBeholderIdle,
            m_beholderIdle);

        Beholder.SetLevelBeholdersCount(this.name, 1);

		// This handler is added next to the tip handlers registered in Awake, so it shows its tip
		// only while the aqualung is the active tool.
		m_zoneTipWhirpool.onMouseClick += (a) =>
		{
			if (GenericPanel<InventoryPanel>.instance.activeTool != null && GenericPanel<InventoryPanel>.instance.activeTool.name == "14_aqualung")
			{
				ShowTip("08_zoom_whirpool_click_with_aqualung", true);
			}
		};

		AddApplyToolTask(
			"14_aqualung",
			m_portal23Batiscaf,
			(task) =>
			{
				if (!task.complete)
				{
					// The level load is chained to the end of the 8-second movie, and the load
					// sound plays from the movie callback.
					var movie = PlayMovie("08_movement_23_batiskaf", 8f, () => { PlaySound(m_sounds["load"]); });
					movie.onFinish += () => { App.LoadLevel("23_Batiscaf"); };
				}
			},
			false);

		ValidateLayers();
	}

	private void ValidateLayers()
	{
		// The after-batiscaf tip shows once. Its flag is set in the same check, and it later keeps
		// the whirlpool tip zone hidden.
		if (GameState.Has("26_zoom_cap_find_alarm_clock_part") && GameState.SetIfNot("08_zoom_whirpool_after_batiscaf"))
		{
			ShowTip("08_zoom_whirpool_after_batiscaf", true);
		}

		// Either flag means the whirlpool has stopped: the batiscaf portal and tip are replaced by
		// the dump portal and the whirlpool tip.
		if (GameState.Has("26_zoom_cap_find_alarm_clock_part") || GameState.Has("08_zoom_sphere_inserted"))
		{
			m_portal23Batiscaf.Hide();
			m_portalDump.Show();
			m_zoneTipWhirpool.Show();
			m_zoneTipDump.Hide();
			m_animWhirpool.Hide();
			m_animWhirpoolTrace.Hide();
		}
		else
		{
			m_animWhirpool.Show();
			m_animWhirpoolTrace.Show();
			m_zoneTipDump.Show();
			m_zoneTipWhirpool.Hide();
			m_portalDump.Hide();
		}
		if (GameState.Has("08_zoom_whirpool_after_batiscaf"))
		{
			m_zoneTipWhirpool.Hide();
		}
	}
}
