/*
 * Session-bound GET to tutorial/team_select_json, with no extra parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class TutorialTeamSelectJsonRequest : AbstractRequest
	{
		public TutorialTeamSelectJsonRequest() : base("tutorial/team_select_json", BackendRequest.Method.Get)
		{
		}
	}
}
