/*
 * Holds a mission completion reply: updated mission info, tutorial phase and story, currency
 * amounts, item lists of several kinds, overflow gifts, and a flag for refetching the mission
 * list.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MissionCompleteResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("mission_info")]
        public MissionInfoData missionInfo;

        [Newtonsoft.Json.JsonProperty("user_tutorial_phase")]
        public UserTutorialPhaseLargeData userTutorialPhase;

        [Newtonsoft.Json.JsonProperty("tutorial_story")]
        public StoryData tutorialStory;

        /// <summary>
        /// Nullable, so a reply without gold or coin leaves null, which can be told apart from an
        /// amount of 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gold")]
        public System.Nullable<int> gold;

        [Newtonsoft.Json.JsonProperty("coin")]
        public System.Nullable<int> coin;

        [Newtonsoft.Json.JsonProperty("user_items")]
        public System.Collections.Generic.List<UserItemLargeData> userItems;

        [Newtonsoft.Json.JsonProperty("user_game_items")]
        public System.Collections.Generic.List<UserGameItemLargeData> userGameItems;

        [Newtonsoft.Json.JsonProperty("user_cutie_growth_items")]
        public System.Collections.Generic.List<UserCutieGrowthItemData> userCutieGrowthItems;

        [Newtonsoft.Json.JsonProperty("user_cutie_cure_items")]
        public System.Collections.Generic.List<UserCutieCureItemData> userCutieCureItems;

        [Newtonsoft.Json.JsonProperty("user_skill_books")]
        public System.Collections.Generic.List<UserSkillBookData> userSkillBooks;

        /// <summary>
        /// Kept apart from the item lists above. It is null when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("overflow_user_gifts")]
        public System.Collections.Generic.List<UserGiftLargeData> overflowUserGifts;

        /// <summary>
        /// Read through BoolConverter rather than Newtonsoft's own bool handling. As a plain bool,
        /// it stays false when the key is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("is_mission_list_refetch")]
        [Newtonsoft.Json.JsonConverter(typeof(BoolConverter))]
        public bool isMissionListRefetch;
    }
}
