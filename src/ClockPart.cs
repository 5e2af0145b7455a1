/// <summary>
/// Numbers of the clock parts (0..11) handed to IngamePanel.GetClockPart by name.
/// </summary>
public static class ClockPart
{
	public static class Type
	{
		/// <summary>
		/// The chip of 27_zoom_box; 7 is one of the two part numbers (7 and 9) no scene passes as
		/// a literal.
		/// </summary>
		public const int Chip = 7;
	}
}
