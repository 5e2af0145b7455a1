/// <summary>
/// A GameElement that only groups others (shown, hidden, moved and faded together).
/// </summary>
public class GameContainer : GameElement
{
}
