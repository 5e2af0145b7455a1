using UnityEngine;

/// <summary>
/// Marks a sparkle effect object; scenes get one through Scene.CorrectSparkle, which only moves
/// its GameObject to a layer (ZoomScene puts it on the zoom layer).
/// </summary>
public class Sparkle : MonoBehaviour
{
}
