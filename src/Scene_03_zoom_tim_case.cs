/*
 * Full-screen case zoom reached from the reception. It has a tip zone and a scalpel find task with
 * no callback. Its back zone loads "03_corridor" directly from a click handler rather than through
 * a level link.
 */
using UnityEngine;

public class Scene_03_zoom_tim_case : QuestScene
{
	[SerializeField] private ActiveZone	m_zoneTip;
	[SerializeField] private ActiveZone	m_zoneFindScalpel;
	[SerializeField] private ActiveZone	m_zoneBack;	
	[SerializeField] private Sprite		m_layerScalpel;

	public override void Awake()
	{
		base.Awake();
		m_returnLocationID	= "03_corridor";
		ShowTipOnClick(m_zoneTip, "03_zoom_tim_case");
		// Only the cursor is set here. The click handler that loads the corridor is attached in
		// Start.
		m_zoneBack.cursor	= Cursor.Type.MoveDown;
	}
	
	public override void Start ()
	{
		base.Start();
		AddFindToolTask("03_scalpel", m_layerScalpel.gameObject, m_zoneFindScalpel, null);		

		m_zoneBack.onMouseClick += delegate(MouseResponder click){
			App.LoadLevel("03_corridor");
		};
	}
}
