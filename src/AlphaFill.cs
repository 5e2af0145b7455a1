using UnityEngine;

/// <summary>
/// Camera component that fills the alpha channel of what a camera draws into a texture, so a
/// render texture shown by a sprite (MainMenuScreen, ZoomScene) is opaque. The stand-in engine
/// draws nothing, so the component has no work of its own.
/// </summary>
public class AlphaFill : MonoBehaviour
{
}
