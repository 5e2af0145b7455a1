using UnityEngine;

/// <summary>
/// Clicking the trigger zone takes a tool (or one piece "tool#n" of it): Scene.AddFindToolTask.
/// reference is the layer that flies to the inventory.
/// </summary>
public class FindToolTask : Task
{
	private string m_toolName;
	private GameObject m_reference;
	private GameElement m_trigger;

	public FindToolTask(string name, string tool, GameObject reference, GameElement trigger) : base(name)
	{
		// "10_nail#6" is piece 6 of the tool 10_nail.
		int sharp = tool.IndexOf('#');
		m_toolName = sharp < 0 ? tool : tool.Substring(0, sharp);
		m_reference = reference;
		m_trigger = trigger;
	}

	/// <summary>
	/// The tool's name without the piece number.
	/// </summary>
	public string toolName
	{
		get { return m_toolName; }
	}

	public GameObject reference
	{
		get { return m_reference; }
	}

	public GameElement trigger
	{
		get { return m_trigger; }
	}
}
