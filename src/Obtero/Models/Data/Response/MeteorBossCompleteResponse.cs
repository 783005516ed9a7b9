/*
 * Holds the meteor bricks from a boss completion reply. The list stays null if its key is missing.
 */
using System;
using System.Collections.Generic;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorBossCompleteResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("meteor_bricks")]
        public List<MeteorBrickData> meteorBricks;
    }
}
