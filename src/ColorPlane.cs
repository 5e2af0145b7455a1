using UnityEngine;

/// <summary>
/// An untextured quad of one colour (for example the black side bars App puts beside a narrow view),
/// pivot at its bottom-left corner.
/// </summary>
public class ColorPlane : SpriteBase
{
	public static ColorPlane Create(string name, Vector2 size)
	{
		ColorPlane plane = new GameObject(name).AddComponent<ColorPlane>();
		plane.Init(size);
		return plane;
	}

	public void Init(Vector2 size)
	{
		CreateRenderer(null);
		this.size = size;
	}
}
