using Obtero.Models.Data;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	public class FooterService : FooterServiceGenerated
	{
		/// <summary>
		/// フッター情報を保持する; then onSuccess, when given.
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
