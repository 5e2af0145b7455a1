/// <summary>
/// What NotificationCenter hands to an observer: who posted the notification.
/// </summary>
public class Notification
{
	public Notification(object sender)
	{
		m_sender = sender;
	}

	public object sender
	{
		get { return m_sender; }
	}

	object m_sender;
}
