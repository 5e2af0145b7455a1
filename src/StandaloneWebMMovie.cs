using System.IO;
using UnityEngine;

/// <summary>
/// A movie decoded from "&lt;dataPath&gt;/movies/&lt;name&gt;.webm" by WebMPlayer, with its skip
/// button. The player runs for the duration given to Movie.Play.
/// </summary>
public class StandaloneWebMMovie : Movie
{
	public Button skipButton
	{
		get { return m_skipButton; }
	}

	protected override void Init(string name, float duration)
	{
		m_player = new WebMPlayer();
		m_player.create(Path.Combine(Application.dataPath, "movies/" + name + ".webm"));
		m_player.duration = duration;
		base.Init(name, duration);
		m_player.play();
	}

	protected override Texture LoadPicture(string name)
	{
		return m_player.texture;
	}

	public override void DoUpdate(float timeDelta)
	{
		m_player.update(timeDelta);
		base.DoUpdate(timeDelta);
	}

	protected override void OnStop()
	{
		m_player.destroy();
	}

	WebMPlayer m_player;
}
