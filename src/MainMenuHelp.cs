/*
 * Shows a paged help text whose pages are the localized strings "HELP_TEXT_1", "HELP_TEXT_2" and
 * onward from the "main_help" table, with left and right buttons and a "current/total" counter.
 * Start lays out the first page and wires the buttons. ScrollLeft and ScrollRight move the
 * zero-based m_pageIndex and call FlipText, which fades the old text out and swaps in the new one
 * on a timer. Close pops the screen once and locks its controls.
 */
using System.Text;
using UnityEngine;

public class MainMenuHelp : Screen
{
	[SerializeField]
	ColorPlane m_fade;
	[SerializeField]
	Button m_btnOk;
	[SerializeField]
	TextMesh m_textMesh;

	[SerializeField]
	Button m_btnLeft;
	[SerializeField]
	Button m_btnRight;

	[SerializeField]
	TextMesh m_pageIndexText;
	
	/// <summary>
	/// Zero-based, while the text ID is one-based, so index 1 shows "HELP_TEXT_2".
	/// </summary>
	int m_pageIndex = 0;
	
	[SerializeField]
	int m_pageCount = 1;

	public override void Start()
	{
		base.Start();
		
		if(App.isPhone)
		{
			m_pageIndexText.characterSize = 12f;
			
			Vector3 currentPos = m_pageIndexText.transform.localPosition;
			currentPos.y = -170f;
			m_pageIndexText.transform.localPosition = currentPos;
			
			m_btnLeft.scale = new Vector2(1.4f, 1.4f);
			m_btnLeft.pos = new Vector2(-140f, -165f);

			m_btnRight.scale = new Vector2(1.4f, 1.4f);
			m_btnRight.pos = new Vector2(140f, -165f);
		}

		m_textMesh.text = GetText("HELP_TEXT_1");
		// Pages longer than 300 characters get tighter line spacing, and FlipText applies the same
		// rule.
		m_textMesh.lineSpacing = (m_textMesh.text.Length > 300)? 0.9f : 1f;
		
		TextMeshExtensions.AlignWords(m_textMesh, 560f);
		
		SetPageIndexText();
	
		m_btnLeft.onMouseClick += (MouseResponder responder) => { ScrollLeft(); };
		m_btnRight.onMouseClick += (MouseResponder responder) => { ScrollRight(); };
		m_btnOk.onMouseClick += Close;
	
		if(m_pageIndex == 0)
		{
			m_btnLeft.Disable();
		}
		else if(m_pageIndex == m_pageCount - 1)
		{
			m_btnRight.Disable();
		}
	}

	public override void DoUpdate (float timeDelta)
	{
		base.DoUpdate (timeDelta);

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Close(null);
        }
	}

	void ScrollLeft()
	{
		if(m_pageIndex > 0)
		{
			m_btnRight.Enable();
			
			m_pageIndex--;
			
			FlipText("HELP_TEXT_" + (m_pageIndex + 1));
			
			if(m_pageIndex == 0)
			{
				m_btnLeft.Disable();
			}
		}
	}
	
	void ScrollRight()
	{
		if(m_pageIndex < m_pageCount - 1)
		{
			m_btnLeft.Enable();
			
			m_pageIndex++;
			
			FlipText("HELP_TEXT_" + (m_pageIndex + 1));
			
			if(m_pageIndex == m_pageCount - 1)
			{
				m_btnRight.Disable();
			}
		}
	}
	
	void SetPageIndexText()
	{
		// For page index 0 of 3 this reads "1/3".
		m_pageIndexText.text = string.Empty + (m_pageIndex + 1) + "/" + m_pageCount;
	}
	
	void FlipText(string newTextID)
	{
		newTextID = GetText(newTextID);
		
		m_textMesh.FadeOutOldWay(0.25f);
			
		// The 0.25 s delay matches the fade-out, so the text is replaced once it is invisible; the
		// counter below updates at once.
		AddTimer(0.25f, (a) => 
		{
			m_textMesh.text = newTextID;
			m_textMesh.lineSpacing = (newTextID.Length > 300)? 0.9f : 1f;
			
			TextMeshExtensions.AlignWords(m_textMesh, 560f);

			m_textMesh.FadeInOldWay(1f, 0.25f);
		});
		
		SetPageIndexText();
	}
	
	string GetText(string text)
	{
		return Localization.GetString(text, "main_help");
	}
	
	void Close(MouseResponder responder)
	{
		// ignoreMouse doubles as a closed flag, so a second Close from Escape or OK returns early.
		if(m_fade.ignoreMouse)
		{
			return;
		}

		if(m_screenStack != null)
		{
			m_screenStack.Pop(this);
		}
		
        m_fade.ignoreMouse = true;
		m_btnOk.Disable();
		
		m_btnLeft.Disable();
		m_btnRight.Disable();
	}


	//override fade so actor text dont influence
	public override void FadeOut()
	{
		base.FadeOut ();
		
		m_textMesh.FadeOutOldWay(0.25f);
		m_pageIndexText.FadeOutOldWay(0.25f);
	}
	
	public override void FadeIn(float to)
	{
		base.FadeIn(to);
		
		m_textMesh.FadeInOldWay(1f, 0.25f);
		m_pageIndexText.FadeInOldWay(1f, 0.25f);
	}
}
