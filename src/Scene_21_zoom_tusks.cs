/*
 * Zoom view on the tusks where the chain saw is applied. The apply sets the cut flag that the
 * street location reads to swap the tusk layers and show the cave portal. It also shows the saw,
 * plays the cut animation and calls DisableAt with the animation length plus ZoomDisablingTime.
 */
using UnityEngine;

public class Scene_21_zoom_tusks : ZoomSceneWide 
{
	[SerializeField]ActiveZone m_zoneApplySaw;
	
	[SerializeField]CompositionSequence m_animCutTusk;
	[SerializeField]CompositionSequence m_animSaw;
	
	public override void Awake()
	{
		base.Awake();
		m_animCutTusk.Stop();
		m_animSaw.Hide();

		ShowTipOnClick(m_zoneApplySaw,"21_zoom_tusks_click","21_zoom_tusks_click_1");
	}
	
	public override void Start()
	{		
		base.Start();

		AddApplyToolTask("20_chain_saw",m_zoneApplySaw,(task)=>
		{
			m_zoneApplySaw.Hide();
			GameState.Set("21_zoom_tusks_cut");
			m_animSaw.Show();
			PlayAnimWithSound(m_animCutTusk,m_sounds["cut_tusk"]);
			DisableAt(m_animCutTusk.duration + ZoomDisablingTime);
		},false);
	}	
}
