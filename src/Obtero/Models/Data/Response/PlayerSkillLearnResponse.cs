/*
 * Returns the player, the skill book and the coin balance after a skill is learned, plus tutorial
 * phase and story data.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class PlayerSkillLearnResponse : AbstractEntity
    {
        [JsonProperty("player")]
        public PlayerLargeData player;
        [JsonProperty("user_skill_book")]
        public UserSkillBookData userSkillBook;
        [JsonProperty("after_coin")]
        public int afterCoin;
        /// <summary>
        /// The tutorial fields are reference types and stay null when the server omits them.
        /// </summary>
        [JsonProperty("user_tutorial_phase")]
        public UserTutorialPhaseLargeData userTutorialPhase;
        [JsonProperty("tutorial_story")]
        public StoryData tutorialStory;
        
    }
}
