/*
 * Version gate read from JSON. The required, latest and apple guard versions arrive as strings, so
 * any ordering between them is left to the caller. The client data version is an int, the same
 * type as in ClientDataJsonResponse.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// 起動に必要なバージョン情報
	/// </summary>
	[Serializable]
	public class RequiredVersionJsonResponse : AbstractEntity
	{
		[JsonProperty("required_version")]
		public string requiredVersion;

		[JsonProperty("latest_version")]
		public string latestVersion;

		[JsonProperty("apple_guard_version")]
		public string appleGuardVersion;

		[JsonProperty("client_data_version")]
		public int clientDataVersion;

		[JsonProperty("redirect_url")]
		public string redirectUrl;

		[JsonProperty("startup_json_file_name")]
		public string startupJsonFileName;
	}
}
