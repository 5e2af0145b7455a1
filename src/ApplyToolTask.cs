/// <summary>
/// Completes when the inventory tool named toolName is used on the trigger zone:
/// Scene.AddApplyToolTask. A test task leaves the tool in the inventory.
/// </summary>
public class ApplyToolTask : Task
{
	private string m_toolName;
	private GameElement m_trigger;
	private bool m_isTest;

	public ApplyToolTask(string name, string toolName, GameElement trigger, bool isTest) : base(name)
	{
		m_toolName = toolName;
		m_trigger = trigger;
		m_isTest = isTest;
	}

	public string toolName
	{
		get { return m_toolName; }
	}

	public GameElement trigger
	{
		get { return m_trigger; }
	}

	public bool isTest
	{
		get { return m_isTest; }
	}
}
