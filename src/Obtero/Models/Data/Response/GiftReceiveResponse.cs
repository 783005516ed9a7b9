/*
 * Holds the reply for receiving gifts. It has the same nine keys and field types as
 * GiftReceiveMultiResponse, and each field is filled by Newtonsoft from the key on its attribute.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class GiftReceiveResponse : AbstractEntity
    {
        /// <summary>
        /// Received gifts come as history entries, while unreceived ones in couldntReceiveUserGifts
        /// use UserGiftLargeData. Any list whose key is missing stays null.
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

        [Newtonsoft.Json.JsonProperty("couldnt_receive_user_gifts")]
        public System.Collections.Generic.List<UserGiftLargeData> couldntReceiveUserGifts;
    }
}
