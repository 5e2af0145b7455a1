using UnityEngine;

/// <summary>
/// A mini-game location. It starts with the mini-game panel (skip and help) instead of the
/// inventory; scenes switch back while the game is not playable. OnComplete marks it solved
/// (GameState name + "_complete") and goes back to the parent location unless the scene asked to
/// stay. The panel's skip calls OnSkip and then sets complete.
/// </summary>
public class MinigameScene : Scene
{
	protected bool m_needReturnToParentLocationOnComplete = true;

	/// <summary>
	/// Scenes turn it on when the puzzle takes input.
	/// </summary>
	public bool readyToPlay
	{
		get;
		set;
	}

	public override void Awake()
	{
		base.Awake();
		m_complete = GameState.Has(name + "_complete");
	}

	public override void Start()
	{
		base.Start();
		Profiles.current.lastLevel = name;
		GenericPanel<HiddenObjectPanel>.Hide();
		GenericPanel<InventoryPanel>.Hide();
		GenericPanel<MinigamePanel>.Show();
	}

	public virtual void OnComplete()
	{
		m_complete = true;
		GameState.Set(name + "_complete");
		if (m_needReturnToParentLocationOnComplete && m_returnLocationID.Length > 0)
		{
			App.LoadLevel(m_returnLocationID);
		}
	}
}
