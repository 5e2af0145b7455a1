using System;
using UnityEngine;

/// <summary>
/// Represents handling a mouse event.
/// </summary>
/// <param name="e">The mouse event's information.</param>
[Serializable]
public delegate void MouseEventHandler<TEventArgs>(MouseResponder sender, TEventArgs e)
    where TEventArgs : EventArgs;
