/*
 * Checks how Newtonsoft.Json maps the server's JSON onto the response models. Snake_case keys fill
 * camelCase members, and nested objects and lists become nested models. Flags written as 0/1, true
 * or "1" become bool, and "yyyy-MM-dd HH:mm:ss" text becomes DateTime. Keys absent from the JSON
 * leave the member's default. The second test covers Merge, which copies a shared meteor reply's
 * values into a collect reply.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;
using Xunit;

public class ResponseModelTests
{
    [Fact]
    public void RepliesReadTheServersKeysNestedModelsDatesAndFlagsAndMissingKeysKeepDefaults()
    {
        // is_unread_team_timeline as 0 reads false, and game_status 3 maps to
        // GameStatus.PlayInning.
        var page = JsonConvert.DeserializeObject<MyPageResponse>("{\"is_unread_team_timeline\": 0, \"refresh_time\": 30, " +
            "\"user_meteor_boss\": {\"remain_life\": 850}, \"footer_info\": {\"unread_count\": 2, \"physical\": 40}, " +
            "\"game\": {\"id\": 501, \"game_status\": 3, \"play_at\": \"2024-05-06 18:00:00\", \"current_inning\": 4}}");
        Assert.False(page.isUnreadTeamTimeline);
        Assert.Equal(30, page.refreshTime);
        Assert.Equal(850, page.userMeteorBoss.remainLife);
        Assert.Equal(2, page.footerInfo.unreadCount);
        Assert.Equal(40, page.footerInfo.physical);
        Assert.Equal(501, page.game.id);
        Assert.Equal(GameMinimumData.GameStatus.PlayInning, page.game.gameStatus);
        Assert.Equal(new DateTime(2024, 5, 6, 18, 0, 0), page.game.playAt);
        Assert.Equal(4, page.game.currentInning);

        var info = JsonConvert.DeserializeObject<UserUserinfoResponse>("{\"user\": {\"id\": 1001, \"gold\": 100, \"coin\": 7}, " +
            "\"players\": [{\"id\": 5, \"user_id\": 1001, \"stamina\": 90}], \"user_game_items\": [{\"id\": 3, \"game_item_id\": 10001, " +
            "\"experience_point\": 70, \"active_skill_id\": 501}], \"user_tutorial_phase\": {\"tutorial_phase_id\": 1}}");
        Assert.Equal(1001, info.user.id);
        Assert.Equal(100, info.user.gold);
        Assert.Equal(7, info.user.coin);
        Assert.Equal(90, info.players[0].stamina);
        Assert.Equal(1001, info.players[0].userId);
        Assert.Equal(10001, info.userGameItems[0].gameItemId);
        Assert.Equal(70, info.userGameItems[0].experiencePoint);
        Assert.Equal(501, info.userGameItems[0].activeSkillId);
        Assert.Equal(1, info.userTutorialPhase.tutorialPhaseId);
        // team_rank is not in the JSON, so teamRank stays null.
        Assert.Null(page.teamRank);
        // The same flag also accepts JSON true, and is_registered accepts the string "1".
        Assert.True(JsonConvert.DeserializeObject<MyPageResponse>("{\"is_unread_team_timeline\": true}").isUnreadTeamTimeline);
        Assert.True(JsonConvert.DeserializeObject<PreSignupResponse>("{\"is_registered\": \"1\"}").isRegistered);

        var wish = JsonConvert.DeserializeObject<PositionWishSubmitResponse>("{\"suspend_at\": \"2024-12-31 23:59:00\"}");
        Assert.Equal(new DateTime(2024, 12, 31, 23, 59, 0), wish.suspendAt);
        // suspendAt is nullable: a missing key and an explicit null both give null.
        Assert.Null(JsonConvert.DeserializeObject<PositionWishSubmitResponse>("{}").suspendAt);
        Assert.Null(JsonConvert.DeserializeObject<PositionWishSubmitResponse>("{\"suspend_at\": null}").suspendAt);

        var start = JsonConvert.DeserializeObject<PracticeStartResponse>("{\"coin\": 5}");
        // Non-nullable members not in the JSON stay at DateTime.MinValue and 0.
        Assert.Equal(DateTime.MinValue, start.physicalUpdatedAt);
        Assert.Equal(0, start.currentPhysical);

        var ranking = JsonConvert.DeserializeObject<ProfileRankingResponse>("{\"created_at\": \"2023-01-02 03:04:05\"}");
        // Only created_at is given, so updatedAt keeps DateTime.MinValue and pager stays null.
        Assert.Equal(new DateTime(2023, 1, 2, 3, 4, 5), ranking.createdAt);
        Assert.Equal(DateTime.MinValue, ranking.updatedAt);
        Assert.Null(ranking.pager);

        // Dates are written back in the server's form.
        Assert.Contains("\"suspend_at\":\"2024-12-31 23:59:00\"", JsonConvert.SerializeObject(wish));
    }

    [Fact]
    public void MeteorCollectRepliesMergeTheSharedPart()
    {
        var shared = JsonConvert.DeserializeObject<MeteorCollectResponse>("{\"friend_num\": 4, \"coin\": 12, \"reinit_required\": 1, \"sleep_time\": 3}");
        var collect = JsonConvert.DeserializeObject<MeteorCollectResponse>("{\"destroyed_mks\": [1, 2], \"coin\": 1}");
        // Values present in shared overwrite collect's: friend_num 4, coin 12 over 1,
        // reinit_required 1 as true. destroyed_mks, absent from shared, keeps [1, 2].
        collect.Merge(shared);
        Assert.Equal(4, collect.friendNum);
        Assert.Equal(12, collect.coin);
        Assert.True(collect.reinitRequired);
        Assert.Equal(new List<long> { 1, 2 }, collect.destroyedMks);

        var boss = JsonConvert.DeserializeObject<MeteorBossCollectResponse>("{\"user_meteor_boss\": {}}");
        // The boss reply takes sleep_time 3 from the same shared reply and keeps its own
        // user_meteor_boss object.
        boss.Merge(shared);
        Assert.NotNull(boss.userMeteorBoss);
        Assert.Equal(3, boss.sleepTime);
    }
}
