using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// Result of setting a skill, with the game's update
	/// </summary>
	[Serializable]
	public class GameSetSkillResponse : GameDtUpdateResponse
	{
		[JsonProperty("skill_id")]
		public int skillId;

		/// <summary>
		/// スキル使用後のスタミナ
		/// </summary>
		[JsonProperty("stamina")]
		public int stamina;
	}
}
