/*
 * Holds a meteor boss's remaining life, read from remain_life and settable afterwards.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class UserMeteorBossData : AbstractEntity, UserMeteorBossDataEntity
	{
		[JsonProperty("remain_life")]
		public int remainLife { get; set; }
	}
}
