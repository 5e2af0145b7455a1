// Stand-in for the native WebM plugin (MediaPackLoader): compiled into the game, it keeps each video's play state.
using System;
using System.Collections.Generic;

/// <summary>
/// The calls of the native WebM plugin that WebMPlayer makes. The plugin is not on this machine,
/// so each video is kept here as its play state: the time runs on in UpdateVideo from the start to
/// the end given to PlayVideo, and it plays until the end. Nothing is decoded: GetVideoInfo
/// reports a 0 x 0 picture and a 0 duration (the caller sets the duration it knows). The table is
/// locked because WebMPlayer's finalizer may destroy a video from the finalizer thread.
/// </summary>
public static class MediaPackLoader
{
	/// <summary>
	/// Returns the new video's id.
	/// </summary>
	public static int CreateVideo(string path)
	{
		lock (s_videos)
		{
			int id = s_nextId++;
			s_videos.Add(id, new Video());
			return id;
		}
	}

	public static void DestroyVideo(int id)
	{
		lock (s_videos)
		{
			s_videos.Remove(id);
		}
	}

	public static void GetVideoInfo(int id, out int width, out int height, out int frameRateNum, out int frameRateDen, out int framesCount, out float duration)
	{
		width = 0;
		height = 0;
		frameRateNum = 30;
		frameRateDen = 1;
		framesCount = 0;
		duration = 0;
	}

	public static void SetVideoTexture(int id, IntPtr texture)
	{
	}

	public static void PlayVideo(int id, float from, float to)
	{
		lock (s_videos)
		{
			Video video = s_videos[id];
			video.time = from;
			video.end = to;
			video.playing = from < to;
		}
	}

	public static void SetVideoTime(int id, float time)
	{
		lock (s_videos)
		{
			s_videos[id].time = time;
		}
	}

	public static void UpdateVideo(int id, float dt)
	{
		lock (s_videos)
		{
			Video video = s_videos[id];
			if (video.playing)
			{
				video.time += dt;
				video.playing = video.time < video.end;
			}
		}
	}

	/// <summary>
	/// An unknown id (a destroyed video, or WebMPlayer's -1) is not playing.
	/// </summary>
	public static bool IsVideoPlaying(int id)
	{
		lock (s_videos)
		{
			Video video;
			return s_videos.TryGetValue(id, out video) && video.playing;
		}
	}

	class Video
	{
		public float time = 0;
		public float end = 0;
		public bool playing = false;
	}

	static int s_nextId = 1;
	static Dictionary<int, Video> s_videos = new Dictionary<int, Video>();
}
