using UnityEngine;

/// <summary>
/// Hints for touch screens, where there is no cursor to show what a spot does: a copy of the
/// cursor sprite is put on the spot instead. minLowBound is the lowest screen y such a copy may
/// stand at (above the bottom bar); App raises it on phones.
/// </summary>
public static class TouchScreenHint
{
	public static float minLowBound
	{
		get;
		set;
	}

	/// <summary>
	/// A new sprite with the cursor's texture, hot spot and size, under parent, at the world
	/// position pos.
	/// </summary>
	public static Sprite CopyCursor(GameObject cursor, Vector3 pos, Transform parent)
	{
		Sprite source = cursor.GetComponent<Sprite>();
		Sprite copy = Sprite.Create(cursor.name + "_copy", Shader.Find("evnodor/Sprites/Normal"), source.texture,
		                            source.hotSpot, new Vector2(source.width, source.height));
		copy.transform.parent = parent;
		copy.transform.position = pos;
		return copy;
	}

	/// <summary>
	/// On a phone, shows the portal's cursor on it for two seconds (kept above minLowBound); on
	/// other devices the real cursor does that, so nothing happens.
	/// </summary>
	public static void ShowNavigationCursor(ActiveZone zone)
	{
		if (!App.isPhone)
		{
			return;
		}
		Vector3 position = zone.transform.position;
		position.y = Mathf.Max(position.y, minLowBound);
		position.z -= 1;
		Sprite sprite = CopyCursor(App.cursors[zone.cursor], position, zone.transform);
		sprite.ignoreMouse = true;
		sprite.AddTimer(2, delegate(Timer t) {
			sprite.Destroy();
		});
	}
}
