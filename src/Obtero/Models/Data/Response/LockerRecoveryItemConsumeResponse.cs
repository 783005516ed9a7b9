/*
 * Holds the user, the player and a single user item after a recovery item is consumed. These are
 * single objects rather than lists, unlike the equip replies.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class LockerRecoveryItemConsumeResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user")]
        public UserLargeData user;

        [Newtonsoft.Json.JsonProperty("player")]
        public PlayerLargeData player;

        [Newtonsoft.Json.JsonProperty("user_item")]
        public UserItemLargeData userItem;
    }
}
