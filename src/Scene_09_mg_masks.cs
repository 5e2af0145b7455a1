/*
 * Runs a mask-swapping puzzle. After the mask tool is applied, the player drags the mask in one
 * slot onto another slot to swap the two. m_maskPoses maps each slot index to the sprite it holds.
 * Mask i is placed when it sits in slot i; this hides the mask and lights the matching door mask.
 * When every mask is placed, or the puzzle is skipped, the doors open and two portals appear. The
 * slot contents are saved to GameState on leave and read back in Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Scene_09_mg_masks : MinigameScene
{
	[SerializeField] private ActiveZone m_portalSwamp;
	[SerializeField] private ActiveZone m_portal_10_Swamp;

	[SerializeField] private CompositionSequence[] m_maskLights;
	[SerializeField] private CompositionElement[] m_doorMasks;
	[SerializeField] private CompositionSequence m_doorsOpening;

	[SerializeField] private List<Sprite> m_masks;
	[SerializeField] private List<ActiveZone> m_maskZones;

	[SerializeField] private ActiveZone m_zoneApplyMasks;

	/// <summary>
	/// Maps slot index to the sprite now in that slot. A slot is solved when it holds the m_masks
	/// entry with the same index.
	/// </summary>
	private Dictionary<int, Sprite> m_maskPoses = new Dictionary<int, Sprite>();
	private List<Vector3> m_poses = new List<Vector3>();
	/// <summary>
	/// Count of solved slots. The puzzle is won when this reaches m_masks.Count.
	/// </summary>
	private int m_foundPoses;

    public override void Awake()
    {
        base.Awake();

		m_returnLocationID = "09_stairway";
		CreateLevelLink(m_portalSwamp, "10_swamp", Cursor.Type.MoveUp);

        m_portalSwamp.Hide();
		m_portal_10_Swamp.Hide();

		foreach (var zone in m_maskZones)
			zone.cursor = Cursor.Type.HandAnimated;

		m_doorsOpening.Stop();

		for (int i = 0; i < m_masks.Count; ++i)
			if (i != 2) m_masks[i].Hide ();

		foreach (var mask in m_maskLights) 
			mask.StopAndHide();

		foreach (var mask in m_doorMasks) 
			mask.Hide();
    }

	public override void Start ()
	{
		base.Start ();

		// Each slot position copies its zone's x and y, with z fixed at -200. m_maskZones needs at
		// least as many entries as m_masks.
		for (int i = 0; i < m_masks.Count; ++i)
			m_poses.Add(new Vector3(m_maskZones[i].x, m_maskZones[i].y, -200f));

		m_portal_10_Swamp.cursor = Cursor.Type.MoveUp;
		m_portal_10_Swamp.onMouseClick += (ms) => {
			var movie = PlayMovie("18_load", 15, ()=>{
				PlaySound(m_sounds["09_load"]);
			});
			movie.onFinish += ()=>{
				StopSound(m_sounds["09_load"]);
				App.LoadLevel("18_road"); 
			};
		};

		MinigamePanel.Hide();
		InventoryPanel.Show();

		readyToPlay = false;
		ShowTipOnClick(m_zoneApplyMasks, new string[]{"09_mg_masks_no_masks"});
		AddApplyToolTask("07_mask", m_zoneApplyMasks, task => {
			GameState.SetIfNot("09_mg_masks_apply_masks");
			m_zoneApplyMasks.Hide();

			foreach(var mask in m_masks)
				mask.Show();

			MinigamePanel.Show();
			InventoryPanel.Hide();

			readyToPlay = true;

			// If the completion flag is already set, the puzzle is not restarted and the doors and
			// both portals are shown at once.
			if (GameState.Has(name + "_complete")) {
				m_doorsOpening.Show ();
				m_doorsOpening.Rewind (false);
				m_doorsOpening.Rewind (true);

				MinigamePanel.Hide();
				InventoryPanel.Show();

				m_portalSwamp.Show();
				m_portal_10_Swamp.Show();
			}
			else 
				StartGame ();

			// The sound plays only when the task was not already marked complete.
			if (!task.complete)
				PlaySound(m_sounds["set_masks"]);
		}, false);
		
		// The key for slot 0 marks a saved layout. Without it, the fixed starting layout is used.
		if (GameState.Has("09_mg_mask_pos_0"))
			InitSavedPoses ();
		else
			InitDefaultPoses();
	}

	public override void OnSkip ()
	{
		GameState.Set("09_mg_masks_complete", true);
		m_needReturnToParentLocationOnComplete = false;
		base.OnSkip ();

		foreach (var mask in m_masks)
			mask.Hide();

		foreach (var mask in m_maskZones)
			mask.Hide();

		foreach (var mask in m_doorMasks)
			mask.Show();

		foreach (var mask in m_maskLights) {
			PlayAnimWithSound (mask, m_sounds ["mask_light"]);
		}

		AddTimer (1, timer => {
			PlaySound(m_sounds["doors_open"]);
			m_doorsOpening.ShowAndPlay();
			m_doorsOpening.onFinish += a=>{
				MinigamePanel.Hide();
				InventoryPanel.Show();

				m_portalSwamp.Show();
				m_portal_10_Swamp.Show();
			};
		});
	}

	public override void OnLeave ()
	{
		base.OnLeave ();
		SavePoses();
	}

	private void StartGame() {
		foreach (var zone in m_maskZones) {
			// Each handler finds its own slot and drags that slot's sprite. On release it looks
			// for the zone under the pointer. For example, dropping slot 0 onto slot 5 swaps their
			// sprites and then checks both slots. The handler returns false when the pointer is
			// over no zone.
			zone.onMouseDown += mr => {
				var current = mr as ActiveZone;
				var currentIndex = m_maskZones.IndexOf(current);

				int newIndex = 0;
				App.DragItem (m_maskPoses[currentIndex], mp => {
					foreach(var targetZone in m_maskZones) {
						if(targetZone.collider.bounds.Contains(new Vector3(mp.x, mp.y, targetZone.z))) {
							newIndex = m_maskZones.IndexOf(targetZone);
							m_inputBlocker.Show ();
							MakeChanges(currentIndex, newIndex);
							m_inputBlocker.Hide();
							// Both slots are checked after the swap, so m_foundPoses can rise by
							// two in one move.
							CheckForRightPoses(currentIndex, newIndex);
							if (m_foundPoses == m_masks.Count)
								OnWin();
							return true;
						}
					}
					return false;
				});
			};
		}
	}

	private void InitDefaultPoses() {
		// Masks start in swapped pairs (0 and 5, 1 and 3, 2 and 4), so no slot is solved. For
		// example, m_masks[0] sits at slot 5, so m_maskPoses[5] is m_masks[0].
		m_masks[0].transform.position = m_poses[5];
		m_masks[1].transform.position = m_poses[3];
		m_masks[2].transform.position = m_poses[4];
		m_masks[3].transform.position = m_poses[1];
		m_masks[4].transform.position = m_poses[2];
		m_masks[5].transform.position = m_poses[0];

		m_maskPoses[0] = m_masks[5];
		m_maskPoses[1] = m_masks[3];
		m_maskPoses[2] = m_masks[4];
		m_maskPoses[3] = m_masks[1];
		m_maskPoses[4] = m_masks[2];
		m_maskPoses[5] = m_masks[0];
	}

	private void SavePoses() {
		// Each key stores, as a float, the m_masks index of the sprite in slot i. In the starting
		// layout, slot 0 stores 5.
		for (int i = 0; i < m_maskPoses.Count; ++i)
			GameState.Set("09_mg_mask_pos_" + i, (float)m_masks.IndexOf(m_maskPoses[i]));
	}

	private void InitSavedPoses() {
		for (int i = 0; i < m_masks.Count; ++i) {
			var curIndex = (int)(float)GameState.Get("09_mg_mask_pos_" + i);
			m_masks[curIndex].transform.position = m_poses[i];
		}

		// A slot whose saved index equals its own index counts as solved. Its mask and zone are
		// hidden and its door mask is shown, with no light animation.
		for (int i = 0; i < m_masks.Count; ++i) {
			var curIndex = (int)(float)GameState.Get("09_mg_mask_pos_" + i);
			m_maskPoses[i] = m_masks[curIndex];

			if (i == curIndex) {
				++m_foundPoses;
				m_masks[i].Hide();
				m_maskZones[i].Hide();
				m_doorMasks[i].Show();
			}
		}
	}
	private void MakeChanges(int oldIndex, int newIndex) {
		PlaySound(m_sounds["change_masks"]);
		// Both sprites move to each other's slot positions before the dictionary entries are
		// swapped to match.
		m_maskPoses[oldIndex].MoveTo(m_poses[newIndex], 0.5f);
		m_maskPoses[newIndex].MoveTo(m_poses[oldIndex], 0.5f);
		var tmp = m_maskPoses[oldIndex];
		m_maskPoses[oldIndex] = m_maskPoses[newIndex];
		m_maskPoses[newIndex] = tmp;
	}

	private void CheckForRightPoses(int index1, int index2) {
		// The solved slot's zone is deactivated, so its mask can no longer be dragged.
		if (m_maskPoses[index1] == m_masks[index1]) {
			++m_foundPoses;
			m_masks[index1].Hide();
			m_maskZones[index1].gameObject.SetActive(false);
			PlaySound(m_sounds["mask_light"]);
			m_maskLights[index1].ShowAndPlay();
			m_doorMasks[index1].Show();		
		}

		if (m_maskPoses[index2] == m_masks[index2]) {
			++m_foundPoses;
			m_masks[index2].Hide();
			m_maskZones[index2].gameObject.SetActive(false);
			PlaySound(m_sounds["mask_light"]);
			m_maskLights[index2].ShowAndPlay();
			m_doorMasks[index2].Show();				
		}
	}

	private void OnWin() {
		GameState.Set(name + "_complete");
		PlaySound(m_sounds["mask_light"]);
		foreach (var mask in m_maskLights) {
			mask.Play ();
		}
		OnComplete ();

		// The doors start opening once the duration of the first light sequence has passed.
		AddTimer (m_maskLights[0].duration, timer => {
			PlaySound(m_sounds["doors_open"]);
			m_doorsOpening.ShowAndPlay();
			m_doorsOpening.onFinish += a=>{
				MinigamePanel.Hide();
				InventoryPanel.Show();

				m_portalSwamp.Show();
				m_portal_10_Swamp.Show();
			};
		});
	}

	public override void OnComplete ()
	{
		// Cleared before the base call, so the base handling sees it as false. OnSkip does the
		// same.
		m_needReturnToParentLocationOnComplete = false;
		base.OnComplete ();
	}
}
