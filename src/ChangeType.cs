namespace Towel;

/// <summary>
/// Playback direction and looping for a movie; the cycled modes never end on their own, so
/// something else must stop them.
/// </summary>
public enum ChangeType
{
    /// <summary>
    /// Plays movie from start to end
    /// </summary>
    StartToEnd,
    /// <summary>
    /// Plays movie from start to end and restarts it from the beginning, infinitely
    /// </summary>
    StartToEndCycled,
    /// <summary>
    /// Plays movie from start to end and back to start
    /// </summary>
    PingPong,
    /// <summary>
    /// Plays infinitely from start to end and then from end to start
    /// </summary>
    PingPongCycled,
    /// <summary>
    /// Plays movie from end to start 
    /// </summary>
    EndToStart,
    /// <summary>
    /// Plays movie from end to start and restarts it infinitely
    /// </summary>
    EndToStartCycled,
    /// <summary>
    /// Stops play
    /// </summary>
    None

}
