using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screens on show, the top one in front and taking input. A screen joins the stack of the App
/// (App.screenStack) when it starts: Screen.Start posts "ScreenStarted", which the stack observes.
/// Push tells the old top OnResignTop and freezes it when the new screen freezesStackOnPush, then
/// tells the new screen OnEnter and OnBecameTop. Pop tells the screen OnLeave and destroys it
/// (Destroy); when it was the top, the new top is unfrozen and told OnBecameTop. Clear pops all (App
/// clears the stack before it loads a new location).
/// </summary>
public class ScreenStack
{
	private List<Screen> m_screens = new List<Screen>();

	public ScreenStack()
	{
		NotificationCenter.AddObserver("ScreenStarted", OnScreenStarted);
	}

	private void OnScreenStarted(Notification notification)
	{
		// Only the App's stack takes starting screens; an older stack left over is not used.
		if (App.screenStack == this)
		{
			Push(notification.sender as Screen);
		}
	}

	public void Push(Screen screen)
	{
		if (screen == null || m_screens.Contains(screen))
		{
			return;
		}
		Screen previous = Top();
		if (previous != null)
		{
			previous.OnResignTop();
			if (screen.freezesStackOnPush)
			{
				previous.Freeze();
			}
		}
		m_screens.Add(screen);
		screen.screenStack = this;
		screen.OnEnter();
		screen.OnBecameTop();
	}

	public void Pop()
	{
		Pop(Top());
	}

	public void Pop(Screen screen)
	{
		if (screen == null)
		{
			return;
		}
		int index = m_screens.IndexOf(screen);
		if (index < 0)
		{
			return;
		}
		bool wasTop = index == m_screens.Count - 1;
		m_screens.RemoveAt(index);
		Leave(screen);

		if (wasTop)
		{
			Screen top = Top();
			if (top != null)
			{
				top.UnFreeze();
				top.OnBecameTop();
			}
		}
	}

	public Screen Top()
	{
		// Screens destroyed without a Pop are dropped.
		m_screens.RemoveAll(s => s == null);
		return m_screens.Count > 0 ? m_screens[m_screens.Count - 1] : null;
	}

	public void Clear()
	{
		while (m_screens.Count > 0)
		{
			Screen screen = m_screens[m_screens.Count - 1];
			m_screens.RemoveAt(m_screens.Count - 1);
			if (screen != null)
			{
				Leave(screen);
			}
		}
	}

	private static void Leave(Screen screen)
	{
		screen.OnLeave();
		screen.screenStack = null;
		// Through the screen's own Destroy: IngameMenuScreen and HintScreen reset their "shown"
		// statics there, so they can be opened again.
		screen.Destroy();
	}
}
