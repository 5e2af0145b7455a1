using System.Collections.Generic;

/// <summary>
/// Observers registered by notification name. Post calls every observer of that name, in the
/// order they were added, with a Notification holding the sender.
/// </summary>
public static class NotificationCenter
{
	public static void AddObserver(string name, System.Action<Notification> observer)
	{
		List<System.Action<Notification>> observers;
		if (!s_observers.TryGetValue(name, out observers))
		{
			observers = new List<System.Action<Notification>>();
			s_observers.Add(name, observers);
		}
		observers.Add(observer);
	}

	/// <summary>
	/// Observers added or removed by an observer while the post runs take effect from the next post.
	/// Some posters pass data too; no observer reads it.
	/// </summary>
	public static void Post(string name, object sender, object data = null)
	{
		List<System.Action<Notification>> observers;
		if (!s_observers.TryGetValue(name, out observers))
		{
			return;
		}

		Notification notification = new Notification(sender);
		foreach (System.Action<Notification> observer in observers.ToArray())
		{
			observer(notification);
		}
	}

	/// <summary>
	/// Removes every observer of the name, whoever added it.
	/// </summary>
	public static void RemoveAllObserversByNotifiName(string name)
	{
		s_observers.Remove(name);
	}

	static Dictionary<string, List<System.Action<Notification>>> s_observers = new Dictionary<string, List<System.Action<Notification>>>();
}
