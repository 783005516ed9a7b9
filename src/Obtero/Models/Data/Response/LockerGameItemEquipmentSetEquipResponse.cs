/*
 * Returns user game items and players after a game item set is equipped. It is shaped exactly like
 * LockerGameItemEquipResponse.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class LockerGameItemEquipmentSetEquipResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_game_items")]
        public System.Collections.Generic.List<UserGameItemLargeData> userGameItems;

        [Newtonsoft.Json.JsonProperty("players")]
        public System.Collections.Generic.List<PlayerLargeData> players;
    }
}
