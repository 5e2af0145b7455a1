/// <summary>
/// A movie shown from a movie texture (Resources "movies/&lt;name&gt;"), with its skip button.
/// </summary>
public class StandaloneMovie : Movie
{
	public Button skipButton
	{
		get { return m_skipButton; }
	}
}
