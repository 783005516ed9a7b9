/*
 * Session-bound GET for footer info, taking only the common parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class FooterInfoRequest : AbstractRequest
	{
		public FooterInfoRequest() : base("footer/info", BackendRequest.Method.Get)
		{
		}
	}
}
