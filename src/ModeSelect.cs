/*
 * A three-way game-type picker whose result is 0 (regular), 1 (casual) or 2 (expert). Start checks
 * the box matching the current profile's game type, falling back to regular, and makes the boxes
 * behave as radio buttons; OK saves the choice to the profile and closes.
 */
using UnityEngine;

public class ModeSelect : RequestDialog<int>
{
	[SerializeField]
	CheckBox m_checkBoxRegular;

	[SerializeField]
	CheckBox m_checkBoxCasual;

	[SerializeField]
	CheckBox m_checkBoxExpert;

	[SerializeField]
	Button m_buttonOK;

	public override void Start()
	{
		base.Start();

		if(Profiles.current.options.gameType == 0)
		{
			m_checkBoxRegular.Value = true;
		}
		else if(Profiles.current.options.gameType == 1)
		{
			m_checkBoxCasual.Value = true;
		}
		else if(Profiles.current.options.gameType == 2)
		{
			m_checkBoxExpert.Value = true;			
		}
		else
		{
			m_checkBoxRegular.Value = true;
		}

		// Each handler forces its own box on and the other two off, so clicking an already checked
		// box leaves it checked, and result follows the selection.
		m_checkBoxRegular.onChange += (a) => 
        {
			m_checkBoxRegular.Value = true;
			m_checkBoxCasual.Value = !m_checkBoxRegular.Value;
			m_checkBoxExpert.Value = !m_checkBoxRegular.Value;

			result = GetResult();
		};

		m_checkBoxCasual.onChange += (a) => 
        {
			m_checkBoxCasual.Value = true;
			m_checkBoxRegular.Value = !m_checkBoxCasual.Value;
			m_checkBoxExpert.Value = !m_checkBoxCasual.Value;

			result = GetResult();
		};

		m_checkBoxExpert.onChange += (a) => 
        {
			m_checkBoxExpert.Value = true;
			m_checkBoxRegular.Value = !m_checkBoxExpert.Value;
			m_checkBoxCasual.Value = !m_checkBoxExpert.Value;

			result = GetResult();
		};

		m_buttonOK.onMouseClick += (ok) => 
        {
			result = GetResult();
			Profiles.current.options.gameType = result;
			Profiles.current.Save();
			Close();
		};
	}

	/// <summary>
	/// Checks the boxes in order regular, casual, expert, and returns -1 only if none is checked.
	/// </summary>
	int GetResult()
	{
		if(m_checkBoxRegular.Value)
		{
			return 0;
		}

		if(m_checkBoxCasual.Value)
		{
			return 1;
		}

		if(m_checkBoxExpert.Value)
		{
			return 2;
		}
		
		return -1;
	}
}
