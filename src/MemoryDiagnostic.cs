using UnityEngine;

/// <summary>
/// Memory figures for the developer console (App's texturesmemoryusage and memory commands).
/// </summary>
public static class MemoryDiagnostic
{
	/// <summary>
	/// Bytes the loaded textures take, at 4 bytes a pixel.
	/// </summary>
	public static long GetTexturesMemoryUsage()
	{
		long total = 0;
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Texture)))
		{
			Texture texture = (Texture)o;
			total += (long)texture.width * texture.height * 4;
		}
		return total;
	}

	/// <summary>
	/// Managed memory in use, in kilobytes (App divides by 1024 and shows megabytes).
	/// </summary>
	public static long GetUsedMemory()
	{
		return System.GC.GetTotalMemory(false) / 1024;
	}
}
