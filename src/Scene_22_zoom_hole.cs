/*
 * Shows the hole close-up, linked back down to "22_cave", where applying the bone tool hauls up a
 * rope that becomes an inventory tool. Awake sets up the link, stops the rope animation and hides
 * the bone layer. Start loops the wind sound, registers two beholder eyes and adds the bone task.
 * On a live application the bone appears and the rope animation runs. Only when it finishes do the
 * bone and hook vanish and the rope sprite fly to the panel, after which "22_rope" is added.
 */
using UnityEngine;

public class Scene_22_zoom_hole : QuestScene
{   
	[SerializeField] private CompositionSequence m_animRope;
	[SerializeField] private ActiveZone m_portalBack;
	[SerializeField] private ActiveZone m_zoneApplyBone;
	[SerializeField] private ActiveZone m_zoneTipTim;
	[SerializeField] private ActiveZone m_zoneTipLandsleep;
	[SerializeField] private Sprite m_layerBone;
	[SerializeField] private Sprite m_layerRope;
	[SerializeField] private Sprite m_layerHook;
	//beholders
	[SerializeField] private CompositionSequence m_beholder1hide; //midlevel
	[SerializeField] private CompositionSequence m_beholder1come; //midlevel
	[SerializeField] private CompositionSequence m_beholder1idle; //midlevel
	[SerializeField] private CompositionSequence m_beholder2hide; //midlevel
	[SerializeField] private CompositionSequence m_beholder2come; //midlevel
	[SerializeField] private CompositionSequence m_beholder2idle; //midlevel
	//beholders zones
	[SerializeField] private ActiveZone m_zoneBeholder1hide; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder1idle; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder2hide; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder2idle; //midlevel
	
	public override void Awake()
	{
		base.Awake();
		CreateLevelLink(m_portalBack, "22_cave", Cursor.Type.MoveDown);
		
		m_animRope.Stop();
		
		m_layerBone.Hide();

		ShowTipOnClick(m_zoneApplyBone, "22_zoom_hole_hook_click",
					   "22_zoom_hole_hook_click_1", "22_zoom_hole_hook_click_2");
		
		ShowTipOnClick(m_zoneTipTim, "22_zoom_hole_car_click", "22_zoom_hole_car_click_1");
		
		ShowTipOnClick(m_zoneTipLandsleep, "22_zoom_hole_landsleep_click");
	}
	
	public override void Start()
	{
		base.Start();
		
		PlaySound(m_sounds["wind"], true);
		// Both eyes are registered under "22_cave" rather than under this scene's own name.
		Beholder.AddBeholderEye("22_cave",  60, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye("22_cave",  61, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
		
		AddApplyToolTask( "22_bone", m_zoneApplyBone, delegate(Task task)
			{     
				m_zoneApplyBone.Hide();

				if (task.complete == false)
				{
					m_layerBone.Show();

					PlayAnimWithSound(m_animRope, m_sounds["bone"]).onFinish += delegate(CompositionSequence finish) 
		                {
		                    m_layerBone.Hide();
		                    m_layerHook.Hide();
		                    ToolFoundScreen.FlyToPanel(m_layerRope, delegate(ToolFoundScreen tfs) 
		                    { 
								// The tool is added only after the fly-to-panel finishes, then the
								// inventory panel is reloaded.
								Tools.Add("22_rope");
								InventoryPanel.Reload();
							} );
		                };
				}
				else
				{
					// With the task already complete, only the end state is set and no tool is
					// granted here.
					m_animRope.StopAndHide();
					m_layerBone.Hide();
					m_layerHook.Hide();
				}
		} );	
    }
}
