/*
 * POST to the challenge endpoint, sent without a session and taking no extra parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class ChallengeRequest : AbstractRequest
	{
		public ChallengeRequest() : base("challenge", BackendRequest.Method.Post)
		{
		}

		public override bool isSessionRequired
		{
			get { return false; }
		}
	}
}
