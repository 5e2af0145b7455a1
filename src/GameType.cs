/// <summary>
/// Difficulty modes stored as an int in UserProfile.options.gameType (-1 = not chosen yet).
/// ModeSelect writes 0 (regular), 1 (casual) or 2 (expert). Casual drains the hint cooldown at
/// full speed (IngamePanel), regular the skip cooldown (MinigamePanel), expert has no skip.
/// </summary>
public static class GameType
{
	public const int Medium = 0;
	public const int Deranged = 1;
	public const int Easy = 2;
	public const int UnlimitedMode = 3;
}
