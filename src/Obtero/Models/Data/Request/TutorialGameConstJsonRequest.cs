/*
 * Session-bound GET to tutorial/game_const_json, with no extra parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class TutorialGameConstJsonRequest : AbstractRequest
	{
		public TutorialGameConstJsonRequest() : base("tutorial/game_const_json", BackendRequest.Method.Get)
		{
		}
	}
}
