/*
 * Groups a friend count, a list of team event cheer details and one fever point detail, all
 * settable.
 */
using System.Collections.Generic;

namespace Obtero.Models.Data
{
    public interface MeteorUpdateInfoDataEntity
    {
        int friendNum { get; set; }

        List<TeamEventCheerDetailData> teamEventCheers { get; set; }

        TeamEventFeverPointDetailData teamEventFeverPoint { get; set; }
    }
}
