using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A message (level "message_dialog"): shows the text in m_text and closes on a click on m_zone,
/// or by itself after the auto-close time when one is given; then calls the callback. DoShow
/// queues the message and loads the level on top of the screen stack; the dialog takes the
/// message when its level loads (Awake).
/// </summary>
public class MessageDialog : Screen
{
	[SerializeField]
	TextMesh m_text;

	[SerializeField]
	ActiveZone m_zone;

	public static void DoShow(string levelName, string message, System.Action<MessageDialog> onClose = null, float autoCloseTime = 0)
	{
		Request request = new Request();
		request.message = message;
		request.onClose = onClose;
		request.autoCloseTime = autoCloseTime;
		s_requests.Enqueue(request);

		App.LoadScreen(levelName);
	}

	public override void Awake()
	{
		base.Awake();
		m_request = s_requests.Dequeue();
	}

	public override void Start()
	{
		// In front of the screens below it (the screen on top until base.Start pushes this one).
		Screen below = App.screenStack.Top();
		z = below != null ? Mathf.Min(-7000f, below.z - 100f) : -7000f;
		base.Start();

		m_text.text = m_request.message;
		m_zone.onMouseClick += Close;

		if (m_request.autoCloseTime > 0)
		{
			AddTimer(m_request.autoCloseTime, timer => Close(null));
		}
	}

	public void Close(MouseResponder zone)
	{
		if (m_closed)
		{
			return;
		}
		m_closed = true;

		if (m_screenStack != null)
		{
			m_screenStack.Pop(this);
		}

		if (m_request.onClose != null)
		{
			m_request.onClose(this);
		}
	}

	class Request
	{
		public string message;
		public System.Action<MessageDialog> onClose;
		public float autoCloseTime;
	}

	Request m_request;
	bool m_closed = false;

	static Queue<Request> s_requests = new Queue<Request>();
}
