/*
 * Shows a modal text message. The static Show stores the text and an optional callback, then loads
 * the "info_window" screen. Start copies them into the new instance and clears the statics.
 * Clicking the backdrop or the button closes it, as does Escape when it is the top screen. Closing
 * pops it and calls the callback.
 */
using UnityEngine;

public class InfoWindowScreen : Screen
{
	public ColorPlane m_fade;
	public Button m_closeButton;
	public TextMesh m_content;

    private System.Action<InfoWindowScreen> onFinish;

	public override void Start()
	{
		PlaySound("common/show_window", false);
		base.Start();

		m_fade.onMouseClick += Close;
		m_closeButton.onMouseClick += Close;

		// The pending values are consumed once and cleared, so a later window does not reuse
		// earlier text or callbacks.
		if (m_pendingText != null)
		{
			m_content.text = m_pendingText;
			m_content.AlignWords(700f);
		    m_pendingText = null;
		}

        if (m_pendingCallback != null)
        {
            onFinish += m_pendingCallback;
            m_pendingCallback = null;
        }
	}

	public void Close(MouseResponder closeZone)
	{
		// Disabling input first keeps a second click from closing the window twice while it leaves
		// the stack.
		m_fade.ignoreMouse = true;
		m_closeButton.Disable();

		if (m_screenStack != null)
		{
			m_screenStack.Pop(this);
		}

        if (onFinish != null) onFinish(this);
    }

	public override void FadeIn(float val)
	{
		base.FadeIn(val);
		m_content.gameObject.SetActive(true);
	}

	public override void FadeOut()
	{
		base.FadeOut();
		m_content.gameObject.SetActive(false);
	}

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

	public override void DoUpdate(float timeDelta)
	{
		base.DoUpdate(timeDelta);
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			var ss = m_screenStack;
			// Escape only closes this window when it is the top screen.
			if (ss != null && ss.Top() == this)
			{
				Close(null);
			}
		}
	}

	static string m_pendingText;
    private static System.Action<InfoWindowScreen> m_pendingCallback;
	public static void Show(string text, System.Action<InfoWindowScreen> onFinishCallback = null)
	{
		m_pendingText = text;
	    m_pendingCallback = onFinishCallback;

	    App.LoadScreen("info_window");
	}
}
