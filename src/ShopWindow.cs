/*
 * A shop screen with four clickable purchase zones that add time, hints or an unlimited mode, plus
 * a close button that takes the screen off its stack. Awake builds the close button and Start
 * attaches the zone handlers, so the zones react only after Start has run.
 */
using UnityEngine;

public class ShopWindow : Screen 
{
	[SerializeField] private Sprite m_background;
	[SerializeField] private ActiveZone m_zonePurchase1;
	[SerializeField] private ActiveZone m_zonePurchase2;
	[SerializeField] private ActiveZone m_zonePurchase3;
	[SerializeField] private ActiveZone m_zonePurchase4;

	protected Button m_closeButton;
	
	protected static Texture s_closeButtonTexture = null;
	protected static Vector2 s_closeButtonSize = Vector2.zero;

	public override void Awake()
	{
		base.Awake();
		// The close-button texture and size are static, so the first window to wake loads them and
		// later instances reuse them.
		if(s_closeButtonTexture == null)
		{
			string imageName = "gui/zoom/button_close_ios";
			s_closeButtonTexture = WebPTexturesCache.GetTextureEx(imageName);
			s_closeButtonSize = new Vector2(86, 86);
		}
		
		m_closeButton = Button.Create("close_button", null, s_closeButtonTexture, s_closeButtonSize);
		m_closeButton.transform.parent = transform;
		m_closeButton.transform.position = new Vector3(1490, 906, -10);
		m_closeButton.MouseEnterSound = "common/button_enter";
		m_closeButton.MouseClickSound = "common/button_click";
		m_closeButton.onMouseClick = Close;
	}
	
	
	public override void Start()
	{	
		base.Start();
	
		// The first three zones differ only in amounts: 300, 600 or 900 passed to AddTime, and 2,
		// 5 or 15 hints added.
		m_zonePurchase1.onMouseClick += ( mr ) => {
			GenericPanel<TimerScale>.instance.AddTime(300);
			IngamePanel.instance.hintsCount += 2;
		};
		
		m_zonePurchase2.onMouseClick += ( mr ) => {
			GenericPanel<TimerScale>.instance.AddTime(600);
			IngamePanel.instance.hintsCount += 5;
		};
		
		m_zonePurchase3.onMouseClick += ( mr ) => {
			GenericPanel<TimerScale>.instance.AddTime(900);
			IngamePanel.instance.hintsCount += 15;
		};
		
		// The fourth zone replaces counted time and hints with an unlimited mode. It hides the
		// timer panel, turns off hint counting and stores the flag in GameState.
		m_zonePurchase4.onMouseClick += ( mr ) => {
			GenericPanel<TimerScale>.instance.HideThis();
			IngamePanel.instance.DisableQuantitativeHints();
			GameState.Set("unlimited_mode_enabled", true);
		};
		
	}
	
	private void Close( MouseResponder mr )
	{
		// The screen is popped only when it sits on a stack, but the close button is disabled
		// either way.
		if (m_screenStack != null)
		{
			m_screenStack.Pop(this);
		}
		m_closeButton.Disable();
	}
}
