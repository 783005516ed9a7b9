/*
 * Reply of the challenge endpoint, holding its challenge string read from JSON.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class ChallengeResponse : AbstractEntity
	{
		[JsonProperty("challenge")]
		public string challenge;
	}
}
