using UnityEngine;

/// <summary>
/// Texture loading that respects the HD/SD texture sets. ResourcesLoad loads a texture from
/// Resources; SubstituteIfHDDevice, on an HD device (App.isHD), has the sprites under a
/// component load their WebP textures (the HD set) where they name one.
/// </summary>
public static class SubstituteHDTextures
{
	public static Texture ResourcesLoad(string path)
	{
		return Resources.Load(path) as Texture;
	}

	public static void SubstituteIfHDDevice(Component component)
	{
		if (!App.isHD)
		{
			return;
		}
		foreach (Sprite sprite in component.GetComponentsInChildren<Sprite>(true))
		{
			if (!string.IsNullOrEmpty(sprite.webpTexturePath))
			{
				sprite.loadWebPTexture();
			}
		}
	}
}
