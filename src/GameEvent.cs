/// <summary>
/// Callback for game-wide events.
/// </summary>
public delegate void GameEventHandler(GameEvent gameEvent);
