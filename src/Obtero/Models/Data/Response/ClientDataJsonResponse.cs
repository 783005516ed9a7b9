using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// Client data: its version and the master tables it replaces, by the master data's keys.
	/// </summary>
	[Serializable]
	public class ClientDataJsonResponse : AbstractEntity
	{
		[JsonProperty("client_data_version")]
		public int clientDataVersion;

		[JsonExtensionData]
		public Dictionary<string, JToken> tables = new Dictionary<string, JToken>();
	}
}
