/// <summary>
/// Per hidden-object scene pass state, kept in GameState. A scene sets its starting state with
/// ProgressTo (remembered as its original state); each completion moves it on to
/// original | (state &lt;&lt; 1) (HiddenObjectScene.OnComplete), so 1 becomes 3.
/// </summary>
public static class HOState
{
	/// <summary>
	/// The pass a scene is in: the first search (Crouse) or the second one (Reality).
	/// </summary>
	public enum State
	{
		Crouse = 1,
		Reality = 3
	}

	public static int GetState(string name)
	{
		return (int)GameState.Get("ho_state_" + name, 0);
	}

	public static int GetStateOriginal(string name)
	{
		return (int)GameState.Get("ho_state_original_" + name, 0);
	}

	public static void SetState(string name, int state)
	{
		GameState.Set("ho_state_" + name, state);
	}

	/// <summary>
	/// Raises the state to progress if it is lower, and makes progress the original state.
	/// </summary>
	public static void ProgressTo(string name, int progress)
	{
		if (GetState(name) < progress)
		{
			SetState(name, progress);
			GameState.Set("ho_state_original_" + name, progress);
		}
	}
}
