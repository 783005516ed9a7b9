/*
 * Session-bound POST to market/agreement. Its only accepted extra parameter is is_adult.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class MarketAgreementRequest : AbstractRequest
	{
		public MarketAgreementRequest() : base("market/agreement", BackendRequest.Method.Post)
		{
		}

		protected override string[] parameterNames
		{
			get { return new[] { "is_adult" }; }
		}
	}
}
