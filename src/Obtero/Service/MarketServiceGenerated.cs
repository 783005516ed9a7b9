using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	/// <summary>
	/// Purchase API. MarketService keeps what the replies say.
	/// </summary>
	public class MarketServiceGenerated : AbstractService
	{
		public delegate void OnSuccessAgreement();

		public delegate void OnSuccessPurchaseGoogleplay(int afterGold, string overflowMessage, MarketItemLargeData marketItem);

		public static MarketService New()
		{
			return new MarketService();
		}

		/// <summary>
		/// Consent to payment. isAdult is sent as 1 or 0.
		/// </summary>
		public virtual void Agreement(bool isAdult, OnSuccessAgreement onSuccess, OnFailure onFailure)
		{
			MarketAgreementRequest request = new MarketAgreementRequest();
			request.parameters.Add("is_adult", isAdult ? 1 : 0);
			ApplicationLogic.Instance.Execute(request, (Metadata metadata) =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				onSuccess();
			});
		}

		/// <summary>
		/// The server checks a Google Play purchase and grants it. receipt is the store's purchase data
		/// as Base64.
		/// </summary>
		public virtual void PurchaseGoogleplay(string receipt, string signature, OnSuccessPurchaseGoogleplay onSuccess, OnFailure onFailure)
		{
			MarketPurchaseGoogleplayRequest request = new MarketPurchaseGoogleplayRequest();
			request.parameters.Add("receipt", receipt);
			request.parameters.Add("signature", signature);
			ApplicationLogic.Instance.Execute(request, (Metadata metadata) =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				MarketPurchaseGoogleplayResponse response = metadata.backendResult.responseObject.GetContent<MarketPurchaseGoogleplayResponse>();
				onSuccess(response.gold, response.overflowMessage, OnPurchaseGoogleplay(response));
			});
		}

		/// <summary>
		/// The market item the reply names, or null.
		/// </summary>
		protected virtual MarketItemLargeData OnPurchaseGoogleplay(MarketPurchaseGoogleplayResponse response)
		{
			return null;
		}
	}
}
