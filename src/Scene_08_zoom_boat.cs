/*
 * Boat zoom where the player finds a mask piece and scissors, then applies a bucket and
 * boltcutters. The scissors find, the chain cut and the bucket form a composite task. Finishing
 * the composite sets "08_zoom_boat_ready", which the dreamworld scene uses to hide the chain, and
 * closes the zoom. The mask piece is not part of the composite.
 */
using UnityEngine;

public class Scene_08_zoom_boat : ZoomSceneWide {

	[SerializeField] private ActiveZone m_zoneApplyBucket;
	[SerializeField] private ActiveZone m_zoneCutChain;
	[SerializeField] private ActiveZone m_zoneFindScissors;
	[SerializeField] private ActiveZone m_zoneFindMask;

	[SerializeField] private CompositionElement m_layerScissors;
	[SerializeField] private CompositionElement m_layerScissorsMask;
	[SerializeField] private CompositionElement m_layerBucket;
	[SerializeField] private Sprite  			m_layerMask;

	[SerializeField] private CompositionSequence m_animBucket;
	[SerializeField] private CompositionSequence m_animCutChain;
	
	public override void Awake() {
		base.Awake();
		m_layerBucket.Hide();
		m_animBucket.Stop();
		m_animCutChain.Stop();
	}
	
	public override void Start() {
		base.Start();

		ShowTipOnClick(m_zoneApplyBucket, new string[] { "08_zoom_boat_water_click" });

		ShowTipOnClick(m_zoneCutChain, new string[] {"08_zoom_boat_chain_click", "08_zoom_boat_chain_click1" });

		// The mask piece callback is empty, and this task is left out of the composite, so the
		// boat can complete without it.
		AddFindToolTask("07_mask#4", m_layerMask.gameObject, m_zoneFindMask, (task) => {
		});

		FindToolTask ftt = AddFindToolTask("08_scissors", m_layerScissors.gameObject, m_zoneFindScissors, (task) => {
			// Hides the layer drawn over the scissors once they are found.
			m_layerScissorsMask.Hide();
		});
		
		ApplyToolTask bkt = AddApplyToolTask("08_bucket", m_zoneApplyBucket, (task) => {
			m_zoneApplyBucket.Hide();
			
			// A live application shows the bucket and plays its animation with sound; for an
			// already complete task the layer is shown and the animation rewound with true
			// instead.
			if (!task.complete) {
				m_layerBucket.Show();
				PlayAnimWithSound(m_animBucket, m_sounds["apply_bucket"]);
			} else {
				m_layerBucket.Show();
				m_animBucket.Rewind(true);
			}
		}, false);

		ApplyToolTask atk = AddApplyToolTask("08_boltcutters", m_zoneCutChain, (task) => {
			m_zoneCutChain.Hide();
			
			// Same split for the chain: animate with sound on a live cut, rewind with true when
			// already complete.
			if (!task.complete) {
				PlayAnimWithSound(m_animCutChain, m_sounds["cut_chain"]);
			} else {
				m_animCutChain.Rewind(true);
			}

		}, false);

		CompositeTask ct = MakeCompositeTask("comp_task", ftt, atk, bkt);
		ct.onComplete = (a) => {
			GameState.Set("08_zoom_boat_ready");
			// The delay adds the cut-chain duration so the animation can finish before the zoom
			// closes.
			DisableAt(ZoomDisablingTime + m_animCutChain.duration);
		};
	}
}
