/*
 * POST to user/login that skips the session check but makes Validate require connection_id. It
 * reports isSignatureRequired as true and accepts uuid beyond the common names.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class UserLoginRequest : AbstractRequest
	{
		public UserLoginRequest() : base("user/login", BackendRequest.Method.Post)
		{
		}

		public override bool isSessionRequired
		{
			get { return false; }
		}

		public override bool isConnectionIdRequired
		{
			get { return true; }
		}

		public override bool isSignatureRequired
		{
			get { return true; }
		}

		protected override string[] parameterNames
		{
			get { return new[] { "uuid" }; }
		}
	}
}
