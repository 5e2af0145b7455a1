/// <summary>
/// Completes when the trigger zone is clicked with no tool in hand: Scene.AddTriggerTask.
/// </summary>
public class TriggerTask : Task
{
	private GameElement m_trigger;

	public TriggerTask(string name, GameElement trigger) : base(name)
	{
		m_trigger = trigger;
	}

	public GameElement trigger
	{
		get { return m_trigger; }
	}
}
