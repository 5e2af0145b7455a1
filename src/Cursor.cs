using System;
using UnityEngine;

/// <summary>
/// A mouse cursor drawn as a (usually animated) sprite that App moves with the mouse, or shown by the
/// system when useSystemCursor is set (systemRepresentation is the loaded system cursor handle).
/// </summary>
public class Cursor : Sprite
{
	public enum Type
	{
		Default,
		Hand,
		HandAnimated,
		Link,
		Zoom,
		MoveLeft,
		MoveRight,
		MoveUp,
		MoveDown,
		MoveLeftUp,
		MoveRightUp,
		MoveLeftDown,
		MoveRightDown,
		PunishIn,
		PunishOut,
		None
	}

	/// <summary>
	/// The cursor follows the mouse just in front of the ray's origin, so it takes no hits itself.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		omitColliderAutoCreation = true;
		ignoreMouse = true;
	}

	public string systemCursorPath
	{
		get;
		set;
	}

	public IntPtr systemRepresentation
	{
		get;
		set;
	}

	public bool useSystemCursor
	{
		get;
		set;
	}
}
