using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sounds of one owner (a screen, or AudioSystem itself): each is an AudioItem on a child
/// object of the owner named after the sound. Sounds and voices come from Resources
/// "sounds/<name>"; GetMusicItem takes a full Resources path. One item is kept per name (played
/// again from the start); PlaySoundMultiShot makes a new item each time that goes away when done.
/// </summary>
public class AudioHost
{
	public const string SOUNDS_FOLDER = "sounds/";

	GameObject m_owner;
	Dictionary<string, AudioItem> m_items = new Dictionary<string, AudioItem>();
	List<AudioItem> m_multiShots = new List<AudioItem>();

	public AudioHost(GameObject owner)
	{
		m_owner = owner;
	}

	public AudioItem PlaySound(string name, bool cyclic)
	{
		AudioItem item = GetItem(name, SOUNDS_FOLDER + name);
		item.cyclic = cyclic;
		item.Play();
		return item;
	}

	/// <summary>
	/// Plays the sound once after delay seconds.
	/// </summary>
	public AudioItem PlaySoundAt(string name, float delay)
	{
		AudioItem item = GetItem(name, SOUNDS_FOLDER + name);
		item.cyclic = false;
		item.PlayAt(delay);
		return item;
	}

	/// <summary>
	/// Plays a new copy, so the same sound can overlap itself.
	/// </summary>
	public AudioItem PlaySoundMultiShot(string name)
	{
		m_multiShots.RemoveAll(i => i == null);
		AudioItem item = CreateItem(name, SOUNDS_FOLDER + name);
		item.destroyOnFinish = true;
		m_multiShots.Add(item);
		item.Play();
		return item;
	}

	/// <summary>
	/// Leaves the sound running when it already plays; otherwise starts it.
	/// </summary>
	public AudioItem ContinueSound(string name)
	{
		AudioItem item = GetItem(name, SOUNDS_FOLDER + name);
		if (!item.isPlaying)
			item.Play();
		return item;
	}

	public AudioItem PlayVoice(string name)
	{
		return PlaySound(name, false);
	}

	/// <summary>
	/// Stops the sound and its multi-shot copies.
	/// </summary>
	public void StopSound(string name)
	{
		AudioItem item;
		if (m_items.TryGetValue(name, out item) && item != null)
			item.Stop();
		foreach (AudioItem shot in m_multiShots)
		{
			if (shot != null && shot.name == name)
				shot.Stop();
		}
	}

	public void StopVoice(string name)
	{
		StopSound(name);
	}

	/// <summary>
	/// The item for an ambience loop, not started.
	/// </summary>
	public AudioItem GetInternoiseItem(string name)
	{
		return GetItem(name, SOUNDS_FOLDER + name);
	}

	/// <summary>
	/// The item for the Resources path, not started.
	/// </summary>
	public AudioItem GetMusicItem(string path)
	{
		return GetItem(path, path);
	}

	AudioItem GetItem(string name, string resourcePath)
	{
		AudioItem item;
		if (m_items.TryGetValue(name, out item) && item != null)
			return item;
		item = CreateItem(name, resourcePath);
		m_items[name] = item;
		return item;
	}

	AudioItem CreateItem(string name, string resourcePath)
	{
		GameObject go = new GameObject(name);
		if (m_owner != null)
			go.transform.parent = m_owner.transform;
		AudioItem item = go.AddComponent<AudioItem>();
		item.Init(resourcePath);
		return item;
	}
}
