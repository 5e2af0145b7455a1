using UnityEngine;

/// <summary>
/// Camera post effects (the water-drop effect of the underwater locations). Screen.InitApp puts
/// it on the game camera; HiddenObjectScene stops the water drops when it opens. The stand-in
/// engine renders nothing, so no effect ever runs and there is nothing to stop.
/// </summary>
public class PostEffectsSystem : MonoBehaviour
{
	public static void StopWaterDrop()
	{
	}
}
