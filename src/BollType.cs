/// <summary>
/// Two values, Red and Yellow; Red is zero, the default.
/// </summary>
public enum BollType
{
    Red,
    Yellow
}
