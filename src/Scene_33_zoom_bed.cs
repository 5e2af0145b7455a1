/*
 * Runs the bed close-up in stages. Clicking the bed removes the blanket and opens the pin, coin
 * and picture-part zones. Applying the coin swaps the planks and opens the board zone, and finding
 * the board closes the zoom. The hotel room reads the flags recorded here when this zoom closes.
 */
using UnityEngine;

public class Scene_33_zoom_bed : ZoomSceneWide
{
	[SerializeField]Sprite m_laerBlanket;
	[SerializeField]Sprite m_layerPlank1;
	[SerializeField]Sprite m_layerPlank2;
	[SerializeField]Sprite m_layerPin;
	[SerializeField]Sprite m_layerScrew;
	[SerializeField]Sprite m_layerPicturePart;
	[SerializeField]ActiveZone m_zoneClick;
	[SerializeField]ActiveZone m_zoneFindPin;
	[SerializeField]ActiveZone m_zoneApplyCoin;
	[SerializeField]ActiveZone m_zoneFindBoard;
	[SerializeField]ActiveZone m_zoneFindPicture;

	public override void Awake ()
	{
		base.Awake();
		m_layerPlank2.Hide ();
		m_layerPin.Hide ();
		m_layerPicturePart.Hide ();
		m_zoneFindPin.Hide ();
		m_zoneApplyCoin.Hide ();
		m_zoneFindBoard.Hide ();
		m_zoneFindPicture.Hide ();
	}

	public override void Start ()
	{
		base.Start ();

		// When the task was already complete, the same reveals run without sound; the click sound
		// plays only on a first completion.
		AddTriggerTask(m_zoneClick, (Task tsk) => 
		                     {
		                        GameState.SetIfNot("33_zoom_bed_hide_blanket");
		
		                         m_zoneClick.Hide();
		                        m_zoneFindPin.Show();
		                         m_layerPin.Show();
		                         m_laerBlanket.Hide();
								m_zoneApplyCoin.Show();
		                         m_zoneFindPicture.Show();
		                         m_layerPicturePart.Show();
		                        if (!tsk.complete)
		                         {
		                             PlaySound(m_sounds["click_bed"], false);
		                         }
		                     }, Cursor.Type.HandAnimated);

		AddFindToolTask("33_picture_part#1",m_layerPicturePart.gameObject,m_zoneFindPicture);

		AddFindToolTask("33_pin",m_layerPin.gameObject,m_zoneFindPin,(Task task) => 
			             		{});
		ShowTipOnClick (m_zoneApplyCoin, "33_zoom_bed_click_pin");
		AddApplyToolTask("35_coin",m_zoneApplyCoin,(Task task) => 
		                        {
		                        	// This flag makes the hotel room swap its plank and pin layers
		                        	// for the second plank.
		                        	GameState.SetIfNot("33_zoom_bed_apply_coin");
		                        	m_zoneApplyCoin.Hide();
		                        	m_layerPlank1.Hide();
									m_layerPlank2.Show();
									m_layerScrew.Hide();
									m_zoneFindBoard.Show();
									if (!task.complete) 
									{
									    PlaySound(m_sounds["apply_coin"], false);
									}
		                        }, false);
		AddFindToolTask("33_board",m_layerPlank2.gameObject,m_zoneFindBoard,(Task task) => 
			             		{
									// Finding the board is the last step here, so it schedules the
									// zoom to close after ZoomDisablingTime.
									DisableAt(ZoomDisablingTime);
								});
	}

}
