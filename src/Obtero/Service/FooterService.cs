using Obtero.Models.Data;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	public class FooterService : FooterServiceGenerated
	{
		/// <summary>
		/// Keeps the footer info, then onSuccess, when given.
		/// </summary>
		public void SetFooterInfo(FooterInfoResponse footerInfo, OnSuccessFooterInfo onSuccess)
		{
			MyUserData.Instance.footerInfo = footerInfo;
			if (onSuccess != null)
			{
				onSuccess();
			}
		}
	}
}
