namespace Actions
{
	/// <summary>
	/// FadeTo full opacity (1).
	/// </summary>
	public class FadeIn : FadeTo
	{
		private FadeIn(float duration)
			: base(duration, 1)
		{
		}

		public static FadeIn Create(float duration)
		{
			return new FadeIn(duration);
		}
	}
}
