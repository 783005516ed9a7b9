/*
 * Avatar master record read from JSON, of which only the id is mapped.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// アバターのマスタ
	/// </summary>
	[Serializable]
	public class AvatarData : AbstractEntity
	{
		[JsonProperty("id")]
		public int id;
	}
}
