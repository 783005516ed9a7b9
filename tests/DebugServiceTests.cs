/*
 * Drives the debug calls of DebugService against the in-process test server and checks the result
 * on both sides: the client's MyUserData and the server's own user record. Each call answers
 * asynchronously, so each step stores what its callback receives and TestHost.Until waits for it
 * before asserting. The constructor gives each test a fresh host with one logged-in user, and
 * later steps in a test build on the state left by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beltelio.Logic.Backend;
using Obtero.Models.Data;
using Obtero.Models.State;
using Obtero.Service;
using Xunit;

public class DebugServiceTests
{
    public DebugServiceTests()
    {
        TestHost.Fresh();
        TestHost.Login();
    }

    /// <summary>
    /// Single throws unless the server holds exactly one user, which here is the one the
    /// constructor's login created.
    /// </summary>
    private static GameServer.User ServerUser
    {
        get { return TestHost.server.users.Single(); }
    }

    [Fact]
    public void GrantsShowInTheUserDataAfterTheRefresh()
    {
        Metadata gold = null;
        DebugService.New().RecieveGold(100, (meta, content) => gold = meta);
        TestHost.Until(() => gold != null);
        Assert.True(gold.isSuccess);
        // A grant of 100 is expected to give 200, so the callback must come only after the user
        // data has been read again.
        Assert.Equal(200, MyUserData.Instance.gold);

        Metadata coin = null;
        DebugService.New().RecieveCoin(50, (meta, content) => coin = meta);
        TestHost.Until(() => coin != null);
        Assert.Equal(1050, MyUserData.Instance.coin);

        // There is no callback here, so the wait polls the coin value itself: 1050 minus 30 is
        // 1020.
        DebugService.New().SubtractCoin(30);
        TestHost.Until(() => MyUserData.Instance.coin == 1020);

        Metadata items = null;
        DebugService.New().DebugReceiverItem(new Dictionary<int, int> { { 101, 2 }, { 102, 5 } }, meta => items = meta);
        TestHost.Until(() => items != null);
        Assert.True(items.isSuccess);
        Assert.Equal(2, MyUserData.Instance.GetUserItemByItemId(101).havingAmount);
        Assert.Equal(5, MyUserData.Instance.GetUserItemByItemId(102).havingAmount);

        Metadata subtract = null;
        DebugService.New().DebugSubtractItem(101, (meta, content) => subtract = meta);
        TestHost.Until(() => subtract != null);
        Assert.Equal(1, ServerUser.items[101]);
        // The server count falls from 2 to 1, but the client is expected to keep 2, so this
        // callback arrives without the user data being refreshed.
        Assert.Equal(2, MyUserData.Instance.GetUserItemByItemId(101).havingAmount);

        Metadata gameItems = null;
        DebugService.New().DebugReceiverGameItem(7, 3, (meta, content) => gameItems = meta);
        TestHost.Until(() => gameItems != null);
        // A grant of 3 is expected to add three separate entries, each with game item id 7.
        Assert.Equal(3, MyUserData.Instance.userGameItems.Count(g => g.gameItemId == 7));
    }

    [Fact]
    public void CallbacksGetTheMetadataTheirCommentsName()
    {
        // ReceiveExtension reports the grant's result, here a failure, after a refresh that succeeds.
        Metadata extension = null;
        DebugService.New().ReceiveExtension(99, (meta, content) => extension = meta);
        TestHost.Until(() => extension != null);
        Assert.Equal(GameServer.Server.ERROR_BAD_REQUEST, extension.error.id);

        // DebugReceiverGameItem reports the refresh's metadata; the grant's result is in the content.
        Metadata refresh = null;
        JsonNetBackendResponse content = null;
        DebugService.New().DebugReceiverGameItem(5, 1, (meta, json) => { refresh = meta; content = json; });
        TestHost.Until(() => refresh != null);
        Assert.True(refresh.isSuccess);
        // The content is the grant's own response, not the object the refresh put into the
        // metadata.
        Assert.NotSame(content, refresh.backendResult.responseObject);
        Assert.Equal(5, (int)content.content["user_game_items"][0]["game_item_id"]);

        Metadata experience = null;
        // This step uses the game item granted in the step above and relies on it being first in
        // the list.
        DebugService.New().ReceiveGameItemExperiencePoint(MyUserData.Instance.userGameItems[0].id, 40, (meta, json) => experience = meta);
        TestHost.Until(() => experience != null);
        Assert.Equal(40, ServerUser.gameItems[0].experiencePoint);

        Metadata skill = null;
        DebugService.New().UseSkil(3, 999, 8, (meta, json) => skill = meta);
        TestHost.Until(() => skill != null);
        Assert.False(skill.isSuccess);
    }

    [Fact]
    public void GameActionsShowInTodaysGamesAndTheSeasonRecord()
    {
        // Game 501 of the user's team, before the draw: no opponent, no starting members.
        lock (TestHost.server.sync)
        {
            TestHost.server.scheduleStatus = (int)GameData.ScheduleStatus.BeforeMatching;
            GameServer.Game own = TestHost.server.games.First(g => g.id == 501);
            own.bottomTeamId = own.gameStatus = 0;
        }
        // The test keeps this one state object and reads it after every List call, so the asserts
        // rely on List writing into it.
        GameState state = GameServiceGenerated.New().GetState();
        // Sends the action, waits for its callback, then reads today's games through the game.
        Func<Action<Action>, GameData> after = send =>
        {
            bool sent = false, read = false;
            send(() => sent = true);
            TestHost.Until(() => sent);
            GameServiceGenerated.New().List(() => read = true, meta => { });
            TestHost.Until(() => read);
            return state.games.Single(g => g.id == 501);
        };
        // A callback that is called at once makes this a plain read, and the season record starts
        // at one win and one loss.
        GameData game = after(done => done());
        Assert.Equal(new[] { 1, 1 }, new[] { state.seasonTeamRanking.win, state.seasonTeamRanking.lose });

        game = after(done => DebugService.New().GameDrawLots(() => done(), meta => { }));
        Assert.Equal(GameData.ScheduleStatus.AfterMatching, state.scheduleStatus);
        Assert.Equal("Minami High", game.otherTeam.name);
        game = after(done => DebugService.New().GameAnnounceStarter(501, () => done(), meta => { }));
        Assert.Equal(GameMinimumData.GameStatus.AfterDecideStartingMember, game.gameStatus);
        // The first inning gives the top team, the user's, a run.
        game = after(done => DebugService.New().GameStartInning(501, () => done(), meta => { }));
        Assert.Equal(GameMinimumData.GameStatus.PlayInning, game.gameStatus);
        Assert.Equal(1, game.currentInning);
        game = after(done => DebugService.New().GamePostProcess(501, () => done(), meta => { }));
        Assert.Equal(GameMinimumData.GameStatus.EndGame, game.gameStatus);
        // Ending game 501 adds a win, so 1-1 becomes 2-1.
        Assert.Equal(new[] { 2, 1 }, new[] { state.seasonTeamRanking.win, state.seasonTeamRanking.lose });

        Metadata unknown = null;
        // The server does not know this id, so the failure callback gets a bad request error.
        DebugService.New().GameStartInning(12, () => { }, meta => unknown = meta);
        TestHost.Until(() => unknown != null);
        Assert.Equal(GameServer.Server.ERROR_BAD_REQUEST, unknown.error.id);
    }

    [Fact]
    public void LoginBonusSendsItsTwoChangesInOrder()
    {
        Metadata result = null;
        JsonNetBackendResponse content = null;
        DebugService.New().DebugLoginBonus(4, 2, new DateTime(2024, 3, 1, 9, 30, 0), (meta, json) => { result = meta; content = json; });
        TestHost.Until(() => result != null);

        // The debug calls are kept in the order the server received them, so paths[0] and paths[1]
        // show that the day count change is sent before the last-login change.
        string[] paths = TestHost.server.calls.Where(c => c.StartsWith("debug/")).ToArray();
        Assert.StartsWith("debug/login_bonus/change_login_days_count?login_campaign_id=2&login_days_count=4&session=", paths[0]);
        // The query keys come in alphabetical order with the session last, and the time goes out
        // in ISO form while the server answers with a space between date and time.
        Assert.StartsWith("debug/login_bonus/change_last_login_at?last_login_at=2024-03-01T09:30:00&login_campaign_id=2&session=", paths[1]);
        Assert.Equal("2024-03-01 09:30:00", (string)content.content["login_bonus"]["last_login_at"]);
        Assert.Equal(4, ServerUser.loginBonuses[2].loginDaysCount);

        // Stamina changes address the player.
        DebugService.New().StaminaSubtract(30);
        // Subtracting 30 is expected to leave 70.
        TestHost.Until(() => ServerUser.players[0].stamina == 70);
        Metadata received = null;
        DebugService.New().StaminaReceive(MyUserData.Instance.playerId, (meta, json) => received = meta);
        TestHost.Until(() => received != null);
        // The receive is expected to take 70 up to 270, which means it adds 200.
        Assert.Equal(270, ServerUser.players[0].stamina);
    }
}
