/*
 * Shows the publisher logos listed in splash.ini beside the game folder, one after another, before
 * the normal logo-screen finish. Start loads every image into a queue and calls Finish right away.
 * Each Finish call swaps in the next texture and restarts the timer, and the base Finish runs only
 * once the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

public class PublisherLogoScreen : LogoScreen
{
	private Queue<Texture> m_logoTextures = new Queue<Texture>();

	public override void Start()
	{
		base.Start();
		PrepareLogoInfo();

		Finish();
	}

	protected override void Finish(MouseResponder mrsp=null)
	{
		if (m_finishing)
		{
			return;
		}
			
		if (m_logoTextures.Count > 0)
		{
			m_logo.texture = m_logoTextures.Dequeue();

			if (m_endTimer == null)
			{
				InitTimer();
			}
			else
			{
				m_endTimer.timeToFire = m_duration;
			}
		}
		else
		{
			base.Finish(mrsp);
		}
	}

	private void PrepareLogoInfo()
	{
		string app_path = Application.dataPath + "/..";
		string splash_ini = app_path + "/splash.ini";
		if (File.Exists(splash_ini))
		{
			StringTable st = new StringTable();
			try
			{
				st.Load(splash_ini);
			}
			catch (System.Exception e)
			{
				// A parse failure is logged, and the loop below still runs over whatever keys were
				// loaded.
				Debug.LogError("error parsing splash.ini");
				Debug.LogError(e);
			}

			foreach (string key in st.keys)
			{
				// Only keys starting with "logo" are used, and their values are paths relative to
				// the game folder.
				if (key.IndexOf("logo") == 0)
				{
					string filename = st[key];
					string path = Path.Combine(app_path, filename);

					if (File.Exists(path))
					{
						Texture2D texture = new Texture2D(App.ScreenWidth, App.ScreenHeight);
						FileStream stream = File.Open(path, FileMode.Open);
						BinaryReader imageReader = new BinaryReader(stream);
						// LoadImage resizes the texture to the decoded image, so the screen-sized
						// allocation is only a starting size.
						texture.LoadImage(imageReader.ReadBytes((int)stream.Length));
						m_logoTextures.Enqueue(texture);
						imageReader.Close();
						stream.Close();
					}
				}
			}
		}
	}
}
