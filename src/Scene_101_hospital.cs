/*
 * Runs the hospital scene. On the first pass it empties the player's inventory and plays the intro
 * movie with the inventory panel hidden. It then registers a click zone whose trigger plays a
 * dialogue movie and a transition movie before loading the green dreamworld level. Sounds and
 * voices started in each movie's start callback are stopped in that movie's onFinish handler. When
 * the trigger task is already complete, the level loads straight away with no movies.
 */
using System;
using UnityEngine;

public class Scene_101_hospital : QuestScene
{
    [SerializeField]
    ActiveZone m_zoneLora;

    public override void Awake()
    {
        base.Awake();
        

    }
    public override void Start()
    {
        base.Start();
        
        // The intro block runs only when SetIfNot returns true for this flag, so the inventory
        // wipe and the intro movie both depend on that one flag.
        if(GameState.SetIfNot("101_intro_played"))
        {
            var allItems = Tools.GetAllAlive();
            foreach(var item in allItems)
            {
                Profiles.current.RemoveTool(item.name);
            }
            // The panel is reloaded after every tool is removed, so it shows the emptied inventory
            // before the movie starts.
            InventoryPanel.Reload(true);
            var movie_ce =  PlayMovie
            (
                "100_intro_ce",
                22,
                "100_intro_ce.srt",
                () =>
                {
                    PlaySound(m_sounds["100_intro_ce"]);
                    PlayVoice(m_sounds["100_intro_ce_voice"]);
                    GenericPanel<InventoryPanel>.Hide();
                }
            );
            // The inventory panel hidden in the start callback comes back only here, once the
            // intro movie ends.
            movie_ce.onFinish += () =>
            {
                StopSound(m_sounds["100_intro_ce"]);
                StopVoice(m_sounds["100_intro_ce_voice"]);
                GenericPanel<InventoryPanel>.Show();
            };
        }


        
        AddTriggerTask
        (
            m_zoneLora,
            task =>
            {
                m_zoneLora.Hide();
                if (!task.complete)
                {
                    PlayMovie
                    (
                        "101_laura_dialogue",
                        19,
                        "101_lora_dialogue.srt",
                        () =>
                        {
                            PlayVoice(m_sounds["101_lora_dialogue"]);
                        }
                    )
                    .onFinish = () =>
                    {
                        StopVoice(m_sounds["101_lora_dialogue"]);
                        PlayMovie
                        (
                            "101_load_102",
                            12,
                            () =>
                            {
                                PlaySound(m_sounds["101_load_102"]);
                            }
                        )
                        .onFinish += () =>
                        {
                            StopSound("101_load_102");
                            App.LoadLevel("102_dreamworld_green");
                        };
                    };
                }
                else
                {
                    App.LoadLevel("102_dreamworld_green");
                }
            },
            Cursor.Type.Zoom
        );
    }
}
