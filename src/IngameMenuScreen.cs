/*
 * Pause menu screen pushed onto the screen stack, with continue, options, help and
 * exit-to-main-menu buttons. While it is shown the timer is stopped, the cursor override is
 * cleared and the ingame and inventory panels are frozen; Close and OnLeave undo these. A static
 * flag keeps DoShow from loading it twice until Destroy resets it.
 */
using UnityEngine;
using System;

public class IngameMenuScreen : Screen
{
	[SerializeField] private ColorPlane m_fade;

	[SerializeField] private TextButton m_btnContinue;
	[SerializeField] private TextButton m_btnOptions;
	[SerializeField] private TextButton m_btnHelp;
	[SerializeField] private TextButton m_btnMainMenu;
	private Cursor.Type? m_prevCursorOverride = null;
	public  override void Awake()
	{
		base.Awake();
		m_btnContinue.onMouseClick += Close;
        m_btnMainMenu.onMouseClick += OnExitToMainMenu;
		m_btnOptions.onMouseClick += OnOptionsButton;
		m_btnHelp.onMouseClick    += OnHelpButton;
		
		// Stopped on open; Close restarts it only when the game state says a timer is active.
		GenericPanel<TimerScale>.instance.StopTimer();
	}
	public  override void Start()
	{
		base.Start();
		z = -7000f;
		
        // Saved so Close can restore the override that was active before the menu opened.
        m_prevCursorOverride = App.overridenCursor;
        App.OverrideCursor(null);
		
		if (IngamePanel.instance != null)
			IngamePanel.instance.Freeze();
		if (GenericPanel<InventoryPanel>.instance != null)
			GenericPanel<InventoryPanel>.instance.Freeze();
	}
	
    public void Close(MouseResponder closeZone)
    {
        // Without a stack the call does nothing, and the menu stays open.
        if (m_screenStack != null)
        {
            // Buttons and fade are disabled before the pop so no further clicks reach the closing
            // screen.
            this.DisableAll();
            m_screenStack.Pop(this);
            App.OverrideCursor(m_prevCursorOverride);
			
			if(GameState.Has("timer_activated"))
				GenericPanel<TimerScale>.instance.StartTimer();
        }
    }
	
    static private bool m_showed = false;

    public  override void Destroy()
    {
        base.Destroy();
        // Lets DoShow open the menu again once this one is gone.
        m_showed = false;
    }
	
    public override void OnLeave()
    {
		if (IngamePanel.instance != null)
			IngamePanel.instance.UnFreeze();
		if (GenericPanel<InventoryPanel>.instance != null)
			GenericPanel<InventoryPanel>.instance.UnFreeze();
		
		base.OnLeave();
    }
	
    /// <summary>
    /// Options or help pushed on top fade this screen out; it fades back in when it becomes top
    /// again.
    /// </summary>
    public override void OnResignTop()
    {
        FadeOut();
        base.OnResignTop();
    }

    public override void OnBecameTop()
    {
        FadeIn();
        base.OnBecameTop();
    }
	
    void DisableAll ()
    {
        m_btnContinue.Disable();
        m_btnOptions.Disable();
        m_btnHelp.Disable();
        m_btnMainMenu.Disable();
        m_fade.ignoreMouse = true;
    }
    void OnExitToMainMenu(MouseResponder button)
    {
        string dialogFileName = (App.isPhone) ? "yesno_dialog_mobile" : "yesno_dialog";
        RequestDialog<bool>.DoShow(dialogFileName, delegate(RequestDialog<bool> dialog)
        {
            if (dialog.result)
            {
                IngamePanel.Hide();
                App.LoadLevel("main_menu");
            }
        },  Localization.GetString("want_to_exit_to_mainmenu"));
    }
    void OnOptionsButton(MouseResponder button)
    {
        App.LoadScreen("options");
    }
    void OnHelpButton(MouseResponder button)
    {
        App.LoadScreen("main_menu_help");
    }
	public override void DoUpdate(float timeDelta)
	{
	    base.DoUpdate(timeDelta);
	    if (Input.GetKeyDown(KeyCode.Escape))
	    {
	        // Escape closes only when this menu is the top screen, not while options or help cover
	        // it.
	        if (m_screenStack != null && m_screenStack.Top() == this)
	            Close(null);
	    }	
	}
	
    public static void DoShow()
    {
        if (!m_showed)
        {
            App.LoadScreen("ingame_menu");
            m_showed = true;
        }
    }
}
