/*
 * Session-bound POST to tutorial/pass_check_point_user. It accepts only check_point beyond the
 * common names.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class TutorialPassCheckPointUserRequest : AbstractRequest
	{
		public TutorialPassCheckPointUserRequest() : base("tutorial/pass_check_point_user", BackendRequest.Method.Post)
		{
		}

		protected override string[] parameterNames
		{
			get { return new[] { "check_point" }; }
		}
	}
}
