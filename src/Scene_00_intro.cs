/*
 * Plays the intro movie together with separate music and voice tracks, then stops both tracks and
 * loads 01_clinic_street once the movie raises its finish event.
 */
using UnityEngine;

public class Scene_00_intro : Screen
{
    public const string MOVIE_INTRO = "00_intro";
    public const float MOVIE_INTRO_DURATION = 66.0f;

    public override void Start()
    {
        base.Start();
        
        PlaySound("movie_sounds/00_intro");
        PlayVoice("movie_sounds/00_intro_voice");

        Movie movie = PlayMovie(MOVIE_INTRO, MOVIE_INTRO_DURATION, "00_intro.srt", null);
        movie.onFinish += delegate()
        {
            StopSound("movie_sounds/00_intro");
            StopVoice("movie_sounds/00_intro_voice");
            App.LoadLevel("01_clinic_street");
        };
    }
}
