/*
 * POST to tutorial/pass_check_point that needs no session. Besides the common names, Validate
 * accepts uuid, check_point, challenge and response.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class TutorialPassCheckPointRequest : AbstractRequest
	{
		public TutorialPassCheckPointRequest() : base("tutorial/pass_check_point", BackendRequest.Method.Post)
		{
		}

		public override bool isSessionRequired
		{
			get { return false; }
		}

		protected override string[] parameterNames
		{
			get { return new[] { "uuid", "check_point", "challenge", "response" }; }
		}
	}
}
