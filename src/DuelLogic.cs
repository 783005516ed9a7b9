using Obtero.Models.Data;
using Obtero.Models.State;

/// <summary>
/// 決闘
/// </summary>
public static class DuelLogic
{
	/// <summary>
	/// The duel state, made and kept by StateManager on first use.
	/// </summary>
	public static DuelState GetState()
	{
		DuelState state = StateManager.Instance.GetState<DuelState>();
		if (state == null)
		{
			state = new DuelState();
			StateManager.Instance.SetState(state);
		}
		return state;
	}
}
