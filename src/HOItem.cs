/// <summary>
/// An item of a hidden-object round; zone is the enclosing area it must be found in, if any.
/// </summary>
public class HOItem : Sprite
{
	public HiddenObjectActiveZone zone;
}
