/*
 * Runs the tiny attic level. Awake hides the layers and zones that appear later and wires the
 * links to the three zoom scenes. Start starts the ambient sound, the beholder eyes, the looping
 * random animations and the level's tasks, then calls ValidateLayers. ValidateLayers rebuilds the
 * scene from GameState flags that this scene, its zooms and level 16 set. It runs again in
 * OnZoomClose, and it runs again when a zoom reloads this level, so progress made elsewhere shows
 * up here.
 */
using UnityEngine;

public class Scene_17_tiny_attic : QuestScene 
{
    private const string MOVIE_17_DIALOGUE = "17_dialogue";
    private const string MOVIE_17_DISAPPEAR = "17_disappear";
    private const string MOVIE_17_LOAD_13 = "17_load_13";
    
	[SerializeField] private ActiveZone m_portal_back;
    
    [SerializeField] private ActiveZone m_zoneZoomBox;
    [SerializeField] private ActiveZone m_zoneZoomFloor;
    [SerializeField] private ActiveZone m_zoneZoomMachine;
    [SerializeField] private ActiveZone m_zoneFindGlove;    
    [SerializeField] private ActiveZone m_zoneTipBattery;
    [SerializeField] private ActiveZone m_zoneBigTimLoraDialog;
    
    [SerializeField] private CompositionSequence m_animBattery;
    [SerializeField] private CompositionSequence m_animLight;
    [SerializeField] private CompositionSequence m_animRandomMachine;
    [SerializeField] private CompositionSequence m_animRandom;
    [SerializeField] private CompositionSequence m_animTimLoraIdle;
    
    [SerializeField] private CompositionElement m_layerLeftLamp;
    [SerializeField] private CompositionElement m_layerLeftLampGlow;
    [SerializeField] private CompositionElement m_layerRightLapmGlow1;
    [SerializeField] private CompositionElement m_layerRightLapmGlow2;
    [SerializeField] private CompositionElement m_layerLoraAndTim;
    [SerializeField] private Sprite m_layerGlove;
    [SerializeField] private Sprite m_layerChip;
    
    [SerializeField] private CompositionSequence m_beholder1hide;
    [SerializeField] private CompositionSequence m_beholder1come;
    [SerializeField] private CompositionSequence m_beholder1idle;
    
    [SerializeField] private CompositionElement m_beholder2hide;
    [SerializeField] private CompositionElement m_beholder2come;
    [SerializeField] private CompositionElement m_beholder2idle;
    
    [SerializeField] private CompositionElement m_beholder3hide;
    [SerializeField] private CompositionElement m_beholder3come;
    [SerializeField] private CompositionElement m_beholder3idle;

    [SerializeField] private ActiveZone m_zoneBeholder1hide;
    [SerializeField] private ActiveZone m_zoneBeholder1idle;

    [SerializeField] private ActiveZone m_zoneBeholder2hide;
    [SerializeField] private ActiveZone m_zoneBeholder2idle;

    [SerializeField] private ActiveZone m_zoneBeholder3hide;
    [SerializeField] private ActiveZone m_zoneBeholder3idle;

    public override void Awake()
    {
		base.Awake();
        
        // The battery sequence stays stopped until the screwdriver flag starts it in
        // ValidateLayers, and the Tim and Lora idle stays hidden until the increasing movie flag
        // is set.
        m_animBattery.Stop();
        m_animRandom.Stop();
        m_animRandomMachine.StopAndHide();
        m_animTimLoraIdle.StopAndHide();
        
        m_layerLoraAndTim.Hide();
        m_layerChip.Hide();
        m_zoneZoomFloor.Hide();
        m_zoneBigTimLoraDialog.Hide();
        
        ShowTipOnClick(m_zoneTipBattery, "17_tiny_attic_buttery_click");

        CreateLevelLink(m_portal_back, "16_tiny_stairs", Cursor.Type.MoveDown);
        
        CreateZoomLink(m_zoneZoomBox, "17_zoom_box");       
        CreateFSZoomLink(m_zoneZoomFloor, "17_zoom_floor", Cursor.Type.Zoom);
        CreateFSZoomLink(m_zoneZoomMachine, "17_zoom_machine", Cursor.Type.Zoom);
        
        // Registers the need_take_chip flag as a mini quest hint on the floor zoom zone. The
        // dialogue trigger sets this flag, and the floor zoom removes it on entry.
        GlobalHint.RegisterMiniQuestInfo(name, m_zoneZoomFloor.name, "17_tiny_attic_need_take_chip", true);
    }
    
