/*
 * Runs the pillow close-up. Clicking moves the pillow aside to show a glass and a spot. The glass
 * can be collected, and applying the vanish tool clears the spot, records digit 2 and may raise
 * the safe hint flag. The scene also adds one beholder eye to the hotel room's set.
 */
using UnityEngine;
using Actions;

public class Scene_33_zoom_pillow : ZoomSceneWide
{
	[SerializeField]CompositionSequence m_animVanish;
	[SerializeField]GameContainer m_layerPillow;
	[SerializeField]GameContainer m_layerGlass;
	[SerializeField]Sprite m_layerSpot;

	[SerializeField]CompositionSequence m_beholder1hide;
	[SerializeField]CompositionSequence m_beholder1come;
	[SerializeField]CompositionSequence m_beholder1idle;

	[SerializeField]ActiveZone m_zoneBeholder1hide;
	[SerializeField]ActiveZone m_zoneBeholder1idle;


	[SerializeField]ActiveZone m_zoneClick;
	[SerializeField]ActiveZone m_zoneApplyVanish;
	[SerializeField]ActiveZone m_zoneFindGlass;

	public override void Awake ()
	{
		base.Awake();
		m_animVanish.StopAndHide();
		m_layerGlass.Hide();
		m_layerSpot.Hide();
		m_zoneApplyVanish.Hide();
		m_zoneFindGlass.Hide();
	}

	public override void Start ()
	{
		base.Start ();

		// Registered under the literal key "33_hotel_room" with id 102, next to ids 99 to 101
		// added by the room itself.
		Beholder.AddBeholderEye ("33_hotel_room", 102, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);

		AddTriggerTask(m_zoneClick, (Task task) => 
		                        {
		                            m_zoneClick.Hide();
									if (!task.complete)
									{
										// On a first click the pillow slides to a fixed local
										// position over 0.5 s, and the zones appear when the move
										// ends. When the task was already complete, the pillow is
										// simply hidden and the zones appear at once.
										m_layerPillow.RunAction(Sequence.Create(LocalMoveTo.Create(0.5f,new Vector3(1696f,609f,-12f)),CallFunc.Create(()=>
											{
												m_zoneFindGlass.Show();
												m_zoneApplyVanish.Show();
											})));
									}
									else
									{
										m_zoneFindGlass.Show();
										m_zoneApplyVanish.Show();
										m_layerPillow.Hide();
									}
		                            m_layerGlass.Show();
		                            m_layerSpot.Show();
		                        },Cursor.Type.HandAnimated);

		AddFindToolTask("33_glass", m_layerGlass.gameObject, m_zoneFindGlass);
		ShowTipOnClick (m_zoneApplyVanish, "33_zoom_pillow_click");

		AddApplyToolTask("34_vanish",m_zoneApplyVanish, (Task task) => 
		                        {
		                        	m_zoneApplyVanish.Hide();
		                            m_layerSpot.Hide();
									// The digit flag is set before the shared three-digit check,
									// so this scene can be the one that completes the code.
									GameState.SetIfNot("33_number_2");
									if(GameState.Has("33_number_2") && GameState.Has("33_number_7") && GameState.Has("33_number_8") &&
										!GameState.Has("33_open_safe"))
									{
										GameState.SetIfNot("33_need_play_whith_safe");
									}
									if (!task.complete)
									{
										PlaySound(m_sounds["apply_vanish"],false);
										m_animVanish.ShowAndPlay();
										m_animVanish.onFinish+=(CompositionSequence finish)=>
										{
											ShowTip("33_zoom_pillow_click_to_number",true);
										};
									}
									else
									{
										// When the task was already complete, the animation is
										// shown with Rewind(true) instead of being played, and no
										// tip appears.
										m_animVanish.Show();
										m_animVanish.Rewind(true);
									}
		                        },false);
	}
}
