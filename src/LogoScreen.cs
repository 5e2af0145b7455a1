using UnityEngine;

/// <summary>
/// A logo shown for m_duration seconds, or until m_logo is clicked; then Finish hands over to the
/// next level: publisher_logo (PublisherLogoScreen) -> evmelin_logo (EvmelinLogo) ->
/// loading_screen (LoadingScreen, which goes on to main_menu).
/// </summary>
public class LogoScreen : Screen
{
	[SerializeField]
	protected Sprite m_logo;

	[SerializeField]
	protected float m_duration = 3.0f;

	protected Timer m_endTimer = null;
	protected bool m_finishing = false;

	const float FadeTime = 0.5f;

	public override void Start()
	{
		base.Start();
		m_logo.onMouseClick += Finish;
		InitTimer();
	}

	/// <summary>
	/// The timer repeats, so a subclass that shows several logos resets timeToFire for each one;
	/// every firing calls Finish.
	/// </summary>
	protected void InitTimer()
	{
		m_endTimer = gameObject.AddComponent<Timer>();
		m_endTimer.Init(m_duration, timer => Finish(), true);
	}

	/// <summary>
	/// Fades the logo out, then loads the next level. Calls after the first one do nothing.
	/// </summary>
	protected virtual void Finish(MouseResponder mrsp = null)
	{
		if (m_finishing)
		{
			return;
		}
		m_finishing = true;

		string nextLevel = (this is PublisherLogoScreen) ? "evmelin_logo" : "loading_screen";
		FadeOut(FadeTime);
		AddTimer(FadeTime, timer => App.LoadLevel(nextLevel));
	}
}
