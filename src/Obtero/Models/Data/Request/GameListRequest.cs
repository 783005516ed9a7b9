/*
 * Session-bound GET for the game list, taking only the common parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class GameListRequest : AbstractRequest
	{
		public GameListRequest() : base("game/list", BackendRequest.Method.Get)
		{
		}
	}
}
