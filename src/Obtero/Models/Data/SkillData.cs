using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// スキルのマスタ
	/// </summary>
	[Serializable]
	public class SkillData : AbstractEntity
	{
		[JsonProperty("id")]
		public int id;

		/// <summary>
		/// Stamina needed to use it, by level from level 1
		/// </summary>
		[JsonProperty("required_staminas")]
		public List<int> requiredStaminas = new List<int>();

		public int GetRequiredStamina(int level)
		{
			return requiredStaminas[level - 1];
		}
	}
}
