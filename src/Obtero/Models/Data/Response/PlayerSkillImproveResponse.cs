/*
 * Returns the player, the skill book and the coin balance after a skill improvement.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class PlayerSkillImproveResponse : AbstractEntity
    {
        [JsonProperty("player")]
        public PlayerLargeData player;
        [JsonProperty("user_skill_book")]
        public UserSkillBookData userSkillBook;
        /// <summary>
        /// Stays 0 if the "after_coin" key is missing.
        /// </summary>
        [JsonProperty("after_coin")]
        public int afterCoin;
    }
}
