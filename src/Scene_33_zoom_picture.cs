/*
 * Runs the picture and safe close-up in stages. The player applies the picture parts, clicks the
 * picture away, fits the safe part, turns the handles to the code, then uses the soap ball and
 * collects the slingshot and the second handle. Each stage's callback reveals the next zone, and
 * ValidateLayers restores the open-safe state on entry. The digit flags "33_number_2",
 * "33_number_7" and "33_number_8" are set here and in the pillow and window scenes. Whichever
 * scene completes the three raises "33_need_play_whith_safe".
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Actions;

public class Scene_33_zoom_picture : ZoomSceneWide
{
	[SerializeField]GameContainer m_layerOpenDor;
	[SerializeField]GameContainer m_layerPicture;
	[SerializeField]GameContainer m_layerSligshot;
	[SerializeField]Sprite m_layerCircle;
	[SerializeField]Sprite m_layerBombs;
	[SerializeField]Sprite m_layerHandle;			// рукоятка 01
	[SerializeField]Sprite m_layerBackground;		// задний фон
	[SerializeField]List<Sprite> m_layerHandles;	// рукоятки сейфа
	[SerializeField]List<Sprite>m_layerPictureParts;// части картины
	[SerializeField]List<Sprite>m_layerNumbers;		// слои с цифрами
	[SerializeField]ActiveZone m_zoneApplyParts;	// применение части картины
	[SerializeField]ActiveZone m_zoneClick;			//клик на закрытый сейф
	[SerializeField]ActiveZone m_zoneApplyCircl; 	// применение круга
	[SerializeField]ActiveZone m_zoneBlok;			// блок с информацией о том, что на сейф нужно применить правильные цифры
	[SerializeField]ActiveZone m_zoneApplySoapBall;	// применить мыльный пузырь
	[SerializeField]ActiveZone m_zoneFindSlingshot; // искать слингшот
	[SerializeField]ActiveZone m_zoneFindHandle;	// искать рукоять 02

	public override void Awake ()
	{
		base.Awake();
		m_layerCircle.Hide();
		m_layerOpenDor.Hide();
		m_layerBombs.Hide();
		m_layerHandles[0].Hide();

		ShowHideLayers(m_layerPictureParts, false);

		m_zoneClick.Hide();
		m_zoneApplyCircl.Hide();
		m_zoneBlok.Hide();
		m_zoneApplySoapBall.Hide();
		m_zoneFindSlingshot.Hide();
		m_zoneFindHandle.Hide();

		// Registers the hint flag with this scene under the background layer's name. The flag is
		// set once all three digits are known and removed when the safe opens.
		GlobalHint.RegisterMiniQuestInfo(name, m_layerBackground.name, "33_need_play_whith_safe", true);
	}

	public override void Start ()
	{
		base.Start ();

		ShowTipOnClick(m_zoneApplyParts, "33_zoom_picture_click");

		AddApplyToolTask("33_picture_part", m_zoneApplyParts, (Task task) => 
		                    {
								m_zoneApplyParts.Hide();
								m_zoneClick.Show();
		                    	ShowHideLayers(m_layerPictureParts, true);
		                    	if (!task.complete)
		                		{
		                    		PlaySound(m_sounds["apply_picture_part"], false);
									// Digit 8 is recorded only on a first application, before the
									// three-digit check further down the same callback.
									GameState.Set("33_number_8");
		                    		ShowTip("33_zoom_picture_apply_picture_parts", true);
		                   		}
								if(GameState.Has("33_number_2") && GameState.Has("33_number_7") && GameState.Has("33_number_8") &&
									!GameState.Has("33_open_safe"))
		                    	{
		                    		GameState.SetIfNot("33_need_play_whith_safe");
		                   		}
							},false);

		AddTriggerTask(m_zoneClick, (Task task) => 
		                    {
		                        GameState.SetIfNot("33_zoom_picture_hide_picture");
		                        m_zoneClick.Hide();
		                        m_layerPicture.Hide();
		                        m_zoneApplyCircl.Show();
		                        if (!task.complete)
		                        {
		                            PlaySound(m_sounds["hide_picture"], false);
		                        }
		                    }, Cursor.Type.HandAnimated);
	
		ShowTipOnClick(m_zoneApplyCircl, "33_zoom_picture_click_safe");

		AddApplyToolTask("34_safe_part", m_zoneApplyCircl, (Task task) => 
		                    {
		                        GameState.SetIfNot("33_zoom_picture_apply_hendle");
		                        m_zoneApplyCircl.Hide();
		                        m_layerCircle.Show();
								m_layerHandles[0].Show();
		                        // The handles become clickable only here, because Mehanizm is
		                        // wired when the safe part is fitted. m_zoneBlok stays visible
		                        // while any digit flag is missing and shows a tip when clicked.
		                        Mehanizm();
								if(!GameState.Has("33_number_2") || !GameState.Has("33_number_7") || !GameState.Has("33_number_8"))
								{
									m_zoneBlok.Show();
								}
								else
								{
									m_zoneBlok.Hide();
								}

		                        if (!task.complete)
		                        {
		                             PlaySound(m_sounds["apply_safe_part"], false);
		                        }
						
	
							},false);
		ShowTipOnClick(m_zoneBlok, "33_zoom_picture_apply_safe_part");
		ValidateLayers();

		ShowTipOnClick(m_zoneApplySoapBall, "33_zoom_picture_click_to_slingshot");

		AddApplyToolTask("34_soap_ball", m_zoneApplySoapBall, (Task task) => 
		                    {
		                    	m_zoneApplySoapBall.Hide();
		                    	m_layerBombs.Show();
								m_zoneFindSlingshot.Show();
							},false);

		var composit = MakeCompositeTask("composit", AddFindToolTask("33_slingshot",m_layerSligshot.gameObject,m_zoneFindSlingshot,(Task task) => 				// искать сдингшот
			             		{}),
			AddFindToolTask("33_handle",m_layerHandle.gameObject,m_zoneFindHandle));			// искать рукоять 02

		// The zoom closes when the composite task completes, not when either find finishes on its
		// own.
		composit.onComplete += (Task complit) => 
		{
			DisableAt(ZoomDisablingTime);
		};
	}

	/// <summary>
	/// Each handle i drives digit layer i, so m_layerNumbers needs at least as many entries as
	/// m_layerHandles. A click blocks input, turns the handle 36 degrees over 0.1 s, then unblocks
	/// input, moves the digit frame on by one and checks the code.
	/// </summary>
	void Mehanizm()
	{
		for (int i =0; i < m_layerHandles.Count; i++)
		{
			m_layerHandles[i].cursor = Cursor.Type.HandAnimated;
			
			// These locals give each click handler its own handle and digit; capturing the shared
			// loop variable i instead would make every handler see its final value.
			Sprite tempNumber = m_layerNumbers[i];
			Sprite tempHandle = m_layerHandles[i];

			tempHandle.onMouseClick += (MouseResponder click) => 
			{
				PlaySound(m_sounds["safe_click"], false);
				m_inputBlocker.Show();
				tempHandle.RunAction(Sequence.Create(RotateBy.Create(0.1f, 36),CallFunc.Create( () =>
				{ 
					m_inputBlocker.Hide();
					tempNumber.frame ++;
					if (OnWin())
					{
						PlaySound(m_sounds["open_safe"], false);
						GameState.Set("33_open_safe");
						GameState.Remove("33_need_play_whith_safe");
						m_layerOpenDor.Show();
						m_layerBombs.Hide();
						m_zoneApplySoapBall.Show();
						m_zoneFindHandle.Show();
					}
				})));
			};
		}
	}

	/// <summary>
	/// Layers that are shown are also set to ignore the mouse, and hidden layers stop ignoring it.
	/// </summary>
	void ShowHideLayers(List<Sprite> colection, bool visible)
	{
		foreach (var layer in colection)
		{
			layer.visible = visible;
			layer.ignoreMouse = visible;
		}
	}

	bool OnWin()
	{
		// The safe opens only when the digit frames read 2, 7 and 8. For example, frames 2, 7, 7
		// fail on the third digit, and one more click on the third handle makes it 8 and opens the
		// safe.
		if (m_layerNumbers[0].frame != 2|| m_layerNumbers[1].frame != 7 || m_layerNumbers[2].frame != 8)
		{
			return false;
		}
		return true;
	}

	void ValidateLayers()
	{
		// Restores the open safe on entry, the same layers and zones as the win branch in Mehanizm
		// but without its sound or flag changes.
		if (GameState.Has("33_open_safe"))
		{
			m_layerOpenDor.Show ();
			m_layerBombs.Hide ();
			m_zoneApplySoapBall.Show ();
			m_zoneFindHandle.Show ();
		}
	}
}
