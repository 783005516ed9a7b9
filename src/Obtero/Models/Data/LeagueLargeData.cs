/*
 * League record of which only its long id is mapped from JSON.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// ユーザのチームが属するリーグ
	/// </summary>
	[Serializable]
	public class LeagueLargeData : AbstractEntity
	{
		[JsonProperty("id")]
		public long id;
	}
}
