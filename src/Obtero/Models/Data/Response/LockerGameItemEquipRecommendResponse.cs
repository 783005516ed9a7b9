/*
 * Returns user game items and players after a recommended equip. It has the same shape as the
 * plain equip and set equip replies for game items.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class LockerGameItemEquipRecommendResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_game_items")]
        public System.Collections.Generic.List<UserGameItemLargeData> userGameItems;

        [Newtonsoft.Json.JsonProperty("players")]
        public System.Collections.Generic.List<PlayerLargeData> players;
    }
}
