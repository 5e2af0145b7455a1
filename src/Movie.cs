using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// A cut-scene played over the screen. Play builds the movie object: a full-screen picture (a
/// Sprite on the same object) with a skip button (skip_button) in its bottom-right corner. After
/// the duration given to Play, or when skipped (a click on the skip button, Escape while the
/// button is shown, or Stop), it raises onFinish and destroys itself. Subtitles from an .srt text
/// are logged as their time comes.
/// </summary>
public class Movie : MonoBehaviourEx
{
	public System.Action onFinish;

	/// <summary>
	/// The subclass follows App.is_video_compressed: WebM video (StandaloneWebMMovie) or a movie
	/// texture (StandaloneMovie). onstart, when given, is called once the movie has started.
	/// </summary>
	public static Movie Play(string name, float duration, System.Action onstart)
	{
		GameObject go = new GameObject("movie_" + name);
		Movie movie;
		if (App.is_video_compressed)
		{
			movie = go.AddComponent<StandaloneWebMMovie>();
		}
		else
		{
			movie = go.AddComponent<StandaloneMovie>();
		}
		movie.Init(name, duration);

		if (onstart != null)
		{
			onstart();
		}
		return movie;
	}

	/// <summary>
	/// Reads the subtitles of the .srt table the caller names (e.g. "00_intro.srt") from where the
	/// localization came from: the node of that name in localization.xml ("table_" prefix dropped,
	/// as Localization names its tables; Localization itself skips these nodes), or else the
	/// TextAsset of that name in the localization directory (text/&lt;language&gt;).
	/// </summary>
	public void LoadSubtitles(string srtTableName)
	{
		string text = null;
		if (Localization.extLocKit != null)
		{
			foreach (XmlNode node in Localization.extLocKit.SelectSingleNode("Localization").ChildNodes)
			{
				string name = node.Name.IndexOf("table_") == 0 ? node.Name.Substring(6) : node.Name;
				if (name == srtTableName)
				{
					text = node.InnerText;
				}
			}
		}
		else
		{
			TextAsset asset = Resources.Load(Localization.rootDirectory + "/" + srtTableName, typeof(TextAsset)) as TextAsset;
			if (asset != null && asset.text.Length > 0)
			{
				text = asset.text;
			}
		}
		if (text == null)
		{
			DebugUtils.Log("no subtitles " + srtTableName);
			return;
		}
		m_subtitles = ParseSrt(text);
		m_nextSubtitle = 0;
	}

	/// <summary>
	/// Ends the movie now: onFinish is raised as when it plays to its end.
	/// </summary>
	public void Stop()
	{
		if (m_finished)
		{
			return;
		}
		m_finished = true;

		OnStop();
		if (onFinish != null)
		{
			onFinish();
		}
		Object.Destroy(gameObject);
	}

	public override void DoUpdate(float timeDelta)
	{
		base.DoUpdate(timeDelta);
		if (m_finished)
		{
			return;
		}

		m_time += timeDelta;
		while (m_subtitles != null && m_nextSubtitle < m_subtitles.Count && m_subtitles[m_nextSubtitle].Key <= m_time)
		{
			System.Console.WriteLine("[subtitle] " + m_subtitles[m_nextSubtitle].Value);
			m_nextSubtitle++;
		}

		if (m_time >= m_duration)
		{
			Stop();
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && m_skipButton.visible)
		{
			// Escape presses the skip button: a disabled button keeps the movie going, and the
			// handlers callers added to the button run as on a click.
			Vector2 p = m_skipButton.globalPos;
			m_skipButton.LeftMouseDown(p);
			m_skipButton.LeftMouseUp(p);
		}
	}

	protected virtual void Init(string name, float duration)
	{
		m_duration = duration;

		Sprite picture = gameObject.AddComponent<Sprite>();
		picture.Init(Shader.Find("evnodor/Sprites/Normal"), LoadPicture(name));
		picture.width = App.ScreenWidth;
		picture.height = App.ScreenHeight;
		picture.Resize();
		picture.HotSpotToCenter();
		transform.position = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, Z);

		m_skipButton = Button.Create("skip_button", Shader.Find("evnodor/Sprites/Normal"),
			WebPTexturesCache.GetTextureEx("gui/common/skip"), new Vector2(200, 80));
		m_skipButton.AttachTo(gameObject);
		m_skipButton.transform.position = new Vector3(App.ScreenWidth - 250, 40, Z - 10);
		m_skipButton.onMouseClick += button => Stop();
	}

	/// <summary>
	/// The texture the movie is shown in.
	/// </summary>
	protected virtual Texture LoadPicture(string name)
	{
		return Resources.Load("movies/" + name) as Texture;
	}

	/// <summary>
	/// Called once when the movie ends, before onFinish.
	/// </summary>
	protected virtual void OnStop()
	{
	}

	/// <summary>
	/// (start time in seconds, text) for each block of an .srt text: a number line, a
	/// "00:00:01,000 --> 00:00:04,000" line, then the text lines.
	/// </summary>
	static List<KeyValuePair<float, string>> ParseSrt(string srt)
	{
		List<KeyValuePair<float, string>> subtitles = new List<KeyValuePair<float, string>>();
		string[] lines = srt.Replace("\r", string.Empty).Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			int arrow = lines[i].IndexOf("-->");
			if (arrow < 0)
			{
				continue;
			}

			float start = (float)System.TimeSpan.Parse(lines[i].Substring(0, arrow).Trim().Replace(',', '.'), CultureInfo.InvariantCulture).TotalSeconds;
			string text = string.Empty;
			while (i + 1 < lines.Length && lines[i + 1].Trim().Length > 0)
			{
				i++;
				text += (text.Length > 0 ? " " : string.Empty) + lines[i].Trim();
			}
			subtitles.Add(new KeyValuePair<float, string>(start, text));
		}
		return subtitles;
	}

	const float Z = -5000;

	protected Button m_skipButton;
	float m_duration;
	float m_time = 0;
	bool m_finished = false;
	List<KeyValuePair<float, string>> m_subtitles = null;
	int m_nextSubtitle = 0;
}
