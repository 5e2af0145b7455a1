/*
 * Runs the scythe zoom: applying the screwdriver plays the screw animation and reveals the scythe
 * to find, a nail can be found separately, and a beholder eye with id 27 is registered here.
 * Finding the scythe sets the flag the mill interior reads to hide its scythe and hook layers. The
 * zoom is disabled once the nail and the scythe are found and beholder 27 is found; each of the
 * two handlers at the end checks the other condition.
 */
using Inspiration.Task;
using UnityEngine;

public class Scene_12_zoom_scythe : ZoomSceneWide {

    #region FIELDS

    [SerializeField] private ActiveZone m_zoneFindNail;
    [SerializeField] private ActiveZone m_zoneFindScythe;
    [SerializeField] private ActiveZone m_zoneApplyScrewdriver;
	[SerializeField] private ActiveZone m_zoneTipScythe;
	
	[SerializeField] private ActiveZone m_zoneBeholderHide;
	[SerializeField] private ActiveZone m_zoneBeholderIdle;
	
    [SerializeField] private CompositionSequence m_animScrew;

	[SerializeField] private CompositionElement m_beholderHide;
	[SerializeField] private CompositionElement m_beholderCome;
	[SerializeField] private CompositionElement m_beholderIdle;
	
    [SerializeField] private Sprite m_layerNail;
    [SerializeField] private Sprite m_layerHole;
    [SerializeField] private Sprite m_layerScythe;
    [SerializeField] private Sprite m_layerScytheShadow;
    
    #endregion

    #region IBACKGROUND

    public override void Awake() {
        base.Awake();
        m_zoneFindScythe.Hide();
        m_animScrew.Stop();

        ShowTipOnClick(m_zoneTipScythe, "12_zoom_scythe_click");
		ShowTipOnClick(m_zoneApplyScrewdriver, "12_zoom_scythe_screw_click");
    }

    public override void Start() {
        base.Start();

		Beholder.AddBeholderEye(name, 27, m_zoneBeholderHide, m_beholderHide, m_beholderCome, m_zoneBeholderIdle, m_beholderIdle);
		
        // Finding the nail also hides the hole layer.
        FindToolTask nailFind = AddFindToolTask("10_nail#5", m_layerNail.gameObject, m_zoneFindNail, delegate(Task task) {
            m_layerHole.Hide();
        });
        
        AddApplyToolTask("12_screwdriver", m_zoneApplyScrewdriver, delegate(Task task) {
            m_zoneApplyScrewdriver.Hide();
			m_zoneTipScythe.Hide();
            // On first use the scythe zone appears only after the screw animation ends; otherwise
            // the animation is rewound and the zone is shown at once.
            if (!task.complete) {
                PlayAnimWithSound(m_animScrew, m_sounds["screw"], false).onFinish += delegate(CompositionSequence a) {
                    m_zoneFindScythe.Show();
                };
            }else {
				m_animScrew.Rewind(true);
				m_zoneFindScythe.Show();
			}
        }, false);
        
        var findScythe = AddFindToolTask("12_scythe", m_layerScythe.gameObject, m_zoneFindScythe, delegate(Task task) {
            m_layerScytheShadow.Hide();
            GameState.Set("12_zoom_scythe_found");
        });

        var compTask = MakeCompositeTask("comp_task", nailFind, findScythe);
        // Beholder 27 must also be found; if it is not, the idle-zone click handler below finishes
        // the zoom later.
        compTask.onComplete += delegate(Task a) {
			if (Beholder.IsFindBeholder(27)) {
				DisableAt(ZoomDisablingTime);
			}
        };

		// Covers the opposite order: clicking the beholder's idle zone disables the zoom once both
		// finds are complete.
		m_zoneBeholderIdle.onMouseClick += delegate(MouseResponder click) {           
            if (compTask.complete) {
				DisableAt(ZoomDisablingTime);
			}
        };
    }
    #endregion
}
