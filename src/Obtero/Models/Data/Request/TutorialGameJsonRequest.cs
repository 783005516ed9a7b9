/*
 * Session-bound GET to tutorial/game_json, with no extra parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class TutorialGameJsonRequest : AbstractRequest
	{
		public TutorialGameJsonRequest() : base("tutorial/game_json", BackendRequest.Method.Get)
		{
		}
	}
}
