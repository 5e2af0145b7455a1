using UnityEngine;

/// <summary>
/// Put on a sprite that shows what another camera draws into a texture: App's mouse search
/// turns a hit on the sprite into a ray through `camera`, so clicks reach the objects that
/// camera sees.
/// </summary>
public class RayCaster : MonoBehaviour
{
	public new Camera camera
	{
		get;
		set;
	}
}
