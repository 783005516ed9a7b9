/*
 * GET for the required-version info, sent without a session and taking only the common parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class RequiredVersionJsonRequest : AbstractRequest
	{
		public RequiredVersionJsonRequest() : base("required_version_json", BackendRequest.Method.Get)
		{
		}

		public override bool isSessionRequired
		{
			get { return false; }
		}
	}
}
