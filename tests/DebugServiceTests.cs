using System;
using System.Collections.Generic;
using System.Linq;
using Beltelio.Logic.Backend;
using Obtero.Models.Data;
using Obtero.Service;
using Xunit;

public class DebugServiceTests
{
    public DebugServiceTests()
    {
        TestHost.Fresh();
        TestHost.Login();
    }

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
        Assert.Equal(200, MyUserData.Instance.gold);

        Metadata coin = null;
        DebugService.New().RecieveCoin(50, (meta, content) => coin = meta);
        TestHost.Until(() => coin != null);
        Assert.Equal(1050, MyUserData.Instance.coin);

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
        Assert.Equal(2, MyUserData.Instance.GetUserItemByItemId(101).havingAmount);

        Metadata gameItems = null;
        DebugService.New().DebugReceiverGameItem(7, 3, (meta, content) => gameItems = meta);
        TestHost.Until(() => gameItems != null);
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
        Assert.NotSame(content, refresh.backendResult.responseObject);
        Assert.Equal(5, (int)content.content["user_game_items"][0]["game_item_id"]);

        Metadata experience = null;
        DebugService.New().ReceiveGameItemExperiencePoint(MyUserData.Instance.userGameItems[0].id, 40, (meta, json) => experience = meta);
        TestHost.Until(() => experience != null);
        Assert.Equal(40, ServerUser.gameItems[0].experiencePoint);

        bool drawn = false;
        DebugService.New().GameDrawLots(() => drawn = true, meta => { });
        Metadata inningFailure = null;
        DebugService.New().GameStartInning(12, () => { }, meta => inningFailure = meta);
        TestHost.Until(() => drawn && TestHost.server.gameDebugActions.Count == 2);
        Assert.Equal(new[] { "draw_lots", "start_inning 12" }, TestHost.server.gameDebugActions);
        Assert.Null(inningFailure);

        Metadata skill = null;
        DebugService.New().UseSkil(3, 999, 8, (meta, json) => skill = meta);
        TestHost.Until(() => skill != null);
        Assert.False(skill.isSuccess);
    }

    [Fact]
    public void LoginBonusSendsItsTwoChangesInOrder()
    {
        Metadata result = null;
        JsonNetBackendResponse content = null;
        DebugService.New().DebugLoginBonus(4, 2, new DateTime(2024, 3, 1, 9, 30, 0), (meta, json) => { result = meta; content = json; });
        TestHost.Until(() => result != null);

        string[] paths = TestHost.server.calls.Where(c => c.StartsWith("debug/")).ToArray();
        Assert.StartsWith("debug/login_bonus/change_login_days_count?login_campaign_id=2&login_days_count=4&session=", paths[0]);
        Assert.StartsWith("debug/login_bonus/change_last_login_at?last_login_at=2024-03-01T09:30:00&login_campaign_id=2&session=", paths[1]);
        Assert.Equal("2024-03-01 09:30:00", (string)content.content["login_bonus"]["last_login_at"]);
        Assert.Equal(4, ServerUser.loginBonuses[2].loginDaysCount);

        // Stamina changes address the player.
        DebugService.New().StaminaSubtract(30);
        TestHost.Until(() => ServerUser.players[0].stamina == 70);
        Metadata received = null;
        DebugService.New().StaminaReceive(MyUserData.Instance.playerId, (meta, json) => received = meta);
        TestHost.Until(() => received != null);
        Assert.Equal(270, ServerUser.players[0].stamina);
    }
}
