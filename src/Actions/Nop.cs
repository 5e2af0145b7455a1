namespace Actions
{
	/// <summary>
	/// Does nothing for the given time: a pause inside a Sequence.
	/// </summary>
	public class Nop : ActionInterval
	{
		private Nop(float duration)
		{
			m_duration = duration;
		}

		public static Nop Create(float duration)
		{
			return new Nop(duration);
		}
	}
}
