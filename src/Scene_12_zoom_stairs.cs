/*
 * Repairs the stairs in three ordered tool steps: planks, then nails, then hammer. Each step hides
 * its own zone and shows the next, after which the stairs can be found and the zoom closes. Only
 * the planks step and the find set flags; Scene_12_mill_inside reads them to show the planks layer
 * and later hide the stairs.
 */
using Inspiration.Task;
using UnityEngine;

public class Scene_12_zoom_stairs : ZoomSceneTall {

    #region FIELDS

    [SerializeField] private GameObject m_planks;
	[SerializeField] private GameObject m_nails;
	[SerializeField] private GameObject m_hammeredNails;
	[SerializeField] private Sprite m_layerStairs;
	[SerializeField] private ActiveZone m_zoneApplyPlanks;
	[SerializeField] private ActiveZone m_zoneApplyNails;
	[SerializeField] private ActiveZone m_zoneApplyHammer;
	[SerializeField] private ActiveZone m_zoneFindStairs;

    #endregion

    #region IBACKGROUND

    /// <summary>
    /// All repair layers and later zones start hidden, so only the planks zone can be used at
    /// first.
    /// </summary>
    public override void Awake() {
		base.Awake();
        m_planks.SetActive(false);
        m_nails.SetActive(false);
		m_hammeredNails.SetActive(false);
        m_zoneApplyNails.Hide();
        m_zoneApplyHammer.Hide();
        m_zoneFindStairs.Hide();

        ShowTipOnClick(m_zoneApplyPlanks, "12_zoom_stairs_broken_click");
        ShowTipOnClick(m_zoneApplyNails, "12_zoom_stairs_after_planks_applied");
        ShowTipOnClick(m_zoneApplyHammer, "12_zoom_stairs_after_nails_applied");
    }

    public override void Start() {
        base.Start();

	    // Each step rebuilds its visual state every time, but plays its sound only when
	    // task.complete is not already true.
	    AddApplyToolTask("10_plank", m_zoneApplyPlanks, delegate(Task task) {
			GameState.Set("12_zoom_stairs_planks_applied");
			m_zoneApplyPlanks.Hide();
			m_zoneApplyNails.Show();
			m_planks.SetActive(true);
			if (!task.complete) {
				PlaySound(m_sounds["apply_planks"], false);
			}
		}, false);
		
        AddApplyToolTask("10_nail", m_zoneApplyNails, delegate(Task task) {
			m_zoneApplyNails.Hide();
            m_zoneApplyHammer.Show();
            m_nails.SetActive(true);
			if (!task.complete) {
				PlaySound(m_sounds["apply_nails"], false);
			}
        }, false);
        
        AddApplyToolTask("12_hammer", m_zoneApplyHammer, delegate(Task task) {
            m_zoneApplyHammer.Hide();
			// The loose-nails layer is swapped for the hammered one.
			m_nails.SetActive(false);
            m_zoneFindStairs.Show();
            m_hammeredNails.SetActive(true);
			if (!task.complete) {
				PlaySound(m_sounds["apply_hammer"], false);
			}
        }, false);

        // Finding the stairs sets the flag that hides the stairs and planks in the mill interior.
        AddFindToolTask("12_stairs", m_layerStairs.gameObject, m_zoneFindStairs, delegate(Task task) {
            GameState.Set("12_zoom_stairs_found");
            DisableAt(Scene_12_zoom_stairs.ZoomDisablingTime);
        });
	}
	#endregion
}
