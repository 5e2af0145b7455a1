/// <summary>
/// Callback for game-wide events.
/// </summary>
public delegate void GameEventHandler(GameEvent gameEvent);

/// <summary>
/// A game-wide event: who raised it, and whether a handler took it.
/// </summary>
public class GameEvent
{
	public object author;
	public bool processed { get; set; }
}
