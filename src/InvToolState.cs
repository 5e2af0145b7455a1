/// <summary>
/// Values of Tool.state for tools that can be spoiled: a broken tool (state 0) leaves the inventory.
/// </summary>
public static class InvToolState
{
	public const int Broken = 0;
	public const int Normal = Tool.State.Active;
}
