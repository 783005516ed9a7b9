using Obtero.Models.Data;
using Obtero.Models.State;

namespace Obtero.Service
{
	/// <summary>
	/// チームマルチレイド
	/// </summary>
	public class RaidTeamService
	{
		public static RaidTeamService New()
		{
			return new RaidTeamService();
		}

		/// <summary>
		/// The team raid state, made and kept by StateManager on first use.
		/// </summary>
		public RaidTeamState GetState()
		{
			RaidTeamState state = StateManager.Instance.GetState<RaidTeamState>();
			if (state == null)
			{
				state = new RaidTeamState();
				StateManager.Instance.SetState(state);
			}
			return state;
		}
	}
}
