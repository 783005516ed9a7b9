/*
 * Sessionless GET for client data. A successful reply is also written to the path
 * BackendLogic.CacheFilePath gives for client_data.dat.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class ClientDataJsonRequest : AbstractRequest
	{
		public ClientDataJsonRequest() : base("client_data_json", BackendRequest.Method.Get)
		{
		}

		public override bool isSessionRequired
		{
			get { return false; }
		}

		public override string cachePath
		{
			get { return BackendLogic.CacheFilePath("client_data.dat"); }
		}
	}
}
