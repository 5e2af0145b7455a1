/*
 * Plays the flashback movie with its subtitles and sound, then loads the main menu when it
 * finishes; the built-in skip button is hidden, and a click on the zone or the Escape key stops
 * the movie instead.
 */
using UnityEngine;

public class LoadMuvie : Screen
{
    [SerializeField]
    private ActiveZone m_zone;
	private Movie m_mov;

	public override void Start()
	{
		base.Start();
		m_mov=PlayMovie("flashback",44,"00_flashback.srt",() =>{PlaySound(m_sounds["flashback"]);});
		m_mov.onFinish+=() => {
            StopSound(m_sounds["flashback"]);
			App.LoadLevel("main_menu");
		};

        // Both standalone movie types carry their own skip button, so it is hidden for whichever
        // type PlayMovie returned.
        if (m_mov as StandaloneMovie != null)
        {
            (m_mov as StandaloneMovie).skipButton.Hide();
        }
        else if (m_mov as StandaloneWebMMovie != null)
        {
            (m_mov as StandaloneWebMMovie).skipButton.Hide();
        }

        m_zone.onMouseClick += delegate(MouseResponder click)
        {
            m_mov.Stop();
        };

	}

    public override void DoUpdate(float timeDelta)
    {
        if (Input.GetKeyDown(KeyCode.Escape) && m_mov)
        {
            m_mov.Stop();
        }
    }
}
