namespace Actions
{
	/// <summary>
	/// Repeats a timed action for ever, until it is removed from its ActionManager.
	/// </summary>
	public class Cyclic : Repeat
	{
		private Cyclic(Action action)
			: base(action, -1)
		{
		}

		public static Cyclic Create(ActionInterval action)
		{
			return new Cyclic(action);
		}
	}
}
