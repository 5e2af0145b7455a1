/// <summary>
/// Nesting counter: each Use needs a matching Unuse; used is true while any Use is outstanding.
/// </summary>
public class UsageCounter
{
	int m_count = 0;

	public void Use()
	{
		m_count++;
	}

	public void Unuse()
	{
		if (m_count > 0)
			m_count--;
	}

	public bool used
	{
		get { return m_count > 0; }
	}
}
