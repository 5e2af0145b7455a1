/*
 * Runs a hidden-object scene of twelve tasks in which two shelves open and close through pairs of
 * active zones. Awake prefixes the names of sprites that carry no HOItem, then hides both shelves
 * and both close zones. Start builds a HiddenObjectActiveZone for each shelf from its open zone,
 * close zone and item list, then wires four click handlers. These handlers keep the shown zones in
 * line with which shelf objects are active. They change the panel's enclosed highlight only for
 * items whose FindObjectTask, read from the sprite's userInfo under "fo_task", is still
 * unfinished.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hidden-object scene with two openable shelves. An open shelf covers other items, which the task
/// panel marks as enclosed: the lower shelf's items under the upper shelf, the cardiogram and the
/// pendant under the lower one.
/// </summary>
public class Scene_16_tiny_stairs_ho : HiddenObjectScene
{
	[SerializeField] private ActiveZone m_zoneOpenUpperShelf;
	[SerializeField] private ActiveZone m_zoneOpenLowerShelf;
	[SerializeField] private ActiveZone m_zoneCloseUpperShelf;
	[SerializeField] private ActiveZone m_zoneCloseLowerShelf;

	[SerializeField] private GameObject m_upperShelf;
	[SerializeField] private GameObject m_lowerShelf;

	[SerializeField] private List<Sprite> m_upperShelfItems;
	[SerializeField] private List<Sprite> m_lowerShelfItems;

	[SerializeField] private Sprite m_layerCardiogram;
	[SerializeField] private Sprite m_layerPendant;

	public override void Awake()
	{
		// Renaming runs before base.Awake, so anything the base class reads during its own Awake
		// already sees the "layer_" names.
		ChangeLayersNames();
		// A 4 by 3 grid gives 12 slots, the same count that Start passes to PrepareTaskList.
		HiddenObjectPanel.SetDescriptionGrid(4, 3);
		base.Awake();
		
		m_returnLocationID = "16_tiny_stairs";

		m_zoneCloseUpperShelf.Hide();
		m_zoneCloseLowerShelf.Hide();

		m_upperShelf.SetActive(false);
		m_lowerShelf.SetActive(false);
	}

	public override void Start()
	{
		base.Start();

		HOState.ProgressTo(name, 1);

		var taskListString = new List<string>();
		PrepareTaskList(12, taskListString);
		StoreTaskList();

		var upper_shelf_active_zone = new HiddenObjectActiveZone(m_zoneOpenUpperShelf, m_zoneCloseUpperShelf, m_upperShelfItems);
		var lower_shelf_active_zone = new HiddenObjectActiveZone(m_zoneOpenLowerShelf, m_zoneCloseLowerShelf, m_lowerShelfItems);

		// Both zones are closed before they are activated, which matches the shelf objects that
		// Awake set inactive.
		upper_shelf_active_zone.Close();
		lower_shelf_active_zone.Close();

		upper_shelf_active_zone.Activate();
		lower_shelf_active_zone.Activate();

		m_zoneOpenUpperShelf.onMouseClick += (a) =>
		{
			PlaySound(m_sounds["16_ho_open_shelf"]);
			m_upperShelf.SetActive(true);

			// Opening the upper shelf hides both lower-shelf zones, so the lower shelf cannot be
			// toggled until the upper shelf is closed again.
			m_zoneOpenUpperShelf.Hide();
			m_zoneOpenLowerShelf.Hide();
			m_zoneCloseLowerShelf.Hide();
			m_zoneCloseUpperShelf.Show();

			foreach (var c in m_lowerShelfItems)
			{
				var fo_task = c.userInfo["fo_task"] as FindObjectTask;
				if (fo_task.complete == false)
				{
					HiddenObjectPanel.HighlightAZEnclosedItem(c.name, true);
				}
			}
		};

		m_zoneOpenLowerShelf.onMouseClick += (a) =>
		{
			PlaySound(m_sounds["16_ho_open_shelf"]);
			m_lowerShelf.SetActive(true);

			m_zoneOpenLowerShelf.Hide();
			m_zoneCloseLowerShelf.Show();

			var fo_task = m_layerCardiogram.userInfo["fo_task"] as FindObjectTask;
			if (fo_task.complete == false)
			{
				HiddenObjectPanel.HighlightAZEnclosedItem(m_layerCardiogram.name, true);
			}

			fo_task = m_layerPendant.userInfo["fo_task"] as FindObjectTask;
			if (fo_task.complete == false)
			{
				HiddenObjectPanel.HighlightAZEnclosedItem(m_layerPendant.name, true);
				// While the lower shelf covers it, the pendant also stops taking clicks. The close
				// handler restores this, again only when the pendant's task is unfinished.
				m_layerPendant.ignoreMouse = true;
			}
		};


		m_zoneCloseUpperShelf.onMouseClick += (a) =>
		{
			PlaySound(m_sounds["16_ho_open_shelf"]);
			m_upperShelf.SetActive(false);
			m_zoneCloseUpperShelf.Hide();
			
			// Which lower-shelf zone comes back depends on whether the lower shelf object is still
			// active: if it is open, its close zone returns; otherwise its open zone does.
			if (m_lowerShelf.activeSelf == true)
			{
				m_zoneOpenLowerShelf.Hide();
				m_zoneCloseLowerShelf.Show();
			}
			else
			{
				m_zoneOpenLowerShelf.Show();
				m_zoneCloseLowerShelf.Hide();
			}

			m_zoneOpenUpperShelf.Show();

			// Lower-shelf items are un-highlighted here only when the lower shelf's
			// HiddenObjectActiveZone reports itself open.
			if (lower_shelf_active_zone.open == true)
			{
				foreach (var c in m_lowerShelfItems)
				{
					var fo_task = c.userInfo["fo_task"] as FindObjectTask;
					if (fo_task.complete == false)
					{
						HiddenObjectPanel.HighlightAZEnclosedItem(c.name, false);
					}
				}
			}
		};

		m_zoneCloseLowerShelf.onMouseClick += (a) =>
		{
			PlaySound(m_sounds["16_ho_open_shelf"]);
			m_lowerShelf.SetActive(false);

			m_zoneCloseLowerShelf.Hide();
			m_zoneOpenLowerShelf.Show();

			var fo_task = m_layerCardiogram.userInfo["fo_task"] as FindObjectTask;
			if (fo_task.complete == false)
			{
				HiddenObjectPanel.HighlightAZEnclosedItem(m_layerCardiogram.name, false);
			}

			fo_task = m_layerPendant.userInfo["fo_task"] as FindObjectTask;
			if (fo_task.complete == false)
			{
				HiddenObjectPanel.HighlightAZEnclosedItem(m_layerPendant.name, false);
				m_layerPendant.ignoreMouse = false;
			}
		};
	}

	public override void OnComplete()
	{
		base.OnComplete();
		GameState.Set("16_tiny_stairs_ho_completed");
	}

	private void ChangeLayersNames()
	{
		// Passing true collects inactive child sprites as well. Awake runs once per object, so
		// each name gets the prefix only once.
		var layers = GetComponentsInChildren<Sprite>(true);
		foreach (var layer in layers)
		{
			if (layer.GetComponent<HOItem>() == null)
			{
				layer.name = "layer_" + layer.name;
			}
		}
	}
}
