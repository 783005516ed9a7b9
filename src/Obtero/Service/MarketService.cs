using Obtero.Common;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	public class MarketService : MarketServiceGenerated
	{
		/// <summary>
		/// The gold after the purchase replaces MyUserData's; the market item comes from master data.
		/// </summary>
		protected override MarketItemLargeData OnPurchaseGoogleplay(MarketPurchaseGoogleplayResponse response)
		{
			MyUserData.Instance.gold = response.gold;
			return MasterDataManager.marketItems.Find(item => item.id == response.marketItemId);
		}
	}
}
