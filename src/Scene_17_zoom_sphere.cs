/*
 * A close-up where applying "16_glove" at one zone sets off an explosion and awards
 * "17_screwdriver", and applying "17_sphere" at another shows the sphere layers and schedules
 * DisableAt. Awake hides the starting layers and wires the click tips. Start picks a looping
 * ambience from GameState, starts the random flicker loops, registers both tool tasks, then hides
 * the screwdriver layer if it was already found. Progress carries between visits only through the
 * flags "17_zoom_sphere_screwdriver_found" and "17_zoom_sphere_inserted".
 */
using UnityEngine;

public class Scene_17_zoom_sphere : ZoomSceneTall 
{
	//video id 14_02
	[SerializeField] ActiveZone m_zoneFindScrewdriver;
	//video id 09
	[SerializeField] ActiveZone m_zoneApplySphere;
	//center
	[SerializeField] CompositionSequence m_animExplosion;
	//video id 14_01
	[SerializeField] CompositionSequence m_animSparks;
	//video 48 sec
	[SerializeField] CompositionSequence m_animRandom;
	//sparks in lamp circle
	[SerializeField] CompositionSequence m_animSparksLight;

	[SerializeField] CompositionElement m_layerScrewdriver;
	
	//blue mirror
	[SerializeField] CompositionElement m_layerSphere;
	//light to mirror
	[SerializeField] CompositionElement m_layerSphereLight;

	public override void Awake()
	{
		base.Awake();

		m_animExplosion.Stop();
		m_animRandom.StopAndHide();

		m_layerSphere.Hide();
		m_layerSphereLight.Hide();

		ShowTipOnClick(m_zoneApplySphere, "17_zoom_shere_without_lamp", 
			"17_zoom_shere_without_lamp1" );


		ShowTipOnClick(m_zoneFindScrewdriver, "17_zoom_shere_screwdriver_click",
			"17_zoom_shere_screwdriver_click1");
	}

	public override void Start()
	{
		base.Start();
		
		// Inserted plays the lab loop, and no screwdriver yet plays the screwdriver loop; with the
		// screwdriver found but no sphere inserted, no ambience loop starts.
		if (GameState.Has("17_zoom_sphere_inserted"))
		{
			PlaySound(m_sounds["17_lab_int_zoom"], true);
		}
		else if (!GameState.Has("17_zoom_sphere_screwdriver_found"))
		{
			PlaySound(m_sounds["17_lab_int_screwdriver_zoom"], true);
		}

		
		// Each element of m_animRandom gets its own PlayRand timer chain, so the flickers run out
		// of step with each other.
		foreach (var anim in m_animRandom.GetObjects<CompositionElement>())
		{
			anim.manualUpdate = false;
			PlayRand(anim);
		}
			
		

		AddApplyToolTask("16_glove", m_zoneFindScrewdriver, task =>
		{
			StopSound(m_sounds["17_lab_int_screwdriver_zoom"]);
			m_zoneFindScrewdriver.Hide();
			m_animSparks.StopAndHide();
			m_animSparksLight.StopAndHide();

			// PlayRand keeps re-showing each element from timer callbacks, so the element's Timer
			// is destroyed as well as the element being hidden.
			foreach (var anim in m_animRandom.GetObjects<CompositionElement>())
			{
				anim.GetComponent<Timer>().Destroy();
				anim.Hide();
			}

			GameState.Set("17_zoom_sphere_screwdriver_found");

			// With the task already complete, only the explosion layer is hidden; the explosion,
			// the delayed close and the screwdriver reward run only on a live use of the glove.
			if (!task.complete)
			{
				PlayAnimWithSound(m_animExplosion, m_sounds["17_explosion"]).onFinish += delegate(CompositionSequence a)			
				{
				
					m_animExplosion.Hide();
					CloseAt(1.0f);					
				};

				// The tool is added and the inventory reloaded in the fly callback, so the
				// screwdriver reaches the panel only after the flight ends.
				ToolFoundScreen.FlyToPanel(m_layerScrewdriver, delegate (ToolFoundScreen  tfs)
				{
					Tools.Add("17_screwdriver");
					InventoryPanel.Reload(true);
				});
			}
			else
			{
				m_animExplosion.Hide();
			}
		});

		AddApplyToolTask("17_sphere", m_zoneApplySphere, task =>
		{
			PlaySound(m_sounds["17_lab_ins_sphere"], false);
			// The insert sound plays once, and one second later the looping lab ambience starts,
			// the same loop Start chooses on later visits once the sphere is inserted.
			AddTimer(1f, delegate(Timer t) 
			{
				PlaySound(m_sounds["17_lab_int_zoom"], true);
			});
			m_zoneApplySphere.Hide();
			GameState.Set("17_zoom_sphere_inserted");

			foreach (var anim in m_animRandom.GetObjects<CompositionElement>())
			{
				anim.manualUpdate = false;
				PlayRand(anim);
			}
				
			m_layerSphere.Show();
			m_layerSphereLight.Show();
			DisableAt(ZoomDisablingTime);
		});

		ValidateLayers();
	}

	/// <summary>
	/// Waits a random 0 to 3 seconds, then shows the element and plays it start to end, hides it
	/// after animationTime and calls itself again; with a 1.2 s delay and a 2 s animation, the
	/// element is visible from 1.2 s to 3.2 s before the next random wait.
	/// </summary>
	void PlayRand(CompositionElement anim)
	{
		anim.AddTimer(Randomizer.Float(0f, 3.0f), delegate(Timer finish) 
		{
			
			anim.Show();
			anim.paused = false;
			anim.PlayAnimation(ChangeType.StartToEnd);
			anim.AddTimer(anim.animator.animationTime, delegate(Timer timer) 
			{
				anim.Hide();
				PlayRand(anim);
			});
		});
	}

	/// <summary>
	/// Runs once at the end of Start, so a screwdriver found on an earlier visit is not shown
	/// again.
	/// </summary>
	void ValidateLayers()
	{
		if (GameState.Has("17_zoom_sphere_screwdriver_found"))
		{
			m_layerScrewdriver.Hide();
		}
	}
}
