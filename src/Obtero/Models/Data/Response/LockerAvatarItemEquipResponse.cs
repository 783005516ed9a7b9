/*
 * Holds the user items and players returned after equipping an avatar item in the locker. Each
 * list stays null if its key is absent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class LockerAvatarItemEquipResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_items")]
        public System.Collections.Generic.List<UserItemLargeData> userItems;

        [Newtonsoft.Json.JsonProperty("players")]
        public System.Collections.Generic.List<PlayerLargeData> players;
    }
}
