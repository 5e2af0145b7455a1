/*
 * Runs a screen: it picks and starts background music from a per-screen atmosphere setting, builds
 * a full-screen input blocker in Awake, and, in the editor, builds an app root, camera and default
 * profile when the scene runs alone. Awake has to run before BlockInput or UnblockInput, because
 * it creates the blocker they toggle. Start posts a notification and then updates the music.
 * OnLeave and the freeze overrides walk the child MonoBehaviourEx components. Sound calls go
 * through one lazily created AudioHost, and one looping internoise item is tracked so that leaving
 * the screen can fade it out and destroy it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Screen : GameElement
{
    /// <summary>
    /// Random has to keep value 0. Enum.GetValues returns values in numeric order, and
    /// UpdateMusicAtmosplere skips index 0 when it draws a random atmosphere.
    /// </summary>
    public enum MusicAtmosphere
    {
        Random = 0,
        ContinueInZoom,
        Forest,
        Gallows,
        AmusementPark,
        ds_fon,
        None
    }

    [SerializeField]
	protected MusicAtmosphere m_musicAtmosphere;	
	/// <summary>
	/// Shared by all screens, so a new screen restarts the music only when its atmosphere differs
	/// from the one already playing.
	/// </summary>
	private static MusicAtmosphere m_currentMusicAtmosphere = MusicAtmosphere.Random;
	
	/// <summary>
	/// Invoked by OnBecameTop, and onResignTop by OnResignTop; a null delegate is simply skipped.
	/// </summary>
	public Action onBecameTop
	{
		get;
		set;
	}
	
	public Action onResignTop
	{
		get;
		set;
	}
	
	
    private void OnStart()
	{
		UpdateMusicAtmosplere();
	}	
	
	/// <summary>
	/// A Random setting is replaced once by a randomly drawn value and stored back, so later calls
	/// reuse that draw. The draw can also land on ContinueInZoom or None.
	/// </summary>
	protected void UpdateMusicAtmosplere()
	{
		if (m_musicAtmosphere == MusicAtmosphere.Random)
		{
			List<string> composedOfPossibleAtmospheres = new List<string>();
			Array atmosphereValues = Enum.GetValues(typeof(MusicAtmosphere));
			// Starting at 1 leaves out Random itself. The names are collected as strings and
			// parsed back into the enum after selection.
			for (int i = 1; i < atmosphereValues.Length; i++)
			{
				composedOfPossibleAtmospheres.Add(atmosphereValues.GetValue(i).ToString());
			}
			m_musicAtmosphere = (MusicAtmosphere)Enum.Parse(typeof(MusicAtmosphere), Randomizer.Select(composedOfPossibleAtmospheres));
		}
		// && binds tighter than ||, so the block runs when the atmosphere differs from the current
		// one and is not ContinueInZoom, or when it is Random. ContinueInZoom therefore keeps the
		// current music and never becomes current. None stops the music and falls to the default
		// branch, so nothing new plays.
		if (m_musicAtmosphere != m_currentMusicAtmosphere &&
			(m_musicAtmosphere != MusicAtmosphere.ContinueInZoom) ||
			(m_musicAtmosphere == MusicAtmosphere.Random))
		{
			m_currentMusicAtmosphere = m_musicAtmosphere;
			AudioSystem.StopMusic();
			switch(m_musicAtmosphere)
			{
			default:
				break;
			case MusicAtmosphere.Random:
				AudioSystem.PlayRandomMusic();
				break;
			case MusicAtmosphere.Forest:
	            AudioSystem.PlayMusic("forest");			
				break;
			case MusicAtmosphere.Gallows:
	            AudioSystem.PlayMusic("gallows");			
				break;			
			case MusicAtmosphere.AmusementPark:
	            AudioSystem.PlayMusic("amusement_park");			
				break;			
			case MusicAtmosphere.ds_fon:
	            AudioSystem.PlayMusic("ds_fon");			
				break;			
			}
		}
	}

    public override void Awake()
    {
        // A screen started in the editor without the usual app root builds a minimal app here and
        // creates a default profile, so that a current profile exists.
        if (Application.isEditor && GameObject.Find("app_root") == null)
        {
            InitApp();

            if (Profiles.current == null)
            {
                Profiles.AddProfile("default", true);
            }
        }

        // create input blocker
        GameObject go = new GameObject("zone_input_blocker");
        m_inputBlocker = go.AddComponent<ActiveZone>();
        go.transform.parent = gameObject.transform;

        // Subtracting the screen's own local position centres the blocker on the screen area. At z
        // -650 it sits nearer the camera than content with larger z.
        go.transform.localPosition = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, -650) - gameObject.transform.localPosition;
        go.AddComponent<BoxCollider>().size = new Vector3(App.ScreenWidth, App.ScreenHeight, 0);

        // Starts hidden; BlockInput shows it.
        m_inputBlocker.Hide();
        LoadingAnimation.HideLoadingAnim();
    }

    private void InitApp()
    {
        // The camera's orthographic size is half the screen height, so the view spans exactly
        // ScreenHeight world units vertically. It sits at the screen centre at z -10000, and its
        // far plane of 11000 reaches z 1000.
        App.SkipLevelLoading = true;

        GameObject go = new GameObject("app_root");
        go.AddComponent<Console>();
        go.AddComponent<DebugInformer>();
        go.AddComponent<AudioSystem>();
        go.AddComponent<App>();
        Camera gameCamera = go.AddComponent<Camera>();
        gameCamera.orthographic = true;
		gameCamera.orthographicSize = App.ScreenHeight / 2;
        gameCamera.transform.position = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, -10000);
        gameCamera.far = 11000;
		gameCamera.clearFlags = CameraClearFlags.SolidColor;
		gameCamera.backgroundColor = Color.black;
        gameCamera.cullingMask = 267354111; // layers 0-27 except 15 and 20
        
		// add audio listener
        go.AddComponent<AudioListener>();

        if (go.GetComponent<PostEffectsSystem>() == null)
        {
            go.AddComponent<PostEffectsSystem>();
        }
    }

    public virtual void Start()
    {
        NotificationCenter.Post("ScreenStarted", this);
        this.OnStart();
    }

    public virtual void OnEnter()
    {

    }

    public virtual void OnLeave()
    {
        NotificationCenter.Post("ScreenLeaved", this);
        if (m_internoise != null)
        {
            m_internoise.Detach();
            m_internoise.FadeOut(1.0f);
            // Detach is called before the 1-second fade and the Destroy scheduled for when the
            // fade ends. The field is cleared so this screen no longer touches the fading item.
            m_internoise.Invoke("Destroy", 1.0f);
            m_internoise = null;
        }

        // Every MonoBehaviourEx under the screen gets WillDestroy before the screen is frozen.
        List<MonoBehaviourEx> objects = this.GetObjects<MonoBehaviourEx>(true);
        foreach (MonoBehaviourEx obj in objects)
            obj.WillDestroy();

        // This calls the base freeze, not this class's override, so the children just sent
        // WillDestroy are not frozen one by one.
        base.OnFreeze();
    }

    public virtual void OnBecameTop()
    {
        if (onBecameTop != null)
        {
            onBecameTop();
        }
    }

    public virtual void OnResignTop()
    {
        if (onResignTop != null)
        {
            onResignTop();
        }
    }

    public virtual bool freezesStackOnPush
    {
        get { return true; }
    }

    /// <summary>
    /// GetComponentsInChildren includes this object's own components. The check skips this screen,
    /// which the base call has already frozen.
    /// </summary>
    public override void OnFreeze()
    {
        base.OnFreeze();

        MonoBehaviourEx[] components = GetComponentsInChildren<MonoBehaviourEx>();
        foreach (MonoBehaviourEx _object in components)
        {
            if (_object != this)
            {
                _object.Freeze();
            }
        }
    }

    /// <summary>
    /// Mirrors OnFreeze: the base call handles this screen, and the loop unfreezes every other
    /// MonoBehaviourEx found.
    /// </summary>
    public override void OnUnFreeze()
    {
        base.OnUnFreeze();

        MonoBehaviourEx[] components = GetComponentsInChildren<MonoBehaviourEx>();
        foreach (MonoBehaviourEx _object in components)
        {
            if (_object != this)
            {
                _object.UnFreeze();
            }
        }
    }

    /// <summary>
    /// Uses a default duration of 0.5 s.
    /// </summary>
    public override void FadeIn(float to)
    {
        FadeIn(to, 0.5f);
    }

    /// <summary>
    /// Opacity is set to 0 first, so the fade always runs from fully transparent to the target.
    /// Without an App instance nothing changes, not even opacity.
    /// </summary>
    public override void FadeIn(float to, float time)
    {
        if (App.instance != null)
        {
            opacity = 0;
            App.instance.RunAction(Actions.FadeTo.Create(time, to), gameObject);
        }
    }

    public override void FadeOut()
    {
        FadeOut(0.5f);
    }

    public override void FadeOut(float time)
    {
        if (App.instance != null)
        {
            App.instance.RunAction(Actions.FadeTo.Create(time, 0), gameObject);
        }
    }

    public ScreenStack screenStack
    {
        get { return m_screenStack; }
        set { m_screenStack = value; }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;

        Gizmos.DrawLine(Vector2.zero, new Vector3(App.ScreenWidth, 0));
        Gizmos.DrawLine(new Vector3(App.ScreenWidth, 0), new Vector3(App.ScreenWidth, App.ScreenHeight));
        Gizmos.DrawLine(new Vector3(App.ScreenWidth, App.ScreenHeight), new Vector3 (0, App.ScreenHeight));
        Gizmos.DrawLine(new Vector3(0, App.ScreenHeight), Vector2.zero);
    }

    /// <summary>
    /// Created on first use and reused by every sound helper below.
    /// </summary>
    protected AudioHost audioHost
    {
        get
        {
            if (m_audioHost == null)
            {
                m_audioHost = new AudioHost(gameObject);
            }

            return m_audioHost;
        }
    }

    public AudioItem PlaySound(string soundResourceName, bool cyclic = false)
    {
        return audioHost.PlaySound (soundResourceName, cyclic);
    }

    public AudioItem PlaySoundAt(string soundResourceName, float time)
    {
        return audioHost.PlaySoundAt (soundResourceName, time);
    }

    public AudioItem PlaySoundMultiShot(string soundResourceName)
    {
		return audioHost.PlaySoundMultiShot (soundResourceName);
    }

    public AudioItem ContinueSound(string soundResourceName)
    {
        return audioHost.ContinueSound(soundResourceName);
    }

    public void StopSound(string soundResourceName)
    {
        audioHost.StopSound (soundResourceName);
    }
	
	public void StopVoice(string voiceResourceName)
	{
		audioHost.StopVoice(voiceResourceName);
	}

    protected AudioItem PlayVoice(string voiceResourceName)
    {
        return audioHost.PlayVoice(voiceResourceName);
    }

    /// <summary>
    /// A previous item is faded out over 1 s and dropped, not destroyed here. The new one loops and
    /// fades in, and null comes back when the host has no item for the name.
    /// </summary>
    protected AudioItem PlayInternoise(string soundResourceName)
    {
        if (m_internoise != null)
        {
            m_internoise.FadeOut(1.0f);
            m_internoise = null;
        }
       
        m_internoise = audioHost.GetInternoiseItem(soundResourceName);
        if (m_internoise != null)
        {
            m_internoise.cyclic = true;
            m_internoise.Play();
            m_internoise.FadeIn();

            return m_internoise;
        }

        return null;
    }

    /// <summary>
    /// The item is looked up with a "sounds/" prefix; for example, "rain" becomes "sounds/rain".
    /// onFinish is set before the first scheduling, so every finish schedules the next play, giving
    /// a repeating sound with random gaps.
    /// </summary>
    protected AudioItem PlayRandomFxSound(string soundResourceName)
    {
        AudioItem item = audioHost.GetMusicItem("sounds/" + soundResourceName);
        if (item != null)
        {
            item.onFinish = RestartFxSound;
            RestartFxSound(item);
            return item;
        }

        return null;
    }

    private void RestartFxSound(AudioItem sound)
    {
        // Each play passes a fresh random value between 4 and 10 to PlayAt.
        sound.PlayAt(Randomizer.Float(4.0f, 10.0f));
    }

    /// <summary>
    /// Parenting the movie to the screen means it moves with the screen and is destroyed along with
    /// it.
    /// </summary>
    public Movie PlayMovie(string movieName, float duration, System.Action onstart)
    {
        Movie m = Movie.Play(movieName, duration, onstart);
        m.transform.parent = this.transform;
        return m;
    }

    public Movie PlayMovie(string movieName, float duration, string subtitles, System.Action onstart = null)
    {
        // Same as the overload above, but it also loads the given subtitles after playback starts.
        Movie m = Movie.Play(movieName, duration, onstart);
        m.transform.parent = this.transform;
        m.LoadSubtitles(subtitles);
        return m;
    }

    /// <summary>
    /// Visibility is recomputed from the counter after each change rather than toggled, so the
    /// blocker always matches the counter.
    /// </summary>
    public void BlockInput()
    {
        m_inputBlockerCounter.Use();
        m_inputBlocker.visible = m_inputBlockerCounter.used;
    }

    public void UnblockInput()
    {
        m_inputBlockerCounter.Unuse();
        m_inputBlocker.visible = m_inputBlockerCounter.used;
    }

    protected CompositionSequence PlayAnimWithSound(CompositionSequence anim, string sound = "", bool cyclic = false)
    {
        anim.ShowAndPlay();
        // With a null or empty sound name the animation plays silently; otherwise the sound stops
        // when the animation finishes, which also ends a cyclic sound.
        if (!string.IsNullOrEmpty(sound))
        {
            anim.onFinish += animParameter => 
            {
                StopSound (sound);
                return;
            };
            PlaySound(sound, cyclic);
        }
        return anim;
    }

    private UsageCounter m_inputBlockerCounter = new UsageCounter();
    protected ScreenStack m_screenStack = null;
    protected ActiveZone m_inputBlocker = null;
    protected AudioHost m_audioHost = null;
    /// <summary>
    /// The looping ambient item from PlayInternoise; OnLeave fades it out and destroys it.
    /// </summary>
    protected AudioItem m_internoise;
	
	/// <summary>
	/// Serialized but hidden in the inspector.
	/// </summary>
	[HideInInspector]
    [SerializeField]
    public SoudList m_sounds = new SoudList();
}
