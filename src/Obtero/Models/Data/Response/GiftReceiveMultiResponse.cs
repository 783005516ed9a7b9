/*
 * Holds the reply for receiving several gifts at once. Newtonsoft maps each snake_case key in a
 * JsonProperty attribute onto the public field beside it. The field list matches
 * GiftReceiveResponse exactly, so a key added to one class is not picked up by the other unless it
 * is added there too.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class GiftReceiveMultiResponse : AbstractEntity
    {
        /// <summary>
        /// Uses the history type rather than UserGiftLargeData, so received entries arrive in a
        /// different shape from the entries in couldntReceiveUserGifts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("received_gifts")]
        public System.Collections.Generic.List<UserGiftHistoryLargeData> receivedGifts;

        [Newtonsoft.Json.JsonProperty("user")]
        public UserLargeData user;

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

        [Newtonsoft.Json.JsonProperty("user_unlocked_cuties")]
        public System.Collections.Generic.List<UserUnlockedCutieData> userUnlockedCuties;

        /// <summary>
        /// Holds the gifts that stayed unreceived. If the key is absent the field stays null rather
        /// than becoming an empty list, so callers must check it before iterating.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("couldnt_receive_user_gifts")]
        public System.Collections.Generic.List<UserGiftLargeData> couldntReceiveUserGifts;
    }
}
