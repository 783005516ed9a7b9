/*
 * A single int, read from "client_data_version", tells which version of the cached client data is
 * held.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// キャッシュしているクライアントデータのバージョン
	/// </summary>
	[Serializable]
	public class ClientDataVersionData : AbstractEntity
	{
		[JsonProperty("client_data_version")]
		public int clientDataVersion;
	}
}
