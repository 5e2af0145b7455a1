/*
 * Zoom view with three loose stones, a chess piece and an oil can. Each stone is a trigger task
 * that hides the stone, and the three are combined into one composite task. The oil-can zone
 * appears only when that composite task completes. Picking up the oil can hides its shadow and
 * calls DisableAt.
 */
using UnityEngine;

public class Scene_20_zoom_stones : ZoomSceneWide 
{
	[SerializeField]ActiveZone m_zoneFindOilCan;
	[SerializeField]ActiveZone m_zoneFindStone;	
	[SerializeField]ActiveZone m_zoneFindChess;

	[SerializeField]Sprite m_layerIolCanShadow;
	[SerializeField]Sprite m_layerOilCan;
	[SerializeField]Sprite m_layerStone1;
	[SerializeField]Sprite m_layerStone2;
	[SerializeField]Sprite m_layerStone3;
	[SerializeField]Sprite m_layerChess;

	public override void Awake()
	{
		base.Awake();		

		// The oil-can zone stays hidden until the composite task of all three stones completes.
		m_zoneFindOilCan.Hide();
		m_zoneFindStone.Hide();
	}

	public override void Start()
	{
		base.Start();
		AddFindToolTask("06_chess#6",m_layerChess.gameObject,m_zoneFindChess);

		var task1 = AddTriggerTask(m_layerStone1,(task)=>
		{
			// The sound plays only while the task is not yet complete; the stone is hidden in
			// either case.
			if(task.complete == false)
				PlaySound(m_sounds["stone"]);
			m_layerStone1.Hide();
		});

		var task2 = AddTriggerTask(m_layerStone2,(task)=>
		{	
			if(task.complete == false)		
				PlaySound(m_sounds["stone"]);
			m_layerStone2.Hide();
		});

		var task3 = AddTriggerTask(m_layerStone3,(task)=>
		{
			if(task.complete == false)
				PlaySound(m_sounds["stone"]);
			m_layerStone3.Hide();
		});

		// Completes only once all three stone tasks have completed.
		MakeCompositeTask("makTask",task1,task2,task3).onComplete += (task)=>
		{
			m_zoneFindOilCan.Show();
		};

		AddFindToolTask("20_oil_can",m_layerOilCan.gameObject,m_zoneFindOilCan, (task)=>
		{
			m_layerIolCanShadow.Hide();
			DisableAt(ZoomDisablingTime);
		});
	}
}
