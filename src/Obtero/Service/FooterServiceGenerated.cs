namespace Obtero.Service
{
	/// <summary>
	/// フッター API. FooterService keeps what the replies say.
	/// </summary>
	public class FooterServiceGenerated : AbstractService
	{
		public delegate void OnSuccessFooterInfo();

		public static FooterService New()
		{
			return new FooterService();
		}
	}
}
