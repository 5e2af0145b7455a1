/*
 * Wraps one MediaPackLoader video handle: create opens a file, reads its size and timing, and
 * binds a cleared ARGB32 texture for the loader; play, set_time and update drive playback, raising
 * plugin event EventID, and destroy frees both.
 */
using UnityEngine;


public class WebMPlayer
{
	public float duration;
	public int width, height;
	public int frame_rate_num = 1;
	public int frame_rate_den = 30;
	public int frames_count;
	int m_player_id = -1;
	
	public Texture2D texture;

	public static int EventID = 1000;
	

	~WebMPlayer()
	{
		// Textures can only be destroyed on the main thread, so the finalizer leaves it alone.
		texture = null;
		destroy();
	}
	
	public void create(string path)
	{	
		m_player_id = MediaPackLoader.CreateVideo(path);

		// When CreateVideo gives -1, no info is read and no texture is made, and later calls pass
		// -1 to the loader.
		if (m_player_id!=-1)
		{
			MediaPackLoader.GetVideoInfo(m_player_id, out width,out height,out frame_rate_num,out frame_rate_den,out frames_count,out duration);

			texture = new Texture2D(width,height,TextureFormat.ARGB32,false);
			texture.wrapMode = TextureWrapMode.Clamp;

			// Every pixel is set to transparent black before Apply, so nothing shows until the
			// loader writes a frame.
			for (int i=0;i!=height;++i)
				for (int j=0;j!=width;++j)
					texture.SetPixel(j,i,new Color(0.0f,0.0f,0.0f,0.0f));

			texture.Apply();

			MediaPackLoader.SetVideoTexture(m_player_id,texture.GetNativeTexturePtr());		
			GL.IssuePluginEvent(EventID);
		}	
	}
	
	public void destroy()
	{
		if (texture!=null)
		{
			UnityEngine.Object.Destroy(texture);
			texture = null;
		}
		if (m_player_id!=-1)
		{
			MediaPackLoader.DestroyVideo(m_player_id);
			m_player_id = -1;
		}
	}
	
	public void play()
	{
		MediaPackLoader.PlayVideo(m_player_id,0.0f,duration);
	}

	public void set_time(float time)
	{
		MediaPackLoader.SetVideoTime(m_player_id,time);	
		GL.IssuePluginEvent(EventID);
	}
	
	public void update(float dt)
	{
		if (is_playing())
		{
			MediaPackLoader.UpdateVideo(m_player_id,dt);
			GL.IssuePluginEvent(EventID);
		}
	}

	public bool is_playing()
	{
		return MediaPackLoader.IsVideoPlaying(m_player_id);
	}
}
