/// <summary>
/// What NotificationCenter hands to an observer: the notification's name, who posted it and the
/// optional data that came with it.
/// </summary>
public class Notification
{
	public Notification(string name, object sender, object data)
	{
		m_name = name;
		m_sender = sender;
		m_data = data;
	}

	public string name
	{
		get { return m_name; }
	}

	public object sender
	{
		get { return m_sender; }
	}

	public object data
	{
		get { return m_data; }
	}

	string m_name;
	object m_sender;
	object m_data;
}
