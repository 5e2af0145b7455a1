namespace Actions
{
	/// <summary>
	/// An action that runs once on the target it was started with and then ends: the base of the
	/// instant actions (CallFunc) and of the timed ones (ActionInterval).
	/// </summary>
	public abstract class SingleAction : Action
	{
	}
}
