/*
 * Shows a "tool found" screen and flies found items into the inventory panel. The static Show
 * overloads for a Tool put the tool and piece in a static queue, store one pending callback and
 * load "tool_found_screen", with an optional delay. Start on the new screen dequeues that entry,
 * builds the icon and attaches the callback to onFinish, so a Show call must come before each
 * Start. Clicking the fade or OK button flies the icon into the inventory with a trail and pops
 * the screen. The FindToolTask overloads skip the screen and fly the task's referenced object
 * straight to the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolFoundScreen : Screen
{
	[SerializeField] private ColorPlane m_fade;
	[SerializeField] private TextMesh m_title;
	[SerializeField] private TextMesh m_toolNameTitle;
	[SerializeField] private Button m_buttonOk;
	
	private Tool m_tool;

	private static bool m_afterHO = false;
	
	public System.Action<ToolFoundScreen> onFinish;

	private Sprite m_toolImage;

	public override void Start()
	{
		base.Start();
	
		m_fade.onMouseClick += Close;
		m_buttonOk.onMouseClick += Close;
	
		// Queue.Dequeue throws when the queue is empty, so a screen started without a prior Show
		// fails here.
		ToolInfo ti = m_pendingTools.Dequeue();
		if(ti != null)
			Init(ti);
	
		if(m_pendingCallback != null)
		{
			// Each Show overwrites the one stored callback, so if two shows are queued before
			// Start, the later callback is the one kept. Clearing it stops the next screen from
			// reusing it.
			onFinish += m_pendingCallback;
			m_pendingCallback = null;
		}
	
		PlaySound ("common/tool_found");
	}

	private static Queue<ToolInfo> m_pendingTools = new Queue<ToolInfo>(); 
	private static System.Action<ToolFoundScreen> m_pendingCallback;

	private static void DoShow(Tool tool, System.Action<ToolFoundScreen> onFinishCallback, bool afterHo = false)
	{
		m_afterHO = afterHo;
		DoShow(tool, -1, onFinishCallback);
	}
	
	/// <summary>
	/// Any value of zero or below means no delay. A positive delay is used by one load only and
	/// then reset to -1.
	/// </summary>
	private static float m_showDelay = -1;
	
	private static void DoShow(FindToolTask task, System.Action<ToolFoundScreen> onFinishCallback)
	{
		// A delay set for a task is cleared here without being applied.
		if(m_showDelay > 0)
			m_showDelay = -1;
	
		GameElement obj = task.reference.GetComponent<GameElement>();
		FlyToPanel(obj, task.toolName, onFinishCallback);
		task.trigger.Hide();
	}
	
	private static void DoShow(Tool tool, int pieceID, System.Action<ToolFoundScreen> onFinishCallback)
	{
		m_pendingTools.Enqueue(new ToolInfo(tool, pieceID));
		m_pendingCallback = onFinishCallback;
	
		if(m_showDelay > 0)
		{
			App.LoadScreen("tool_found_screen", m_showDelay);
			m_showDelay = -1;
		}
		else
			App.LoadScreen("tool_found_screen");
	}
	
	public static void FlyToPanel(GameElement obj, System.Action<ToolFoundScreen> onFinishCallback)
	{
		FlyToPanel(obj, null, onFinishCallback);
	}
	
	public static void FlyToPanel(GameElement obj, string toolName, System.Action<ToolFoundScreen> onFinishCallback)
	{
		// This fallback target is used only when there is no inventory panel. Otherwise
		// GetPosForTool overwrites it.
		var targetPos = new Vector3(512, 25, -5750);
		float time = 1f;
		
		if (GenericPanel<InventoryPanel>.instance != null)
		{
			if(!GenericPanel<InventoryPanel>.instance.opened)
				InventoryPanel.DoOpen();
			
			// A true result means the target fell back to the first slot, so the panel is
			// scrolled. A fast scroll is used if a scroll is already running.
			if(GetPosForTool(toolName, out targetPos))
			{
				if(GenericPanel<InventoryPanel>.instance.scrollingInProgress)
					GenericPanel<InventoryPanel>.instance.FastScrollLeft();
				else
					GenericPanel<InventoryPanel>.instance.PlayScrollingAnimation();
			}
		}
		
		
		
		AudioSystem.PlaySound("common/item_fly_to_panel_" + Randomizer.Int(1,3));
		
		FlyToPanel(obj, time, targetPos, onFinishCallback);
		if (GenericPanel<InventoryPanel>.instance != null)
			GenericPanel<InventoryPanel>.instance.AddTimer(time + 0.25f, (t) => { InventoryPanel.DoClose(); });
	}
	
	public static void FlyToPanel(GameElement obj, float time, Vector3 targetPos, System.Action<ToolFoundScreen> onFinishCallback)
	{
		obj.Detach();	
		SetChildLayer(obj.transform);
		var z = targetPos.z;

		obj.z = z;
		Transform tr;
		// For a composition sequence, the trail follows its first element, or the sequence itself
		// if it has no elements.
		if (obj is CompositionSequence)
		{
			var elements = obj.GetObjects<CompositionElement>();
			tr = elements.Count > 0 ? elements[0].transform : obj.transform;
		}
		else
		{
			tr = obj.transform;
		}

		obj.RunAction(Actions.BezierTo.Create(time, targetPos, new Vector3(1024, 768, z), new Vector3(0, 768, z)));
		obj.RunAction(Actions.ScaleTo.Create(time, new Vector3(0.2f, 0.2f, 1)));
		// When the flight ends, the sprite is hidden and made unclickable. The callback then gets
		// null instead of a screen, and the object is destroyed.
		obj.AddTimer(time, (timer) => {
		 	var s = obj.GetComponent<Sprite>();
			if(s != null)
			{
				s.Hide();
				s.ignoreMouse = true;
			}
			if(onFinishCallback != null)
				onFinishCallback(null);
		 	GameObject.Destroy(obj.gameObject);
		    });
		var particle = (GameObject)GameObject.Instantiate(Resources.Load("particles/ho_trail"), tr.position, Quaternion.identity);
		// Locations in the black-and-white list give the trail a grayscale shader so it matches
		// the scene.
		if(ScenesList.BlackAndWhiteLocations.Contains(App.screenStack.Top().name))
		{
			particle.GetComponent<ParticlesEmitter>().Shader = Shader.Find("evnodor/Sprites/Black and white");
			particle.GetComponent<ParticlesEmitter>().UpdateMaterial();
		}
		particle.transform.parent = tr;
		particle.transform.localPosition = new Vector3(0,0,1);
		particle.transform.localScale = new Vector3(1, 1, 1);
		// The trail destroys itself after the same time the flight takes.
		particle.AddComponent<Timer>().Init(time, (t) => { GameObject.Destroy(t.gameObject); });
	}

	private static bool GetPosForTool(string toolName, out Vector3 targetPos)
	{
		InventoryPanel.FastOpen();
		
		// With one alive tool, the first slot is used, the panel is fast-closed and the result is
		// false. Otherwise, a named tool's own slot gives false. A tool with more than one piece
		// and more than one found also goes to the first slot with false. Every other case gives
		// the first slot and true.
		if(Tools.GetAllAlive().Count > 1)
		{
			if(toolName != null && GenericPanel<InventoryPanel>.instance.getSlotForTool(toolName, out targetPos))
			{
				return false;
			}
			else
			{
				if (toolName != null)
				{
					var tool = Tools.Get(toolName);

					if (tool != null && tool.pieces > 1 && tool.piecesFound > 1)
					{
						targetPos = GenericPanel<InventoryPanel>.instance.getFirstSlot();
						return false;
					}
				}
				
				targetPos = GenericPanel<InventoryPanel>.instance.getFirstSlot();
				return true;
			}
		}
		else
		{
			targetPos = GenericPanel<InventoryPanel>.instance.getFirstSlot();
			InventoryPanel.FastClose();
			return false;
		}
	}
	
	/// <summary>
	/// Sets the whole hierarchy to the Default layer, recursing through every child.
	/// </summary>
	private static void SetChildLayer(Transform tr)
	{
	  	tr.gameObject.layer = LayerMask.NameToLayer("Default");
	
	  	foreach(Transform childTr in tr) SetChildLayer(childTr);
	}
	
	public static void Show(Tool tool, System.Action<ToolFoundScreen> onFinishCallback, bool afterHo)
	{
		DoShow(tool, onFinishCallback, afterHo);
	}
	
	public static void Show(Tool tool, System.Action<ToolFoundScreen> onFinishCallback)
	{
		DoShow(tool, onFinishCallback, false);
	}
	
	public static void Show(Tool tool, int pieceID, System.Action<ToolFoundScreen> onFinishCallback)
	{
		DoShow(tool, pieceID, onFinishCallback);
	}

	public static void Show(Tool tool, System.Action<ToolFoundScreen> onFinishCallback, float delay)
	{
		m_showDelay = delay;
		DoShow(tool, onFinishCallback, false);
	}
	
	public static void Show(FindToolTask task, System.Action<ToolFoundScreen> onFinishCallback)
	{
		DoShow(task, onFinishCallback);
	}
	
	public static void Show(FindToolTask task, System.Action<ToolFoundScreen> onFinishCallback, float delay)
	{
		m_showDelay = delay;
		DoShow(task, onFinishCallback);
	}

	private void Init(ToolInfo toolInfo)
	{
		Tool tool = toolInfo.tool;
		m_tool = tool;
		m_toolNameTitle.text = tool.localizedName;
		
		// The icon is a child of the screen, so it moves with it until FlyToPanel detaches it.
		var iconGo = new GameObject("toolIcon");
		iconGo.transform.parent = transform;
		m_toolImage = iconGo.AddComponent<Sprite>();
		var texture = tool.imageForPiece(toolInfo.pieceID);
		var pivotX = 160;
		
		m_toolImage.hotSpot = new Vector2(pivotX, 130);
		m_toolImage.width = 350;
		m_toolImage.height = 350;
		m_toolImage.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		
		m_toolImage.Init(null, texture);
		m_toolImage.transform.localPosition = new Vector3(960, 570, -150);
		
		m_title.text = Localization.GetString("found_tool");
	}

	public void Close(MouseResponder closeZone)
	{
		// Turning off mouse input first stops a second click from starting a second flight.
		m_fade.ignoreMouse = true;
		m_buttonOk.ignoreMouse = true;
		FlyToPanel(m_toolImage, m_tool.name, onFinish);

		if (m_screenStack != null)
		{
			m_screenStack.Pop(this);
		}	
	}

	private class ToolInfo
	{
		public Tool tool;
		public int pieceID = -1;

		public ToolInfo(Tool theTool, int thePieceID)
		{
			tool = theTool;
			pieceID = thePieceID;
		}
		
	}
}
