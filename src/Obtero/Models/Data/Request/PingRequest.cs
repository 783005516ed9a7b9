/*
 * GET to the ping endpoint that works without a session and takes no extra parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class PingRequest : AbstractRequest
	{
		public PingRequest() : base("ping", BackendRequest.Method.Get)
		{
		}

		public override bool isSessionRequired
		{
			get { return false; }
		}
	}
}
