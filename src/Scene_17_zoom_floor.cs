/*
 * Runs the full-screen floor zoom under the attic. Here the player finds the small battery,
 * watches a short Tim and Lora exchange, and picks up the chip. ValidateLayers decides from
 * GameState which of these are present. Picking up the chip sets its flag and reloads the attic,
 * whose ValidateLayers then plays the movie that leaves for level 13.
 */
using UnityEngine;

public class Scene_17_zoom_floor : QuestScene 
{
	[SerializeField] private ActiveZone m_portal_back;
    
    [SerializeField] private ActiveZone m_zoneFindBattery;
    [SerializeField] private ActiveZone m_zoneClickLoraAndTim;
    [SerializeField] private ActiveZone m_zoneFindChip;
    
    [SerializeField] private CompositionSequence m_animLoraIdle;
    [SerializeField] private CompositionSequence m_animTimIdle;
    [SerializeField] private CompositionSequence m_animLoraSpeak;
    [SerializeField] private CompositionSequence m_animTimSpeak;
    
    [SerializeField] private CompositionElement m_layerLoraTimShadow;
    [SerializeField] private CompositionElement m_layerTimLegs;
    [SerializeField] private CompositionElement m_layerBigBattery;
    [SerializeField] private Sprite m_layerSmallBattery;
    [SerializeField] private Sprite m_layerChip;
    
    public override void Awake()
    {
		base.Awake();
        m_zoneFindChip.Hide();
        m_layerChip.Hide();
        m_animLoraSpeak.StopAndHide();
        m_animTimSpeak.StopAndHide();
    }

    public override void Start()
    {
        base.Start();
        
        PlaySound(m_sounds["17_laboratory_internoise"], true);
        
        CreateLevelLink(m_portal_back, "17_tiny_attic", Cursor.Type.MoveDown);
        
        // The attic's ValidateLayers reads this flag to hide its battery animation.
        AddFindToolTask("15_batteries#2", m_layerSmallBattery.gameObject, m_zoneFindBattery, (task) => {
            GameState.Set("17_zoom_floor_battery_found");
        });
        
        // Clicking the zone plays a movie whose sprite opacity is set to 0, so the movie picture
        // stays invisible while the in-scene speak animations run. The skip button ignores the
        // parent opacity and stays visible. Both movie types get the same skip handler, which
        // restores the idle animations and the zone.
        m_zoneClickLoraAndTim.cursor = Cursor.Type.Zoom;
        m_zoneClickLoraAndTim.onMouseClick += (arg1) => 
        {
            var movie = PlayMovie("02_lora_dialogue", 7f, "17_zoom_floor_tim_laura_small.srt" , null);
            
            movie.gameObject.GetComponent<Sprite>().opacity = 0f;
            
            if (movie as StandaloneMovie != null)
            {
                (movie as StandaloneMovie).skipButton.ignoreParentOpacity = true;
                (movie as StandaloneMovie).skipButton.onMouseClick += (arg2) => {
                    m_zoneClickLoraAndTim.Show();
                    StopVoice(m_sounds["tim_speak"]);
                    m_animTimSpeak.Hide();
                    m_animTimIdle.ShowAndPlay();
                    m_animLoraSpeak.Hide();
                    m_animLoraIdle.ShowAndPlay();
                };
            }
            else if (movie as StandaloneWebMMovie != null)
            {
                (movie as StandaloneWebMMovie).skipButton.ignoreParentOpacity = true;
                (movie as StandaloneWebMMovie).skipButton.onMouseClick += (arg2) => {
                    StopVoice(m_sounds["tim_speak"]);
                    m_zoneClickLoraAndTim.Show();
                    m_animTimSpeak.Hide();
                    m_animTimIdle.ShowAndPlay();
                    m_animLoraSpeak.Hide();
                    m_animLoraIdle.ShowAndPlay();
                };
            }
            
            // The zone is hidden so the exchange cannot restart while it plays. It is shown again
            // when Lora finishes or when the movie is skipped.
            m_zoneClickLoraAndTim.Hide();
            m_animTimIdle.StopAndHide();
            PlayVoice(m_sounds["tim_speak"]);
            
            // Tim's animation plays with the "none" sound because his line comes from PlayVoice
            // above. Lora speaks only when Tim has finished, with her own sound.
            PlayAnimWithSound(m_animTimSpeak, m_sounds["none"], false).onFinish += (CompositionSequence obj) => {
                m_animTimSpeak.Hide();
                m_animTimIdle.Show();
                
                m_animLoraIdle.StopAndHide();
                PlayAnimWithSound(m_animLoraSpeak, m_sounds["lora_speak"], false).onFinish += (CompositionSequence obj2) => {
                    m_animLoraSpeak.Hide();
                    m_animLoraIdle.ShowAndPlay();
                    m_zoneClickLoraAndTim.Show();
                };
            };
        };
        
        AddTriggerTask(m_zoneFindChip, (task) => {
            m_zoneFindChip.Hide();
            // If the chip is already recorded, this only hides the layer, so the flag and the
            // level reload happen once.
            if (GameState.Has("17_zoom_floor_chip_found")) { m_layerChip.Hide(); return; }
            GameState.Set("17_zoom_floor_chip_found");
            // The callback reloads the attic, where the chip_found flag starts the closing movie.
            IngamePanel.instance.GetClockPart(m_layerChip, 2, () => App.LoadLevel("17_tiny_attic"));
        }, Cursor.Type.HandAnimated);
        
        ValidateLayers();
    }
    
    private void ValidateLayers()
    {
        // Entering this zoom clears the hint flag set by the attic dialogue, so the mini quest
        // hint stops pointing here.
        if(GameState.Has("17_tiny_attic_need_take_chip")) GameState.Remove("17_tiny_attic_need_take_chip");
        
        // Without the level 16 car part, Tim and Lora have not arrived, so their layers, idles and
        // click zone stay hidden.
        if(!GameState.Has("16_zoom_car_part_applied"))
        {
            m_zoneClickLoraAndTim.Hide();
            m_animLoraIdle.StopAndHide();
            m_animTimIdle.StopAndHide();
            m_layerTimLegs.Hide();
            m_layerLoraTimShadow.Hide();
        }
        
        // After the attic dialogue, the pair has left and the chip becomes available in their
        // place.
        if(GameState.Has("17_tiny_attic_dialogue_movie_played") )
        {
            m_zoneClickLoraAndTim.Hide();
            m_animLoraIdle.StopAndHide();
            m_animTimIdle.StopAndHide();
            m_layerLoraTimShadow.Hide();
            m_layerTimLegs.Hide();
            
            m_zoneFindChip.Show();
            
            m_layerChip.Show();
        }
        
        if(GameState.Has("17_zoom_floor_chip_found"))
        {
            m_zoneFindChip.Hide();
            m_layerChip.Hide();
        }
        
        if(GameState.Has("17_tiny_atic_battery_reduced")) m_layerBigBattery.Hide();
    }
}
