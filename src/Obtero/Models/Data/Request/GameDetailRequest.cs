/*
 * Session-bound GET for game details. Besides the common parameter names, Validate accepts game_id
 * and inning.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class GameDetailRequest : AbstractRequest
	{
		public GameDetailRequest() : base("game/detail", BackendRequest.Method.Get)
		{
		}

		protected override string[] parameterNames
		{
			get { return new[] { "game_id", "inning" }; }
		}
	}
}
