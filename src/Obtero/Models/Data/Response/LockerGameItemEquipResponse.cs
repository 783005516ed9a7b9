/*
 * Returns user game items and players after a game item is equipped. Either list stays null if its
 * key is absent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class LockerGameItemEquipResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_game_items")]
        public System.Collections.Generic.List<UserGameItemLargeData> userGameItems;

        [Newtonsoft.Json.JsonProperty("players")]
        public System.Collections.Generic.List<PlayerLargeData> players;
    }
}
