/*
 * Session-bound GET to tutorial/tutorial_json, taking only the common parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class TutorialJsonRequest : AbstractRequest
	{
		public TutorialJsonRequest() : base("tutorial/tutorial_json", BackendRequest.Method.Get)
		{
		}
	}
}
