/*
 * GET for startup_json that needs no session and takes no extra parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class StartupJsonRequest : AbstractRequest
	{
		public StartupJsonRequest() : base("startup_json", BackendRequest.Method.Get)
		{
		}

		public override bool isSessionRequired
		{
			get { return false; }
		}
	}
}
