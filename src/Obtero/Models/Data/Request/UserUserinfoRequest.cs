/*
 * Session-bound GET to user/userinfo, taking only the common parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class UserUserinfoRequest : AbstractRequest
	{
		public UserUserinfoRequest() : base("user/userinfo", BackendRequest.Method.Get)
		{
		}
	}
}