    public override void Start()
    {
        base.Start();
        
        PlaySound(m_sounds["17_laboratory_internoise"], true);
        
        Beholder.AddBeholderEye(name, 39, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
        Beholder.AddBeholderEye(name, 40, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
        Beholder.AddBeholderEye(name, 41, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);
        // The count is 4 while only three eyes are added here; the machine zoom adds eye 42 under
        // the key "17_tiny_attic".
        Beholder.SetLevelBeholdersCount(name, 4);
        
        // manualUpdate is cleared before PlayRand so each element runs its own animation once
        // PlayRand starts it.
        foreach (CompositionElement comp in m_animRandom.GetObjects<CompositionElement>(false))
        {
            comp.manualUpdate = false;
            PlayRand(comp);
        }

        foreach (CompositionElement comp in m_animRandomMachine.GetObjects<CompositionElement>(false))
        {
            comp.manualUpdate = false;
            PlayRand(comp);
        }
        // The find task needs no extra step, so its callback is empty.
        AddFindToolTask("16_glove#2", m_layerGlove.gameObject, m_zoneFindGlove, (task) => 
        {
        });

        // Both flags are set before any movie plays, so ValidateLayers in later visits already
        // treats the dialogue as done. Only the branch where task.complete is false plays the
        // dialogue movie and then the disappear movie. The other branch applies the same end state
        // at once: idle hidden, chip shown, floor zoom open, trigger hidden.
        AddTriggerTask(m_zoneBigTimLoraDialog,(task) => 
        {
            m_zoneBigTimLoraDialog.Hide();
            GameState.Set("17_tiny_attic_dialogue_movie_played");
            GameState.Set("17_tiny_attic_need_take_chip");
            if (!task.complete)
            {
                var movie = PlayMovie(MOVIE_17_DIALOGUE, 4.3f, "17_dialogue.srt", () => {
                    PlayVoice(m_sounds["dialogue"]);
                });
                // The disappear movie is chained from the dialogue movie's onFinish, so the two
                // play in sequence. The chip and the floor zoom appear only after the second movie
                // ends.
                movie.onFinish += () => {
                    StopVoice(m_sounds["dialogue"]);
                
                    var movie2 = PlayMovie(MOVIE_17_DISAPPEAR, 4f, () => {
                        PlaySound(m_sounds[MOVIE_17_DISAPPEAR], false);
                    });
                    movie2.onFinish += () => {
                        StopSound(m_sounds[MOVIE_17_DISAPPEAR]);
                        ShowTip("17_tiny_attic_after_tim_laura_exit", true );
                        IngamePanel.m_inventoryWasVisible = true;
                        
                        
                        m_animTimLoraIdle.StopAndHide();
                        m_layerChip.Show();
                        m_zoneZoomFloor.Show();
                        m_zoneBigTimLoraDialog.Hide();
                    };
                };
            }
            else
            {
                m_animTimLoraIdle.StopAndHide();
                m_layerChip.Show();
                m_zoneZoomFloor.Show();
                m_zoneBigTimLoraDialog.Hide();
            }
            
        }, Cursor.Type.Zoom);
        
        
        // Called last, after every task is registered, so the flag checks decide the final
        // visibility.
        ValidateLayers();
    }
    
    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        // Zooms set flags such as screwdriver_found or sphere_inserted while they are open, so the
        // layers are rebuilt when one closes.
        ValidateLayers();
    }

    /// <summary>
    /// The blocks run in the order written, and a later Show overrides an earlier Hide on the same
    /// object. For example, the floor zoom zone is hidden while the dialogue is pending, but it is
    /// shown again if battery_reduced is also set. The order of the blocks therefore matters.
    /// </summary>
    private void ValidateLayers()
    {
        if(GameState.Has("17_tiny_attic_increasing_movie_played") && !GameState.Has("17_tiny_attic_dialogue_movie_played") )
        {
            m_layerLoraAndTim.Hide();
            m_animTimLoraIdle.ShowAndPlay();
            m_zoneZoomFloor.Hide();
            m_zoneBigTimLoraDialog.Show();
        }
        
        if(GameState.Has("17_tiny_attic_dialogue_movie_played") )
        {
            m_animTimLoraIdle.StopAndHide();
            m_zoneZoomFloor.Show();
            m_zoneBigTimLoraDialog.Hide();
        }
        
        // The screwdriver was taken from the machine, so the lamps and glows go dark and the
        // machine's random elements lose their Timer and are hidden.
        if (GameState.Has("17_zoom_sphere_screwdriver_found"))
        {
            m_layerLeftLamp.Hide();
            m_layerLeftLampGlow.Hide();
            m_layerRightLapmGlow1.Hide();
            m_layerRightLapmGlow2.Hide();
            
            m_animLight.StopAndHide();
            
            foreach (CompositionElement comp in m_animRandomMachine.GetObjects<CompositionElement>(false))
            {
                Destroy(comp.GetComponent<Timer>());
                comp.Hide();
            }
        }
        
        // On later visits, when the battery is already reduced, it is rewound instead of replaying
        // the reducing animation.
        if(GameState.Has("17_tiny_atic_battery_reduced"))
        {
            m_zoneTipBattery.Hide();
            m_animBattery.Rewind(true);
        }

        // This runs once after the machine zoom reloads this level with the screwdriver found.
        // After a 0.5 s delay the battery animation plays, and its onFinish sets battery_reduced,
        // shows the tip and opens the floor zoom. Any visit after that goes through the
        // battery_reduced branch above instead.
        if (GameState.Has("17_zoom_sphere_screwdriver_found") && !GameState.Has("17_tiny_atic_battery_reduced"))
        {
            m_zoneTipBattery.Hide();
            AddTimer(0.5f, (timer) => {
                PlaySound(m_sounds["17_battery_reduced"], false);
                m_animBattery.Play();
                m_animBattery.onFinish += (a) => {
                    GameState.Set("17_tiny_atic_battery_reduced");
                    ShowTip("17_tiny_attic_buttery_small", true );
                    m_zoneZoomFloor.Show();
                };
            });
        }
       
        
        if (GameState.Has("17_tiny_atic_battery_reduced"))
        {
            m_zoneZoomFloor.Show();
        }
        
        // The floor zoom sets this flag when its small battery is found.
        if (GameState.Has("17_zoom_floor_battery_found"))
        {
            m_animBattery.Hide();
        }
        
        // If both screwdriver_found and sphere_inserted are set, the block above turns the lamps
        // off first and this block turns them back on. It also restarts the random loops on the
        // machine elements.
        if (GameState.Has("17_zoom_sphere_inserted"))
        {
            m_layerLeftLamp.Show();
            m_layerLeftLampGlow.Show();
            m_layerRightLapmGlow1.Show();
            m_layerRightLapmGlow2.Show();
            
            foreach (CompositionElement comp in m_animRandomMachine.GetObjects<CompositionElement>(false))
            {
                comp.manualUpdate = false;
                PlayRand(comp);
            }
        }

        // Lora and Tim are drawn here from the level 16 car part until the machine zoom sets the
        // increasing movie flag.
        if(GameState.Has("16_zoom_car_part_applied") && !GameState.Has("17_tiny_attic_increasing_movie_played"))
        {
            m_layerLoraAndTim.Show();
        }
        
        // The floor zoom sets this flag and then reloads this level, so this block runs in that
        // reload's Start. It plays the closing movie and then loads level 13.
        if (GameState.Has("17_zoom_floor_chip_found"))
        {
            var movie = PlayMovie(MOVIE_17_LOAD_13, 8f, () => {
                PlaySound(m_sounds[MOVIE_17_LOAD_13], false);
            });
            movie.onFinish += () => {
                StopSound(m_sounds[MOVIE_17_LOAD_13]);
                App.LoadLevel("13_dreamworld_3");
            };
        }
    }
    
    /// <summary>
    /// Loops forever: wait a random 0 to 3 s, show and play the element from start to end, hide it
    /// after animationTime, and schedule the next round. For example, with a delay of 1.2 s and an
    /// animationTime of 2 s, the element is visible from 1.2 s to 3.2 s and the next wait starts
    /// then. The timers hang on the element itself.
    /// </summary>
    private void PlayRand(CompositionElement anim)
    {
        anim.AddTimer(Randomizer.Float(0, 3), (finish) =>
        {
            anim.Show();
            anim.paused = false;
            anim.PlayAnimation(ChangeType.StartToEnd);
            anim.AddTimer(anim.animator.animationTime, (timer) =>
            {
                anim.Hide();
                PlayRand(anim);
            });
        });
    }
    
    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();
        ShowTip("17_tiny_attic_first_visit", true );
    }
}
