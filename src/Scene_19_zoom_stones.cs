/*
 * Close-up of the stones. The steel plate cuts grass, giving "19_dry_grass" and setting the flag
 * the cliff uses to hide the brushwood. The rope applied to the cable sets the flag that triggers
 * the rescue at the cliff. There are also find tasks for a stone, a chess piece and the shoe.
 * Awake shows the cable and rope zone only after the cable was applied at the post, and otherwise
 * the stone tip zone. The zoom is disabled once the shoe and rope tasks are both complete.
 */
using UnityEngine;

public class Scene_19_zoom_stones : ZoomSceneWide 
{
	[SerializeField] ActiveZone m_zoneApplyMetalPalte;
	[SerializeField] ActiveZone m_zoneApplyRope;
	[SerializeField] ActiveZone m_zoneFindShoe;
	[SerializeField] ActiveZone m_zoneFindStone;
	[SerializeField] ActiveZone m_zoneTipStone;
	[SerializeField] ActiveZone m_zoneFindChes;

	[SerializeField] CompositionSequence m_animCut;

	[SerializeField] Sprite m_layerCableWithRope;
	[SerializeField] Sprite m_layerCableWithRopeShadow;
	[SerializeField] Sprite m_layerTowingCable;
	[SerializeField] Sprite m_layerTowingCableShadow;
	[SerializeField] Sprite m_layerShoe;
	[SerializeField] Sprite m_layerStone;
	[SerializeField] Sprite m_layerChes;

	public override void Awake()
	{
		base.Awake();

		m_animCut.Stop();

		m_layerCableWithRope.Hide();
		m_layerCableWithRopeShadow.Hide();

		if (!GameState.Has("18_zoom_post_cable_applied"))
		{
			m_zoneApplyRope.Hide();
			m_layerTowingCable.Hide();
			m_layerTowingCableShadow.Hide();
		}
		else
		{
			m_zoneTipStone.Hide();
		}

		ShowTipOnClick(m_zoneTipStone, "19_zoom_stones_click");
		ShowTipOnClick(m_zoneApplyMetalPalte, "19_zoom_stones_grass_click",
			"19_zoom_stones_grass_click_1");
		ShowTipOnClick(m_zoneApplyRope, "19_zoom_stones_cabel_click",
			"19_zoom_stones_cabel_click_1");
	}

	public override void Start()
	{
		base.Start();

		AddApplyToolTask("18_steel_plate", m_zoneApplyMetalPalte, task =>
		{
			m_zoneApplyMetalPalte.Hide();
			GameState.Set("19_zoom_stones_grass_found");

			if (!task.complete)
			{
				// The plate is kept when "21_zoom_stone_digged" is unset: the same flag makes the
				// task a test, which leaves the plate in hand, so it goes back to its slot. Otherwise
				// the task uses it up.
				if (!GameState.Has("21_zoom_stone_digged"))
					GenericPanel<InventoryPanel>.instance.DropActiveTool(true, true);

				// The grass sound loops for the whole cut animation and is stopped in its
				// onFinish.
				PlaySound(m_sounds["cut_grass"], true);
				PlayAnimWithSound(m_animCut, null, false).onFinish += delegate(CompositionSequence a)
				{
					StopSound(m_sounds["cut_grass"]);
					m_animCut.Hide();
					FlyDryGrassToPanel();
				};
			}
			else
			{
				// When restored, the dry grass is flown to the panel again only if it is not
				// already in the inventory, so it is never added twice.
				if (!Tools.Have("19_dry_grass"))
					FlyDryGrassToPanel();
				m_animCut.Hide();
			}
		}, !GameState.Has("21_zoom_stone_digged"));

		AddFindToolTask("22_stones#2", m_layerStone.gameObject, m_zoneFindStone, task =>
		{
		});

		AddFindToolTask("06_chess#5", m_layerChes.gameObject, m_zoneFindChes);

		var taskShoe = AddFindToolTask("19_shoe", m_layerShoe.gameObject, m_zoneFindShoe);

		var taskRope = AddApplyToolTask("22_rope", m_zoneApplyRope, task =>
		{
			m_zoneApplyRope.Hide();
			GameState.Set("19_zoom_stone_rope_applied");

			m_layerTowingCable.Hide();
			m_layerTowingCableShadow.Hide();
			m_layerCableWithRope.Show();
			m_layerCableWithRopeShadow.Show();

			if (!task.complete)
				PlaySound(m_sounds["apply_rope"], false);
		});

		// Only the shoe and rope gate the disable; the plate, stone and chess tasks are not
		// required.
		MakeCompositeTask("composit", new Task[] { taskShoe, taskRope }).onComplete += delegate(Task a)
		{
			DisableAt(ZoomDisablingTime);
		};
	}

	/// <summary>
	/// Shared by the live and restored branches; the tool is added and the panel reloaded only when
	/// the flight ends.
	/// </summary>
	void FlyDryGrassToPanel()
	{
		ToolFoundScreen.FlyToPanel(m_animCut, "19_dry_grass", delegate (ToolFoundScreen tfs)
		{
			Tools.Add("19_dry_grass");
			InventoryPanel.Reload(true);
		});
	}
}
