/*
 * Session-bound POST of a Google Play purchase, taking receipt and signature besides the common
 * parameters.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class MarketPurchaseGoogleplayRequest : AbstractRequest
	{
		public MarketPurchaseGoogleplayRequest() : base("market/purchase/googleplay", BackendRequest.Method.Post)
		{
		}

		protected override string[] parameterNames
		{
			get { return new[] { "receipt", "signature" }; }
		}
	}
}
