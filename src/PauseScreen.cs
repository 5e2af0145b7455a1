/// <summary>
/// The screen shown while the game window has no focus (level "pause_screen"): App loads it on
/// focus loss and pops instance on focus back.
/// </summary>
public class PauseScreen : Screen
{
	public static PauseScreen instance
	{
		get { return s_instance; }
	}

	public override void Awake()
	{
		base.Awake();
		s_instance = this;
	}

	public override void OnLeave()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
		base.OnLeave();
	}

	static PauseScreen s_instance = null;
}
