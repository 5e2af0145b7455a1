/*
 * Runs a hidden-object puzzle with twelve tasks, laid out in a 4 by 3 description grid, and two
 * planks that cover parts of the scene. The first click on a plank plays a sound and slides it
 * away; any later click, or a saved flag on entry, just hides it. Removing the second plank
 * changes how the lower-shelf items are flagged in the panel. Completing the puzzle sets the flag
 * that the parent location reads to award its tool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Actions;

public class Scene_20_landsleep_ho : HiddenObjectScene
{
	[SerializeField] private Sprite m_layerPlank_1;
	[SerializeField] private Sprite m_layerPlank_2;

	[SerializeField] private List<Sprite> m_lowerShelfItems;

	public override void Awake()
	{
		// Runs before base.Awake, so every sprite without an HOItem already carries the layer_
		// prefix when base setup runs.
		ChangeLayersNames();

		HiddenObjectPanel.SetDescriptionGrid(4,3);

		base.Awake();

		m_layerPlank_1.cursor = Cursor.Type.HandAnimated;
		m_layerPlank_2.cursor = Cursor.Type.HandAnimated;

		m_returnLocationID = "20_landsleep";
	}

	public override void Start()
	{
		base.Start();
		HOState.ProgressTo(name, 1);

		var exceptList = new List<string>();
		// Twelve tasks fill the 4 by 3 grid set in Awake; the exclusion list is passed empty.
		PrepareTaskList(12,exceptList);
		StoreTaskList();

		// The lower-shelf items start flagged true while the second plank covers them;
		// ValidateLayers below may switch them to false at once.
		ActiveDeActiveItem(m_lowerShelfItems, true);

		m_layerPlank_1.onMouseClick += (click)=>
		{
			// The flag decides between the first-click path (sound and slide) and a plain hide on
			// repeat clicks.
			if(GameState.SetIfNot("20_ho_bord_click_1"))
			{
				PlaySound(m_sounds["board"]);
				m_layerPlank_1.RunAction
				(
					Sequence.Create
					(
						MoveTo.Create(0.5f,new UnityEngine.Vector3(509,-449,-202)),
						CallFunc.Create(()=>
						{
							m_layerPlank_1.Hide();
						})
					)
				);
			}
			else
				m_layerPlank_1.Hide();
		};

		m_layerPlank_2.onMouseClick += (ckick)=>
		{
			if(GameState.SetIfNot("20_ho_bord_click_2"))
			{
				PlaySound(m_sounds["board"]);
				m_layerPlank_2.RunAction
				(
					Sequence.Create
					(
						MoveTo.Create(0.5f,new UnityEngine.Vector3(1470,-466,-200)),
						CallFunc.Create(()=>
						{
							m_layerPlank_2.Hide();
							// The shelf items are released only after the slide ends, which
							// matches the immediate path below and ValidateLayers.
							ActiveDeActiveItem(m_lowerShelfItems, false);
						})
					)
				);
			}
			else
			{
				m_layerPlank_2.Hide();
				ActiveDeActiveItem(m_lowerShelfItems, false);
			}
		};

		ValidateLayers();
	}

	private void ChangeLayersNames()
	{
		var sprites = GetComponentsInChildren<Sprite>(true);

		foreach(var sprite in sprites)
		{			  
			if(sprite.GetComponent<HOItem>() == null)
				sprite.name = "layer_"+sprite.name;
		}
	}

	private void ActiveDeActiveItem(List<Sprite> items, bool flag)
	{
		foreach(var item in items)
		{
			// Every item must carry a FindObjectTask under fo_task; the as-cast gives null
			// otherwise, and reading complete then throws. Items whose task is already complete
			// are skipped.
			var task = item.userInfo["fo_task"] as FindObjectTask;
			if(task.complete == false)
				HiddenObjectPanel.HighlightAZEnclosedItem(item.name, flag);
		}
	}

	public override void OnComplete()
	{
		base.OnComplete();

		// The parent location reads this flag to hide the entry zone and award the chain saw.
		GameState.Set("20_ho_completed");
	}

	private void ValidateLayers()
	{
		// Restores the plank state from saved flags, so planks moved on an earlier visit stay
		// gone.
		if(GameState.Has("20_ho_bord_click_2"))
		{
			m_layerPlank_2.Hide();
			ActiveDeActiveItem(m_lowerShelfItems, false);
		}

		if(GameState.Has("20_ho_bord_click_1"))
			m_layerPlank_1.Hide();
	}
}
