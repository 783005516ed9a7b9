using Obtero.Models.Data;
using Obtero.Models.State;

namespace Obtero.Service
{
	/// <summary>
	/// 試合 API. GameService keeps what the replies say.
	/// </summary>
	public class GameServiceGenerated : AbstractService
	{
		public delegate void OnSuccessDTUpdateData();

		public static GameService New()
		{
			return new GameService();
		}

		/// <summary>
		/// The game state, made and kept by StateManager on first use.
		/// </summary>
		public GameState GetState()
		{
			GameState state = StateManager.Instance.GetState<GameState>();
			if (state == null)
			{
				state = new GameState();
				StateManager.Instance.SetState(state);
			}
			return state;
		}
	}
}
