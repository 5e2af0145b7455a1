/*
 * Runs the wall close-up. Taking the diary page reveals a clock-part chip, taking the chip reveals
 * the stone socket, and inserting the stones starts a swap puzzle over the wall's stone slots.
 * Each stone gets a generated click zone at its starting spot, and dragging the stone in one slot
 * onto another zone swaps the two stones. When every slot holds its required stone, the puzzle is
 * flagged complete and the zoom closes. The slot layout is written to GameState on leave and
 * restored in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using Actions;

public class Scene_22_zoom_wall : ZoomSceneWide
{
	const float CHANGE_TIME = 0.5f;
	
	[SerializeField] private List<GameObject> m_stones;
	[SerializeField] private GameObject m_containerZone;
	[SerializeField] private ActiveZone m_zoneApplyStones;
	[SerializeField] private ActiveZone m_zoneFindDiary;
	[SerializeField] private Sprite m_layerPageDiary;
	[SerializeField] private Sprite m_layerChip;
	[SerializeField] private Sprite m_layerBackground;
	[SerializeField] private ActiveZone m_zoneFindChip;
	
	private List<ActiveZone> m_zones = new List<ActiveZone>();
	
	/// <summary>
	/// Maps each slot index to the stone now sitting in that slot. MakeChanges swaps entries, and
	/// CheckForRightPoses compares them with m_winPoses.
	/// </summary>
	private Dictionary<int, GameObject> m_stonePoses = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> m_winPoses = new Dictionary<int, GameObject>();
	
	public override void Awake()
	{
		base.Awake();
		
		m_zoneApplyStones.Hide();
		m_zoneFindChip.Hide();
	
		foreach (GameObject obj in m_stones)
		{
			// Gives each stone the GameElement that App.DragItem drags in StartGame.
			obj.AddComponent<GameElement>();
		}
		
		// Zones must exist before InitSavedPoses runs, because it places stones at m_zones
		// positions.
		GenerateZones();
		InitWinPoses();
		
		// A saved layout is detected by the key for slot 0 alone; SavePoses writes every slot
		// together on leave.
		if (GameState.Has("22_zoom_wall_stone_pos" + 0))
		{
			InitSavedPoses();
		}
		else
		{
			DefaultInit();
		}
		
		// The first two stones stay inactive until the "22_stones" tool is applied, which
		// reactivates them and starts the puzzle.
		m_stones[0].gameObject.SetActive(false);
		m_stones[1].gameObject.SetActive(false);
		
		ShowTipOnClick(m_zoneApplyStones, "22_zoom_wall_no_stones");
		
		GlobalHint.RegisterMiniQuestInfo(name, m_layerBackground.name, "22_need_play_with_stones", true);
	}
	
	public override void Start()
	{
		base.Start();
		
		AddTriggerTask(m_zoneFindDiary, delegate(Task task) 
		    {
		        m_zoneFindDiary.Hide();
		        
		        if (task.complete == false)
		        {			
					ShowPostCard("chapter_05", ()=>{FlyToDiary( m_layerPageDiary, "chapter_05", () =>
																	{ 
																		m_zoneFindChip.Show();		
																	} );
													});	
		        }
		        else
		        {
		            m_layerPageDiary.Hide();
		            m_zoneFindChip.Show();
		            Profiles.current.journal.FindChapter( "chapter_05" );
		        }
		}, Cursor.Type.HandAnimated);
		
		AddTriggerTask(m_zoneFindChip, delegate(Task task) {
		    m_zoneFindChip.Hide();
		    m_zoneApplyStones.Show();
		    
		    if (task.complete == false)
		    {
		        IngamePanel.instance.GetClockPart( m_layerChip, 10, () => {} );
		    }
		    else
			{
				// When the task is already complete, the clock part is granted only if its found
				// flag is missing.
				if (!GameState.Has("clock_parts_found_" + 10))
				{
			        IngamePanel.instance.GetClockPart( m_layerChip, 10, () => {} );
				}
				
			    m_layerChip.Hide();
			}
		}, Cursor.Type.HandAnimated);
		
		AddApplyToolTask( "22_stones", m_zoneApplyStones, delegate(Task task)
		    {
		        GameState.SetIfNot("22_zom_wall_apply_stones");
		        
				// Flags the unfinished puzzle for the hint registered in Awake; OnWin removes this
				// flag again.
				if (!GameState.Has("22_zoom_wall_puzzle_complete"))
				{
					GameState.Set("22_need_play_with_stones");
				}
			
				m_zoneApplyStones.Hide();
				m_stones[0].gameObject.SetActive(true);
				m_stones[1].gameObject.SetActive(true);
				
				StartGame();
				
		        if (task.complete == false)
		        {
		            PlaySound(m_sounds["apply_stones"]);
		        }
				
				ShowTip("22_zoom_wall_stones_inserted", true);
			} );
    }
	
	public override void OnLeave()
	{
		base.OnLeave();
		
		SavePoses();
	}
	
	private void GenerateZones()
	{
		for (int i = 0; i < m_stones.Count; i ++)
		{
			var zone = new GameObject("zone_" + i);
			zone.transform.parent = m_containerZone.transform;
			zone.transform.localPosition = new Vector3(m_stones[i].transform.position.x, m_stones[i].transform.position.y, -500);
			zone.transform.localEulerAngles = m_stones[i].transform.localEulerAngles;
			var actZone = zone.AddComponent<ActiveZone>();
			zone.AddComponent<BoxCollider>().size = new Vector3(180, 180);
			m_zones.Add(actZone);
		}
	}
	
	private void StartGame()
	{
		foreach(var z in m_zones)
		{
			// Pressing a zone drags the stone in that slot. Dropping it on a zone swaps the two
			// slots; dropping it elsewhere returns false and swaps nothing.
			z.onMouseDown += delegate(MouseResponder mr)
			{  
				ActiveZone az = mr as ActiveZone;
				int fromIndex = m_zones.IndexOf(az);
				int toIndex = 0;
				App.DragItem(m_stonePoses[fromIndex].GetComponent<GameElement>(), delegate(Vector2 mp)
				 {
					foreach(var zone in m_zones)
					{
						var bounds = (zone as MonoBehaviour).GetComponent<Collider>().bounds;
						if (bounds.Contains(new Vector3(mp.x, mp.y, zone.z-1000)))
						{
							toIndex = m_zones.IndexOf(zone);
							MakeChanges(fromIndex, toIndex, CHANGE_TIME);							
							PlaySound(m_sounds["move"]);
							CheckForRightPoses();
							return true;
						}
					}
					return false;
				});
			};
		}
	}
	
	/// <summary>
	/// Each of the two stones tweens to the other slot's zone x and y at z -1100 and to that zone's
	/// z rotation, then the dictionary entries are exchanged. For example, from 2 to 5, the stone
	/// in slot 5 moves to zone 2, the stone in slot 2 moves to zone 5, and entries 2 and 5 trade.
	/// Equal indices leave the mapping unchanged.
	/// </summary>
	private void MakeChanges(int oldIndex, int newIndex, float time)
	{
		m_stonePoses[newIndex].GetComponent<Component>().GetActionManager()
											.RunAction(MoveTo.Create(time, new Vector3(m_zones[oldIndex].pos.x, m_zones[oldIndex].pos.y, -1100)));
		m_stonePoses[oldIndex].GetComponent<Component>().GetActionManager()
											.RunAction(MoveTo.Create(time, new Vector3(m_zones[newIndex].pos.x, m_zones[newIndex].pos.y, -1100)));
		
		m_stonePoses[newIndex].GetComponent<Component>().GetActionManager()
											.RunAction(RotateTo.Create(time, m_zones[oldIndex].transform.eulerAngles.z));
		m_stonePoses[oldIndex].GetComponent<Component>().GetActionManager()
											.RunAction(RotateTo.Create(time, m_zones[newIndex].transform.eulerAngles.z));
		
		var temp = m_stonePoses[oldIndex];
		m_stonePoses[oldIndex] = m_stonePoses[newIndex];
		m_stonePoses[newIndex] = temp;
	}
	
	/// <summary>
	/// Fixed solution: slot i must end up holding the listed stone, so at least nine stones are
	/// needed.
	/// </summary>
	private void InitWinPoses()
	{
		m_winPoses[0] =  m_stones[3];
		m_winPoses[1] =  m_stones[0];
		m_winPoses[2] =  m_stones[7];
		m_winPoses[3] =  m_stones[2];
		m_winPoses[4] =  m_stones[5];
		m_winPoses[5] =  m_stones[6];
		m_winPoses[6] =  m_stones[8];
		m_winPoses[7] =  m_stones[1];
		m_winPoses[8] =  m_stones[4];
	}
	
	private void DefaultInit()
	{
		for (int i = 0; i < m_stones.Count; i ++)
		{
			m_stonePoses[i] = m_stones[i];
		}
	}
	
	private void RandomMixStones()
	{
		int times = 20;
		for (int i = 0; i < times; i ++)
		{
			MakeChanges(Randomizer.Int(0, m_stones.Count-1), Randomizer.Int(0, m_stones.Count-1), 0);
		}
	}
	
	private void CheckForRightPoses()
	{
		// Compares by object identity slot by slot. The first mismatch is logged and ends the
		// check, and only a full match reaches OnWin.
		for (int i = 0; i < m_stonePoses.Count; i ++)
		{
			if (m_stonePoses[i] != m_winPoses[i])
			{
				Debug.Log(m_stonePoses[i] + "  :  " + m_winPoses[i] );
				return;
			}
		}
		OnWin();
	}
	
	private void OnWin()
	{
		GameState.Set("22_zoom_wall_puzzle_complete");
		GameState.Remove("22_need_play_with_stones");
		DisableAt(ZoomDisablingTime);
	}
	
	/// <summary>
	/// For each slot, stores the m_stones index of the stone in it as a float. For example,
	/// m_stones[3] in slot 0 saves 3 under "22_zoom_wall_stone_pos0".
	/// </summary>
	private void SavePoses()
	{
		for (int i = 0; i < m_stones.Count; i ++)
		{
			GameState.Set("22_zoom_wall_stone_pos" + i, (float)m_stones.IndexOf(m_stonePoses[i]));
		}
	}
	
	private void InitSavedPoses()
	{
		for (int i = 0; i < m_stones.Count; i ++)
		{
			// Read back as the float that SavePoses wrote, then truncated to an index.
			int loadedStoneIndex = (int)(float)GameState.Get("22_zoom_wall_stone_pos" + i);
			m_stones[loadedStoneIndex].transform.position = m_zones[i].transform.position + new Vector3(0, 0, 100);	
			m_stones[loadedStoneIndex].transform.localEulerAngles = m_zones[i].transform.localEulerAngles;
		}
		
		for (int i = 0; i < m_stones.Count; i ++)
		{
			int temp = (int)(float)GameState.Get("22_zoom_wall_stone_pos" + i);
			m_stonePoses[i] = m_stones[temp];
		}
	}
}
