/*
 * Session-bound POST to tutorial/complete_first_time_game, taking no extra parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class TutorialCompleteFirstTimeGameRequest : AbstractRequest
	{
		public TutorialCompleteFirstTimeGameRequest() : base("tutorial/complete_first_time_game", BackendRequest.Method.Post)
		{
		}
	}
}
