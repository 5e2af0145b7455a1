/*
 * Runs the machine zoom. Its random screen animations stop while the sphere's screwdriver is out
 * and resume once a sphere is inserted. It links to the sphere zoom and the net minigame.
 * ValidateLayers sends the player back to the attic at two points: when the battery should drain,
 * and, once the net minigame is done, after the one-time increasing movie.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scene_17_zoom_machine : QuestScene 
{
	[SerializeField] private ActiveZone m_portal_back;
    
	[SerializeField] private ActiveZone m_zoneMg17Net;
    [SerializeField] private ActiveZone m_zoneZoomSphere;
    
    [SerializeField] private ActiveZone m_zoneTipBreakingMachine;
    [SerializeField] private CompositionSequence m_animScreenShadow;
    [SerializeField] private CompositionSequence m_animRandom;
    [SerializeField] private CompositionElement m_animScreenLight;
    [SerializeField] private CompositionElement m_layerLeftSphere;
    
    [SerializeField] private CompositionSequence m_beholder1hide;
    [SerializeField] private CompositionSequence m_beholder1come;
    [SerializeField] private CompositionSequence m_beholder1idle;

    [SerializeField] private ActiveZone m_zoneBeholder1hide;
    [SerializeField] private ActiveZone m_zoneBeholder1idle;

    /// <summary>
    /// Holds the elements that have a live PlayRand chain. ValidateLayers uses it so that it never
    /// starts a second chain on the same element.
    /// </summary>
    private readonly HashSet<CompositionElement> m_randRunning = new HashSet<CompositionElement>();
    
    public override void Awake()
    {
		base.Awake();
        
        m_animRandom.StopAndHide();
        m_animScreenLight.paused = true;
        m_animScreenLight.Hide();
        
        m_zoneTipBreakingMachine.Hide();
        ShowTipOnClick(m_zoneTipBreakingMachine, "17_zoom_machine_dont_work");
    }
    
    public override void Start()
    {
        base.Start();
        
        PlaySound(m_sounds["17_laboratory_internoise_zoom"], true);
        
        // Registered under the attic's key. This is the fourth eye counted by the attic's
        // SetLevelBeholdersCount(…, 4).
        Beholder.AddBeholderEye("17_tiny_attic", 42, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
        
        PlayRandomAnimation(3, 10, m_animScreenShadow);
        
        foreach (CompositionElement comp in m_animRandom.GetObjects<CompositionElement>(false))
        {
            comp.manualUpdate = false;
            PlayRand(comp);
        }
        
        CreateLevelLink(m_portal_back, "17_tiny_attic", Cursor.Type.MoveDown);
        CreateZoomLink(m_zoneZoomSphere, "17_zoom_sphere");
        CreateMGLink(m_zoneMg17Net, "17_mg_net", Cursor.Type.Zoom);
        
        ValidateLayers();
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        ValidateLayers();
        base.OnZoomClose(zoom);
    }
    
    private void ValidateLayers()
    {
        // Reloads the attic so that its ValidateLayers plays the battery draining animation and
        // sets battery_reduced.
        if (GameState.Has("17_zoom_sphere_screwdriver_found") && !GameState.Has("17_tiny_atic_battery_reduced"))
        {
            App.LoadLevel("17_tiny_attic");
        }
        
        if(GameState.Has("17_tiny_atic_battery_reduced"))
        {
            m_zoneTipBreakingMachine.Show();
        }
        
        if (GameState.Has("17_zoom_sphere_screwdriver_found"))
        {
            m_layerLeftSphere.Hide();
        }
        
        if (GameState.Has("17_zoom_sphere_inserted"))
        {
            m_layerLeftSphere.Show();
            m_animScreenLight.Show();
            m_animScreenLight.paused = false;
            
            foreach (CompositionElement comp in m_animRandom.GetObjects<CompositionElement>(false))
            {
                if (m_randRunning.Contains(comp))
                    continue;
                comp.manualUpdate = false;
                PlayRand(comp);
            }
        }
        
        if(GameState.Has("17_mg_net_complete"))
        {
            m_zoneMg17Net.Hide();
            m_zoneTipBreakingMachine.Hide();
        }

        // Nothing past this point applies until the net minigame is complete.
        if (!GameState.Has("17_mg_net_complete"))
            return;

        // The movie runs only when SetIfNot returns true. Afterwards it reloads the attic, where
        // this flag reveals the idle Tim and Lora and the dialogue zone.
        if (GameState.SetIfNot("17_tiny_attic_increasing_movie_played"))
        {
            var movie = PlayMovie("17_lora_tim_increasing", 4.5f, () => {
                PlaySound(m_sounds["17_lora_tim_increasing"], false);
            });
            movie.onFinish += () =>
            {
                StopSound(m_sounds["17_lora_tim_increasing"]);
                App.LoadLevel("17_tiny_attic");
            };
        }
    }

    /// <summary>
    /// Each round first checks the flags. While the screwdriver is out and no sphere is inserted,
    /// the element is removed from m_randRunning and no further timer is scheduled, so the chain
    /// ends. For example, the chains run in Start, stop on their next round after the screwdriver
    /// is found, and are restarted by ValidateLayers once sphere_inserted is set.
    /// </summary>
    private void PlayRand(CompositionElement anim)
    {
        if (!GameState.Has("17_zoom_sphere_screwdriver_found") || GameState.Has("17_zoom_sphere_inserted"))
        {
            m_randRunning.Add(anim);
            AddTimer(Randomizer.Float(0, 3), (finish) =>
            {
                anim.Show();
                anim.paused = false;
                anim.PlayAnimation(ChangeType.StartToEnd);
                AddTimer(anim.animator.animationTime, (timer) =>
                {
                    anim.Hide();
                    PlayRand(anim);
                });
            });
        }
        else
        {
            m_randRunning.Remove(anim);
        }
    }
}
