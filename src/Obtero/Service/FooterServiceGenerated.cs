using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	/// <summary>
	/// Footer API. FooterService keeps what the replies say.
	/// </summary>
	public class FooterServiceGenerated : AbstractService
	{
		public delegate void OnSuccessFooterInfo();

		public static FooterService New()
		{
			return new FooterService();
		}
	
		/// <summary>
		/// Footer info: kept by FooterService, then onSuccess.
		/// </summary>
		public virtual void FooterInfo(OnSuccessFooterInfo onSuccess, OnFailure onFailure)
		{
			ApplicationLogic.Instance.Execute(new FooterInfoRequest(), (Metadata metadata) =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				New().SetFooterInfo(metadata.backendResult.responseObject.GetContent<FooterInfoResponse>(), onSuccess);
			});
		}
}
}
