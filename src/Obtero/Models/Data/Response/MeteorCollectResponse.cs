/*
 * Extends MeteorCollectBaseData with meteor bricks and a list of destroyedMks values. Its Merge
 * method copies the shared collect data from another instance onto this one.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorCollectResponse : MeteorCollectBaseData
    {
        [Newtonsoft.Json.JsonProperty("meteor_bricks")]
        public System.Collections.Generic.List<MeteorBrickData> meteorBricks;

        /// <summary>
        /// Read as 64-bit values. An absent key leaves the list null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("destroyed_mks")]
        public System.Collections.Generic.List<long> destroyedMks;

        /// <summary>
        /// Makes the same 14 assignments as MeteorBossCollectResponse.Merge, which means a base
        /// member added later must be listed in both methods. meteorBricks and destroyedMks are not
        /// touched, so this instance keeps its own bricks after a merge. A null data throws before
        /// anything is assigned.
        /// </summary>
        public virtual void Merge(MeteorCollectBaseData data)
        {
            friendNum = data.friendNum;
            teamEventCheers = data.teamEventCheers;
            teamEventFeverPoint = data.teamEventFeverPoint;
            userEventFeverPoint = data.userEventFeverPoint;
            userMeteorBall = data.userMeteorBall;
            coin = data.coin;
            player = data.player;
            additionalAbilityPoint = data.additionalAbilityPoint;
            userEventPoints = data.userEventPoints;
            teamEventPoints = data.teamEventPoints;
            eventUserRanking = data.eventUserRanking;
            eventTeamRanking = data.eventTeamRanking;
            reinitRequired = data.reinitRequired;
            sleepTime = data.sleepTime;
        }
    }
}
