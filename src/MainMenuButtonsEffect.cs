/*
 * Adds hover effects to main menu buttons: each button's effect layers start hidden and
 * transparent, fade in when the mouse enters, vanish at once on press, and fade out on leave. The
 * layer list is stored in the responder's userInfo under "effect_layers", so the three shared
 * handlers can find the layers of whichever button fired.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuButtonsEffect : MonoBehaviourEx
{
    [SerializeField]
    private List<SpecialButton> m_buttons;

    /// <summary>
    /// True when the left button was already held as the pointer entered; a press clears it.
    /// </summary>
    private bool m_onEnterMouseButtonState = false;

    public virtual void Awake()
	{
		foreach(MainMenuButtonsEffect.SpecialButton button in m_buttons)
		{
			button.m_responder.userInfo.Add("effect_layers", button.m_effectLayers);
			button.m_responder.onMouseEnter += OnButtonEnterHandler;
			button.m_responder.onMouseLeave += OnButtonLeaveHandler;
			button.m_responder.onMouseDown += OnButtonDownHandler;
            foreach (Sprite layer in button.m_effectLayers)
            {
                layer.Hide();
                layer.opacity = 0;
            }
		}
	}
	
	public void OnButtonEnterHandler(MouseResponder resp)
	{
        m_onEnterMouseButtonState = Input.GetMouseButton(0);
        List<Sprite> layers = resp.userInfo["effect_layers"] as List<Sprite>;
        foreach (Sprite layer in layers)
        {
            layer.Show();
            layer.ignoreMouse = true;
            // Cancels a running fade-out so it does not fight the new fade to full opacity over
            // 0.5 s.
            layer.actionManager.RemoveAllActionByType<Actions.FadeOut>();
            layer.RunAction(Actions.FadeTo.Create(0.5f, 1.0f));
        }
	}

    public void OnButtonDownHandler(MouseResponder resp)
    {
        m_onEnterMouseButtonState = false;
        List<Sprite> layers = resp.userInfo["effect_layers"] as List<Sprite>;
        foreach (Sprite layer in layers)
        {
            layer.actionManager.RemoveAllActionByType<Actions.FadeIn>();
            layer.RunAction(Actions.FadeOut.Create(0f));
        }
    }

    public void OnButtonLeaveHandler(MouseResponder resp)
    {
        // Trace: entering with the button up and then pressing leaves the flag false, so leaving
        // while still held skips the fade because the press already faded out; entering while
        // dragging sets it true, so leaving always fades.
        if (!Input.GetMouseButton(0) || m_onEnterMouseButtonState)
        {
            List<Sprite> layers = resp.userInfo["effect_layers"] as List<Sprite>;
            foreach (Sprite layer in layers)
            {
                layer.actionManager.RemoveAllActions();
                layer.RunAction(Actions.FadeOut.Create(0.5f));
            }
        }
    }

	[System.Serializable]
	public class SpecialButton
	{
		public MouseResponder m_responder;
		public List<Sprite> m_effectLayers;
	}
}
