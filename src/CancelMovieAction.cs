/// <summary>
/// Selects which input, if any, may skip a playing movie.
/// </summary>
public enum CancelMovieAction
{
    /// <summary>
    /// Movie can't be cancelled
    /// </summary>
    NoneCancel,
    /// <summary>
    /// Movie can be cancelled by single tap
    /// </summary>
    CancelOnTap,
    /// <summary>
    /// Movie can be cancelled by double tap
    /// </summary>
    CancelOnDoubleTap
}
