/*
 * Delegate for Movie callbacks: the sender movie plus EventArgs-derived event data.
 */
using System;
using UnityEngine;

public delegate void MovieEventHandler<TEventArgs>(Movie sender, TEventArgs e)
    where TEventArgs : EventArgs;
