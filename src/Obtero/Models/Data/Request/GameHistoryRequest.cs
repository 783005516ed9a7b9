/*
 * Session-bound GET for game history. The only extra parameter name Validate accepts is date.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class GameHistoryRequest : AbstractRequest
	{
		public GameHistoryRequest() : base("game/history", BackendRequest.Method.Get)
		{
		}

		protected override string[] parameterNames
		{
			get { return new[] { "date" }; }
		}
	}
}
