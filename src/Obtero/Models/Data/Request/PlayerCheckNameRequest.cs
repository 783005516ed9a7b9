/*
 * Session-bound POST to player/check_name. The only extra parameter Validate accepts is name.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class PlayerCheckNameRequest : AbstractRequest
	{
		public PlayerCheckNameRequest() : base("player/check_name", BackendRequest.Method.Post)
		{
		}

		protected override string[] parameterNames
		{
			get { return new[] { "name" }; }
		}
	}
}
