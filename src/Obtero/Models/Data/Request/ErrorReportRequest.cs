/*
 * POST reporting an error without a session. Besides the common names, Validate accepts only the
 * six names listed below.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class ErrorReportRequest : AbstractRequest
	{
		public ErrorReportRequest() : base("error/report", BackendRequest.Method.Post)
		{
		}

		public override bool isSessionRequired
		{
			get { return false; }
		}

		protected override string[] parameterNames
		{
			get { return new[] { "url", "status_code", "error_code", "parameters", "error_message", "user_id" }; }
		}
	}
}
