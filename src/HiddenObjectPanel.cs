/*
 * Builds and manages an in-game panel listing the objects to find, laid out as a grid of text
 * labels inside a fixed rectangle, plus a lazily created return zone. Static methods route calls
 * to the single instance and do nothing while it is absent, except SetDescriptionGrid, which parks
 * the grid size in a static field for OnAwake to apply. Labels are keyed by the task's reference
 * name, so lookup, highlighting and Clear all work off that one dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class HiddenObjectPanel : GenericPanel<HiddenObjectPanel>
{
	private Sprite m_background;

	/// <summary>
	/// Grid size requested before any instance existed; OnAwake reads it and it takes priority over
	/// the 6x3 default.
	/// </summary>
	static private Point? s_pendingGridSize = null;
	
	// hidden object find panel
	private Font m_font;
	private Rect m_bounds;
	private int m_collumns = 2;
	private int m_rows = 2;
	/// <summary>
	/// Keyed by task.reference.name; its Count also gives each new label's grid slot and its
	/// GameObject name suffix.
	/// </summary>
	private Dictionary<string, TextMesh> m_taskDescriptions = new Dictionary<string, TextMesh>();
	private ActiveZone m_returnPortal;

	private Color m_ho_az_item_color = Color.black;
	private Color m_item_color = Color.black;

	void OnAwake()
	{
		transform.parent = IngamePanel.instance.transform;
		transform.localPosition = new Vector3(0, + -App.ScreenWidth / 2, -500);
		
		m_background = this.GetObject<Sprite>("ho_panel_background", true);
		GameObject.Destroy(m_background.GetComponent<MeshCollider>());
		
		m_font = Resources.Load("gui/font/nrkis") as Font;
		m_item_color = new Color(149.0f / 255.0f, 248.0f / 255.0f, 176.0f / 255.0f);
		// Labels use this font material as their shared material, so every new label starts in
		// m_item_color.
		m_font.material.color = m_item_color;
		
		m_bounds = new Rect(-350f, -75, 768, 120);
		m_collumns = 6;
		m_rows = 3;
		// A size set through SetDescriptionGrid before the panel existed overrides the default
		// grid.
		if (s_pendingGridSize != null)
		{
			m_collumns = s_pendingGridSize.Value.x; //x
			m_rows     = s_pendingGridSize.Value.y; //y
		}
		
		m_ho_az_item_color = new Color(254.0f/255.0f,242.0f/255.0f,199.0f/255.0f);
		m_ho_az_item_color = new Color(4.0f/255.0f, 32.0f/255.0f,242.0f/255.0f);
		
		Hide();
	}

	void AdjustTaskDescription(TextMesh description)
	{
		description.transform.localScale = new Vector3(0.75f, 0.75f, 1);
		description.lineSpacing = 0.3f;
		description.characterSize = 9f;
	}

	static public void SetDescriptionGrid(ushort x, ushort y)
	{
		// Cleared first, so a stale pending size never survives a call made after the instance
		// exists.
		s_pendingGridSize = null;
		if (HiddenObjectPanel.instance == null)
			s_pendingGridSize = new Point(x, y);
		else
		{
			// Existing labels keep their positions; only labels added afterwards use the new grid.
			HiddenObjectPanel.instance.m_collumns = x;
			HiddenObjectPanel.instance.m_rows = y;
		}
	}
	
	void Awake()
	{
		s_instance = this;
		OnAwake();
	}

	/// <summary>
	/// Destroys every label object and the return portal, then empties the dictionary so the next
	/// label gets slot 0 again.
	/// </summary>
	static public void Clear()
	{
		if (instance != null)
		{
			instance.RemoveReturnPortal();
			var d = instance.m_taskDescriptions;
			foreach (var pair in d)
			{
				TextMesh tek = pair.Value;
				Destroy(tek.gameObject);
			}
			instance.m_taskDescriptions.Clear();
		}
	}

	static public void AddTaskDescription(FindObjectTask task, string localizerName = "common")
	{
		if (instance != null)
			instance.DoAddTaskDescription(task, localizerName);
	}
	
	void DoAddTaskDescription(FindObjectTask task, string localizerName = "common")
	{
		// Slots fill column by column. With 3 rows, 6 columns and a 768x120 rect, index 4 gives
		// col 1, row 1, rx = 1.5*768/6 = 192, ry = 1.5*120/3 = 60, so x = -350+192 = -158 and y =
		// 45-60 = -15.
		int index = m_taskDescriptions.Count;
		int col = index / m_rows;
		int row = index % m_rows;
		
		float rx = (col + 0.5f) * m_bounds.width / m_collumns;
		float ry = (row + 0.5f) * m_bounds.height / m_rows;
		
		TextMesh tek = CreateTaskDescription(Localization.GetString(task.reference.name, localizerName));
		tek.transform.localPosition = new Vector3(m_bounds.xMin + rx, m_bounds.yMax - ry, -200.0f);
		
		try
		{
			// A second task with the same name makes Add throw; that is logged and the first label
			// stays the one the dictionary holds.
			m_taskDescriptions.Add(task.reference.name, tek);
		}
		catch (System.ArgumentException) {DebugUtils.Log("element \"" + task.reference.name + "\" already exist.");}
		catch (System.Exception ex) {DebugUtils.Log(ex.ToString());}
		
		// Completed tasks are shown greyed through the renderer's own material.
		if (task.complete)
			tek.renderer.material.color = Color.grey;
	}

	TextMesh CreateTaskDescription(string text)
	{
		int index = m_taskDescriptions.Count;
		GameObject go = new GameObject("title" + index);
		TextMesh title  = go.AddComponent<TextMesh>();
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0, 35, -30);
		
		title.text = text;
		title.font = m_font;
		title.anchor = TextAnchor.MiddleCenter;
		go.layer = 9;
		title.characterSize = 12;
		AdjustTaskDescription(title);
		
		MeshRenderer renderer = go.GetComponent<MeshRenderer>();
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		renderer.sharedMaterial = title.font.material;
		return title;
	}


	static public TextMesh GetTaskDestription(string text)
	{
		// Returns null when there is no instance or no label with that name.
		if (instance != null && instance.m_taskDescriptions.ContainsKey(text))
			return instance.m_taskDescriptions[text];
		return null;
	}
	
	static public void HighlightAZEnclosedItem(string itemName, bool highlight)
	{
		TextMesh az = GetTaskDestription(itemName);
		if (az != null)
			az.renderer.material.color = highlight ? instance.m_ho_az_item_color : instance.m_item_color;
	}

	public ActiveZone CreateReturnPortal()
	{
		GameObject go = new GameObject("portal_back");
		m_returnPortal = go.AddComponent<ActiveZone>();
		// The portal is placed at the horizontal screen centre and then parented to the panel.
		m_returnPortal.transform.position = new Vector3((int) (App.ScreenWidth / 2), 50, -990);
		m_returnPortal.cursor = Cursor.Type.MoveDown;
		
		BoxCollider col = go.AddComponent<BoxCollider>();
		col.size = new Vector3(725, 100, 0);
		
		m_returnPortal.transform.parent = transform;
		return m_returnPortal;
	}

	public void RemoveReturnPortal()
	{
		if (m_returnPortal != null)
			Destroy(m_returnPortal.gameObject);
	}
	
	/// <summary>
	/// The portal is created on first access, so readers never get null.
	/// </summary>
	public ActiveZone ReturnPortal { get { return m_returnPortal == null ? CreateReturnPortal() : m_returnPortal; } }
	
	/// <summary>
	/// Draws the label rectangle in the editor.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(new Vector3(m_bounds.xMin, m_bounds.yMin), new Vector3(m_bounds.xMax, m_bounds.yMin));
		Gizmos.DrawLine(new Vector3(m_bounds.xMax, m_bounds.yMin), new Vector3(m_bounds.xMax, m_bounds.yMax));
		Gizmos.DrawLine(new Vector3(m_bounds.xMax, m_bounds.yMax), new Vector3(m_bounds.xMin, m_bounds.yMax));
		Gizmos.DrawLine(new Vector3(m_bounds.xMin, m_bounds.yMin), new Vector3(m_bounds.xMin, m_bounds.yMax));
	}
}
