using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The app-wide audio on app_root: background music (Resources "music/<name>"), one ambience loop
/// (internoise) and global sounds, all AudioItems on child objects of this object (see AudioItem:
/// silent here, timing kept). The static calls do nothing until the component is awake.
/// </summary>
public class AudioSystem : MonoBehaviourEx
{
	public const string MUSIC_FOLDER = "music/";
	const float FADE_TIME = 1.0f;

	/// <summary>
	/// The music tracks: PlayRandomMusic picks among them, MusicPlayer steps through them.
	/// </summary>
	public static readonly string[] MUSIC_TRACKS = { "forest", "gallows", "amusement_park", "ds_fon" };

	static AudioSystem s_instance = null;
	static bool s_audioEnabled = true;
	static bool s_muted = false;

	AudioHost m_host;
	AudioItem m_currentMusic;
	AudioItem m_currentInternoise;

	public static AudioSystem Instance
	{
		get { return s_instance; }
	}

	/// <summary>
	/// False when the machine has no sound output (App then warns with "no_sound_card" first).
	/// </summary>
	public static bool AudioEnabled
	{
		get { return s_audioEnabled; }
		set { s_audioEnabled = value; }
	}

	public AudioItem currentMusic
	{
		get { return m_currentMusic; }
	}

	public AudioItem currentInternoise
	{
		get { return m_currentInternoise; }
	}

	public override void Awake()
	{
		base.Awake();
		s_instance = this;
		m_host = new AudioHost(gameObject);
	}

	/// <summary>
	/// Plays the track in a loop; the same track already playing goes on undisturbed.
	/// </summary>
	public static void PlayMusic(string name)
	{
		if (s_instance == null)
			return;
		s_instance.DoPlayMusic(name, true);
	}

	/// <summary>
	/// Plays a random track, then another random one when it ends.
	/// </summary>
	public static void PlayRandomMusic()
	{
		if (s_instance == null)
			return;
		s_instance.DoPlayMusic(Randomizer.Select(new List<string>(MUSIC_TRACKS)), false);
	}

	public static void StopMusic()
	{
		if (s_instance == null || s_instance.m_currentMusic == null)
			return;
		FadeAway(s_instance.m_currentMusic);
		s_instance.m_currentMusic = null;
	}

	/// <summary>
	/// Keeps the music that plays; with none, starts random music.
	/// </summary>
	public static void ContinueMusic()
	{
		if (s_instance == null)
			return;
		if (s_instance.m_currentMusic == null || !s_instance.m_currentMusic.isPlaying)
			PlayRandomMusic();
	}

	/// <summary>
	/// True from Mute to UnMute (the window is away): the music, ambience and sounds are heard at
	/// volume 0 and go on playing.
	/// </summary>
	public static bool muted
	{
		get { return s_muted; }
	}

	public static void Mute()
	{
		s_muted = true;
	}

	public static void UnMute()
	{
		s_muted = false;
	}

	public static void PlaySound(string name)
	{
		PlaySound(name, false);
	}

	public static void PlaySound(string name, bool cyclic)
	{
		if (s_instance == null)
			return;
		s_instance.m_host.PlaySound(name, cyclic);
	}

	public static void StopSound(string name)
	{
		if (s_instance == null)
			return;
		s_instance.m_host.StopSound(name);
	}

	/// <summary>
	/// Replaces the ambience loop: the old one fades out, the new one fades in.
	/// </summary>
	public static void PlayInternoise(string name)
	{
		if (s_instance == null)
			return;
		AudioItem current = s_instance.m_currentInternoise;
		if (current != null && current.name == name && current.isPlaying)
			return;
		StopInternoise();
		AudioItem item = s_instance.CreateItem(name, AudioHost.SOUNDS_FOLDER + name);
		item.cyclic = true;
		item.Play();
		item.FadeIn();
		s_instance.m_currentInternoise = item;
	}

	public static void StopInternoise()
	{
		if (s_instance == null || s_instance.m_currentInternoise == null)
			return;
		FadeAway(s_instance.m_currentInternoise);
		s_instance.m_currentInternoise = null;
	}

	/// <summary>
	/// Drops the global sound items that have ended (called on every level load).
	/// </summary>
	public static void UnloadUnusedData()
	{
		if (s_instance == null)
			return;
		List<GameObject> ended = new List<GameObject>();
		foreach (Transform child in s_instance.transform)
		{
			AudioItem item = child.GetComponent<AudioItem>();
			if (item != null && !item.isPlaying && item != s_instance.m_currentMusic && item != s_instance.m_currentInternoise)
				ended.Add(child.gameObject);
		}
		foreach (GameObject go in ended)
			Object.Destroy(go);
	}

	void DoPlayMusic(string name, bool cyclic)
	{
		if (m_currentMusic != null && m_currentMusic.name == name && m_currentMusic.isPlaying)
		{
			m_currentMusic.cyclic = cyclic;
			return;
		}
		StopMusic();
		AudioItem item = CreateItem(name, MUSIC_FOLDER + name);
		item.cyclic = cyclic;
		if (!cyclic)
			item.onFinish = (ended) => { if (m_currentMusic == ended) PlayRandomMusic(); };
		item.Play();
		item.FadeIn();
		m_currentMusic = item;
	}

	AudioItem CreateItem(string name, string resourcePath)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		AudioItem item = go.AddComponent<AudioItem>();
		item.Init(resourcePath);
		return item;
	}

	static void FadeAway(AudioItem item)
	{
		if (item == null)
			return;
		item.onFinish = null;
		item.FadeOut(FADE_TIME);
		Object.Destroy(item.gameObject, FADE_TIME);
	}
}
