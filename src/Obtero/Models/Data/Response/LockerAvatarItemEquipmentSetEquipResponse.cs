/*
 * Returns user items and players after an avatar item set is equipped. It has the same two keys
 * and types as LockerAvatarItemEquipResponse.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class LockerAvatarItemEquipmentSetEquipResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_items")]
        public System.Collections.Generic.List<UserItemLargeData> userItems;

        [Newtonsoft.Json.JsonProperty("players")]
        public System.Collections.Generic.List<PlayerLargeData> players;
    }
}
