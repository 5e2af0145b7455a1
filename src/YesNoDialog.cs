using UnityEngine;

/// <summary>
/// The yes/no question (level "yesno_dialog"): shows the request text; m_yes answers true, m_no
/// and Escape answer false.
/// </summary>
public class YesNoDialog : RequestDialog<bool>
{
	[SerializeField]
	TextMesh m_question;

	[SerializeField]
	Button m_yes;

	[SerializeField]
	Button m_no;

	public override void Start()
	{
		base.Start();

		m_question.text = m_text;
		m_yes.onMouseClick += Answer;
		m_no.onMouseClick += Answer;
	}

	void Answer(MouseResponder button)
	{
		result = button == m_yes;
		Close();
	}

	public override void DoUpdate(float timeDelta)
	{
		base.DoUpdate(timeDelta);
		if (Input.GetKeyDown(KeyCode.Escape) && m_screenStack != null && m_screenStack.Top() == this)
		{
			Answer(m_no);
		}
	}
}
