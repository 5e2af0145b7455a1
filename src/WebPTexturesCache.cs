using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads textures by Resources path once and hands out the same texture on later requests.
/// </summary>
public static class WebPTexturesCache
{
	private static Dictionary<string, Texture> s_textures = new Dictionary<string, Texture>();

	public static Texture GetTextureEx(string path)
	{
		Texture texture;
		if (!s_textures.TryGetValue(path, out texture) || texture == null)
		{
			texture = Resources.Load(path) as Texture;
			s_textures[path] = texture;
		}
		return texture;
	}
}
