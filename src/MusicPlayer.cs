/// <summary>
/// The extras screen's music player: steps through AudioSystem.MUSIC_TRACKS by index and plays
/// the chosen track as the app's music.
/// </summary>
public class MusicPlayer : MonoBehaviourEx
{
	int m_index = 0;
	bool m_playing = false;

	public int index
	{
		get { return m_index; }
		set { m_index = value; }
	}

	public int tracksLength
	{
		get { return AudioSystem.MUSIC_TRACKS.Length; }
	}

	public void PlayTrack()
	{
		m_playing = true;
		AudioSystem.PlayMusic(AudioSystem.MUSIC_TRACKS[m_index]);
	}

	public void StopTrack()
	{
		m_playing = false;
		AudioSystem.StopMusic();
	}

	/// <summary>
	/// After index changed: a playing player moves to the new track, a stopped one stays silent.
	/// </summary>
	public void SwitchTrack()
	{
		if (m_playing)
		{
			AudioSystem.StopMusic();
			PlayTrack();
		}
	}
}
