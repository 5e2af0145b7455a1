#if UNITY_IPHONE && !UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX

using System;
using UnityEngine;
using Object = UnityEngine.Object;

//////////////////////////////////////////////////////////////////////////////
// MobileAlertView
//   - base class for platform specific implementations of mobile alert views
//   - custom implementations should inherit from this class and override the
//     ShowAlert method to display a native alert view on iOS, for example

public abstract class MobileAlertView : MonoBehaviourEx
{
	// name of game object we receive messages with
	protected const string ALERT_HANDLER_NAME = "AlertViewHandler";

    private static MobileAlertView s_instance = null;
	public event Action<int> buttonTap;

	protected abstract void ShowAlert(string title, string message, params string[] buttons);

	// callback from native code
    private void ButtonTapHandler(string buttonIndex)
    {
        if (this.buttonTap != null)
            this.buttonTap(int.Parse(buttonIndex));

        if (s_instance != null)
        {
            // clean up
            Object.Destroy(s_instance.gameObject);
            s_instance = null;
        }
    }

	public virtual void DismissWithClickedButtonIndex(int buttonIndex)
	{
		if (s_instance != null)
		{
			// clean up
			Object.Destroy(s_instance.gameObject);
			s_instance = null;
		}
	}
}

#endif // #if UNITY_IPHONE
