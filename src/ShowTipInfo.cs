/// <summary>
/// A list of tip keys given out in turn: GetNext returns the next one, back to the first after the
/// last.
/// </summary>
public class ShowTipInfo
{
	private string[] m_tips;
	private int m_next;

	public ShowTipInfo(string[] tips)
	{
		m_tips = tips;
	}

	public string GetNext()
	{
		string tip = m_tips[m_next];
		m_next = (m_next + 1) % m_tips.Length;
		return tip;
	}
}
