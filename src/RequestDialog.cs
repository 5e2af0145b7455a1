using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A screen that asks the player for a value of type T. DoShow loads the dialog's level on top of
/// the screen stack (App.LoadScreen) and queues the request; the dialog takes it when its level
/// loads (Awake). The subclass sets result and calls Close, which pops the dialog and hands it to
/// the request's callback.
/// </summary>
public class RequestDialog<T> : Screen
{
	/// <summary>
	/// text is what the dialog shows (a question), or null. required marks a request the player
	/// cannot cancel (NewProfileDialog ignores Escape then).
	/// </summary>
	public static void DoShow(string levelName, System.Action<RequestDialog<T>> onClose, string text = null, bool required = false)
	{
		Request request = new Request();
		request.onClose = onClose;
		request.text = text;
		request.required = required;
		s_requests.Enqueue(request);

		App.LoadScreen(levelName);
	}

	public T result
	{
		get { return m_result; }
		set { m_result = value; }
	}

	public override void Awake()
	{
		base.Awake();

		Request request = s_requests.Dequeue();
		m_onClose = request.onClose;
		m_text = request.text;
		m_required = request.required;
	}

	public override void Start()
	{
		// In front of the screens below it (the screen on top until base.Start pushes this one).
		Screen below = App.screenStack.Top();
		z = below != null ? Mathf.Min(-7000f, below.z - 100f) : -7000f;
		base.Start();
	}

	public void Close()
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

		m_onClose(this);
	}

	class Request
	{
		public System.Action<RequestDialog<T>> onClose;
		public string text;
		public bool required;
	}

	protected string m_text;
	protected bool m_required;
	T m_result;
	bool m_closed = false;
	System.Action<RequestDialog<T>> m_onClose;

	static Queue<Request> s_requests = new Queue<Request>();
}
