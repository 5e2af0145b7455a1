/*
 * Holster zoom in two steps: a click trigger opens the holster, which swaps the closed layer for
 * the open one and shows the take-gun zone. The open sound plays only on a first-time trigger.
 * Taking the gun sets "04_zoom_holster_gun_found", which the entrance scene uses to hide its gun
 * layer, and disables the zoom.
 */
using UnityEngine;

public class Scene_04_zoom_holster : ZoomSceneTall
{
	[SerializeField] private ActiveZone					m_zoneOpenHolster;
	[SerializeField] private ActiveZone					m_zoneTakeGun;	
	[SerializeField] private Sprite						m_layerClosedHolster;
	[SerializeField] private Sprite						m_layerOpenedHolster;
	[SerializeField] private Sprite						m_layerGun;

	public override void Awake()
	{
		base.Awake();
		
		m_zoneTakeGun.Hide();
		m_layerOpenedHolster.Hide();
	}
    	
	public override void Start()
	{	
		base.Start();
		AddTriggerTask(m_zoneOpenHolster,
		delegate(Task task)
		{	
			m_zoneOpenHolster.Hide();
			m_layerClosedHolster.Hide();
			m_zoneTakeGun.Show();
			m_layerOpenedHolster.Show();
       		if (!task.complete)
			{
				PlaySound(m_sounds["open_holster"]);	
			}
		}, Cursor.Type.HandAnimated);

		AddFindToolTask("04_gun", m_layerGun.gameObject, m_zoneTakeGun,
		delegate(Task task)
		{	
			GameState.Set("04_zoom_holster_gun_found");
			DisableAt(ZoomDisablingTime);
		});
	}
}
