/*
 * Session-bound GET to tutorial/extension_json, with no extra parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class TutorialExtensionJsonRequest : AbstractRequest
	{
		public TutorialExtensionJsonRequest() : base("tutorial/extension_json", BackendRequest.Method.Get)
		{
		}
	}
}
