namespace Actions
{
	/// <summary>
	/// FadeTo zero opacity.
	/// </summary>
	public class FadeOut : FadeTo
	{
		private FadeOut(float duration)
			: base(duration, 0)
		{
		}

		public static FadeOut Create(float duration)
		{
			return new FadeOut(duration);
		}
	}
}
