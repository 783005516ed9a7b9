using Obtero.Models.Data;
using Obtero.Models.State;

/// <summary>
/// 連合軍
/// </summary>
public static class CorpsLogic
{
	/// <summary>
	/// The corps mini-game's state (a plain mini-game state), made and kept by StateManager on first
	/// use.
	/// </summary>
	public static MiniGameState GetState()
	{
		MiniGameState state = StateManager.Instance.GetState<MiniGameState>();
		if (state == null)
		{
			state = new MiniGameState();
			StateManager.Instance.SetState(state);
		}
		return state;
	}
}
