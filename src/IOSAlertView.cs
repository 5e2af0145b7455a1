#if UNITY_IPHONE && !UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX

using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Object = UnityEngine.Object;

//////////////////////////////////////////////////////////////////////////////
// IOSAlertView
//   - platform specific implementation of mobile alert views
//   - for iOS, creates a native alert view via native plugin code

public class IOSAlertView : MobileAlertView
{
    [DllImport("__Internal")]
    static extern private void _showAlertViewWith1Button(string title, string message,
                                                         string unityHandlerName,
                                                         string buttonTitle);

    [DllImport("__Internal")]
    static extern private void _showAlertViewWith2Button(string title, string message,
                                                         string unityHandlerName,
                                                         string buttonTitle1, string buttonTitle2);

    [DllImport("__Internal")]
    static extern private void _showAlertViewWith3Button(string title, string message,
                                                         string unityHandlerName,
                                                         string buttonTitle1, string buttonTitle2, string buttonTitle3);

    [DllImport("__Internal")]
    static extern private void _showAlertViewWith4Button(string title, string message,
                                                         string unityHandlerName,
                                                         string buttonTitle1, string buttonTitle2, string buttonTitle3, string buttonTitle4);

    [DllImport("__Internal")]
    static extern private void _dismissWithClickedButtonIndex(int buttonIndex);

    protected override void ShowAlert(string title, string message, params string[] buttons)
    {
        if (Application.isEditor)
        {
            // for editor simulation
            Debug.Log("IOSAlertView -> ShowAlert");
        }
        else
        {
            switch (buttons.Length)
            {
                case 1:
                    _showAlertViewWith1Button(title, message,
                                                  ALERT_HANDLER_NAME,
                                                  buttons[0]);
                    break;

                case 2:
                    _showAlertViewWith2Button(title, message,
                                                  ALERT_HANDLER_NAME,
                                                  buttons[0], buttons[1]);
                    break;

                case 3:
                    _showAlertViewWith3Button(title, message,
                                                  ALERT_HANDLER_NAME,
                                                  buttons[0], buttons[1], buttons[2]);
                    break;

                case 4:
                    _showAlertViewWith4Button(title, message,
                                                  ALERT_HANDLER_NAME,
                                                  buttons[0], buttons[1], buttons[2], buttons[3]);
                    break;

                default:
                    throw new ArgumentException();
            }
        }
    }

    public override void DismissWithClickedButtonIndex(int buttonIndex)
    {
        _dismissWithClickedButtonIndex(buttonIndex);
        base.DismissWithClickedButtonIndex(buttonIndex);
    }
}

#endif // #if UNITY_IPHONE
