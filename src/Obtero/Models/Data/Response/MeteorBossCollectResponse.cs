/*
 * Extends MeteorCollectBaseData with a user meteor boss entry. Its Merge method copies the shared
 * collect data from another instance onto this one.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorBossCollectResponse : MeteorCollectBaseData
    {
        [Newtonsoft.Json.JsonProperty("user_meteor_boss")]
        public UserMeteorBossData userMeteorBoss;

        /// <summary>
        /// Overwrites 14 inherited members with the values from data and leaves userMeteorBoss
        /// untouched. A member added to MeteorCollectBaseData is not copied unless it is listed
        /// here. A null data throws NullReferenceException on the first read, before any field
        /// changes.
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
