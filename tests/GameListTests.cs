using System;
using System.Linq;
using Beltelio;
using Beltelio.Util;
using Obtero.Common;
using Obtero.Models.Data;
using Obtero.Models.State;
using Obtero.Service;
using UnityEngine;
using Xunit;

/// <summary>
/// Today's games (GameListScene), the game history (GameHistoryScene) and opening a game
/// (CommonScene.PlayGameScene, BackToPlayGameScene), from the game's start on, against the games of the server stand-in.
/// </summary>
public class GameListTests
{
    public GameListTests()
    {
        TestHost.Fresh();
        PrefabBuilder.Build<ApplicationManager>();
        WaitFor<MyPageScene>();
    }

    private static SceneManager Scenes { get { return SceneManager.Instance; } }
    private static GameState State { get { return GameServiceGenerated.New().GetState(); } }

    private static void WaitFor<T>() where T : SceneRoot
    {
        TestHost.Until(() => Scenes.GetCurrentMainScene() is T && !Scenes.isLoading);
    }

    private static T Open<T>() where T : SceneRoot
    {
        Scenes.ChangeScene<T>();
        WaitFor<T>();
        FrameDriver.AdvanceTime(1f);
        return (T)Scenes.GetCurrentMainScene();
    }

    /// <summary>The screen dump lines of an object, without their indent.</summary>
    private static string[] Dump(Transform t)
    {
        return ScreenDump.Dump(t.gameObject).Split('\n').Select(l => l.Trim()).ToArray();
    }

    private static Transform Item(string container, int index)
    {
        return Scenes.GetCurrentMainScene().transform.Find(container + "/_table").GetChild(index);
    }

    private static void Click(Transform item, string button)
    {
        item.Find(button).GetComponent<Button>().OnClick();
    }

    private static void Footer(int index)
    {
        CommonScene.Instance.transform.Find("_footer/_buttonRoot/button" + index).GetComponent<Button>().OnClick();
    }

    private static int Calls(string path)
    {
        lock (TestHost.server.sync)
        {
            return TestHost.server.calls.Count(c => c.StartsWith(path + "?"));
        }
    }

    private static GameServer.Game Game(long id)
    {
        return TestHost.server.games.First(g => g.id == id);
    }

    private static void SetGame(long id, GameMinimumData.GameStatus status, DateTime playAt, int inning = 0, bool koshien = false)
    {
        lock (TestHost.server.sync)
        {
            GameServer.Game game = Game(id);
            game.gameStatus = (int)status;
            game.playAt = playAt;
            game.currentInning = inning;
            game.koshien = koshien;
        }
    }

    private static DateTime LateToday { get { return DateTime.Today.AddDays(1).AddSeconds(-1); } }

    [Fact]
    public void TodaysGamesShowTheRecordAndEachGameWithButtonsThatGoWhereTheFileSends()
    {
        // Today: a Koshien game of this season that has ended, and game 501 later today with its members out.
        lock (TestHost.server.sync)
        {
            TestHost.server.games.Add(new GameServer.Game { id = 503, playAt = DateTime.Today, gameStatus = (int)GameMinimumData.GameStatus.EndGame, currentInning = 9, seasonId = 1, leagueId = 1, topTeamId = 3, bottomTeamId = 1, koshien = true });
        }
        SetGame(501, GameMinimumData.GameStatus.AfterDecideStartingMember, LateToday);
        GameListScene scene = Open<GameListScene>();
        string[] dump = Dump(scene.transform);
        // One win, one loss (the Koshien game does not count), second of the league.
        Assert.Equal(new[] { "_seasonScoreWinCount", "digit sprite num_1", "_seasonScoreLoseCount", "digit sprite num_1", "_seasonRankingCount", "digit sprite num_2", "_seasonRankingUnit", "_seasonNoRanking [inactive]" }, dump.Skip(1).Take(8));
        Assert.Equal("pageTitleLabel label \"Today's games\"", Dump(CommonScene.Instance.transform.Find("pageTitleLabel"))[0]);
        Assert.Equal(2, scene.transform.Find("_listContainer/_table").childCount);
        string[] ended = Dump(Item("_listContainer", 0));
        Assert.Contains("_otherTeam label \"Higashi High\"", ended);
        Assert.Contains("_status label \"Final\"", ended);
        Assert.Contains("_mainButtonLabel sprite btn_txt_game_show_result", ended);
        Assert.Contains("_resultButton", ended);
        string[] later = Dump(Item("_listContainer", 1));
        Assert.Equal("TodayGameListItem at (0, -120, 0)", later[0]);
        Assert.Contains("_playAt label \"" + LateToday.ToString("M/d") + " 23:59\"", later);
        Assert.Contains("_status label \"Starting members out\"", later);
        Assert.Contains("_mainButtonLabel sprite btn_txt_game_show_member", later);
        Assert.Contains("_resultButton [inactive]", later);
        // Only the history button: this is no interleague season.
        Assert.Equal("label sprite btn_sub_brown_txt_history atlas _buttonAtlas", Dump(CommonScene.Instance.transform.Find("_footer/_buttonRoot/button0/label"))[0]);
        Assert.Null(CommonScene.Instance.transform.Find("_footer/_buttonRoot/button1"));

        // The members: the member announcement (not yet seen), from the list; a second tap meanwhile is ignored.
        Click(Item("_listContainer", 1), "_mainButton");
        Click(Item("_listContainer", 0), "_mainButton");
        WaitFor<GameMainScene>();
        Assert.Equal(GameMainScene.SceneView.DecideMember, State.mainSceneView);
        Assert.Equal(501, State.selectedGameDetail.data.id);
        Assert.Equal(typeof(GameListScene), State.selectedGameDetail.playStartScene);
        Assert.True(State.selectedGameDetail.playDecideMemberOnly);
        Assert.Equal(1, Calls("game/detail"));
        Assert.Empty(TestHost.server.errorReports);

        // The result of this season's Koshien game: a failed detail shows the error and the button answers again; the tournament is read first.
        Open<GameListScene>();
        TestHost.server.brokenReplies.Add("game/detail");
        Click(Item("_listContainer", 0), "_resultButton");
        TestHost.Until(() => SystemMessageManager.Instance.dialogs.Count == 1 && !Obtero.Logic.ApplicationLogic.Instance.isDuringExecution);
        TestHost.server.brokenReplies.Clear();
        Click(Item("_listContainer", 0), "_resultButton");
        WaitFor<KoshienResultScene>();
        Assert.Equal(1, Calls("koshien/tournament"));
        Assert.Equal(1, State.koshienData.leagueId);
        Assert.Equal(2, State.koshienData.koshienGames.Count);
        Assert.Equal(typeof(GameListScene), State.selectedGameDetail.playStartScene);

        // The opponent's team page, and back.
        Open<GameListScene>();
        Click(Item("_listContainer", 1), "_teamButton");
        WaitFor<TeamTopScene>();
        Assert.Equal(2, ProfileServiceGenerated.New().GetState().teamId);
        CommonScene.Instance.transform.Find("_backButton").GetComponent<Button>().OnClick();
        WaitFor<GameListScene>();

        // History, and back to the list.
        FrameDriver.AdvanceTime(1f);
        Footer(0);
        WaitFor<GameHistoryScene>();
        CommonScene.Instance.transform.Find("_backButton").GetComponent<Button>().OnClick();
        WaitFor<GameListScene>();

        // In an interleague season the interleague list is there too; it is left out of the history.
        MasterDataManager.currentSeason.seasonType = SeasonLargeData.SeasonType.Interleague;
        Open<GameHistoryScene>();
        Open<GameListScene>();
        Assert.Equal("label sprite btn_sub_txt_today_showcase_game_priority atlas _buttonAtlas", Dump(CommonScene.Instance.transform.Find("_footer/_buttonRoot/button1/label"))[0]);
        Footer(1);
        WaitFor<InterleagueGameListScene>();
        Scenes.BackScene();
        WaitFor<GameHistoryScene>();
    }

    [Fact]
    public void TheListIsFetchedAgainAfterTenSecondsOnlyWhileAGameIsInPlay()
    {
        SetGame(501, GameMinimumData.GameStatus.PlayInning, DateTime.Today, 2);
        Open<GameListScene>();
        int calls = Calls("game/list");
        try
        {
            FrameDriver.AdvanceTime(2f);
            DateTimeUtil.SetServerTime(DateTime.Now.AddSeconds(8));
            FrameDriver.RunFrames(5);
            Assert.Equal(calls, Calls("game/list"));

            // Past ten seconds it is read again and the item shows the game as it is now.
            SetGame(501, GameMinimumData.GameStatus.EndGame, DateTime.Today, 9);
            DateTimeUtil.SetServerTime(DateTime.Now.AddSeconds(11));
            TestHost.Until(() => Calls("game/list") == calls + 1);
            TestHost.Until(() => Dump(Item("_listContainer", 0)).Contains("_status label \"Final\""));
            Assert.Equal("TodayGameListItem", Dump(Item("_listContainer", 0))[0]);

            // The game has ended: no more reads.
            DateTimeUtil.SetServerTime(DateTime.Now.AddSeconds(30));
            FrameDriver.AdvanceTime(2f);
            Assert.Equal(calls + 1, Calls("game/list"));
        }
        finally
        {
            DateTimeUtil.SetServerTime(DateTime.Now);
        }

        // Without an ended game of the season there is no rank yet; a failed list still opens the scene, with the error.
        lock (TestHost.server.sync)
        {
            TestHost.server.games.RemoveAll(g => g.id != 501);
        }
        SetGame(501, GameMinimumData.GameStatus.BeforeDecideStartingMember, LateToday);
        Open<MyPageScene>();
        GameListScene scene = Open<GameListScene>();
        Assert.Contains("_seasonRankingCount [inactive]", Dump(scene.transform));
        Assert.Contains("_seasonRankingUnit [inactive]", Dump(scene.transform));
        Assert.Contains("_seasonNoRanking", Dump(scene.transform));
        TestHost.server.brokenReplies.Add("game/list");
        Open<MyPageScene>();
        Open<GameListScene>();
        Assert.Single(SystemMessageManager.Instance.dialogs);
        // The broken reply is reported; waited for, so the report cannot reach the next test's server.
        TestHost.Until(() => TestHost.server.errorReports.Count == 1);
    }

    [Fact]
    public void TheHistoryShowsYesterdayFirstAndEachCalendarTabItsDay()
    {
        GameHistoryScene scene = Open<GameHistoryScene>();
        DateTime yesterday = DateTime.Today.AddDays(-1);
        Assert.Contains("game/history?client_data_version=2&date=" + yesterday.ToString("yyyy-MM-dd") + "&session=" + MyUserData.Instance.session, TestHost.server.calls);
        Assert.Equal("_headerDay label \"" + yesterday.ToString("MM月dd日") + "\"", Dump(scene.transform.Find("_headerDay"))[0]);
        Assert.Equal("pageTitleLabel label \"Game history\"", Dump(CommonScene.Instance.transform.Find("pageTitleLabel"))[0]);
        string[] item = Dump(Item("_listContainer", 0));
        Assert.Contains("_otherTeam label \"Minami High\"", item);
        Assert.Contains("_mainButtonLabel sprite btn_txt_game_show_result", item);
        // One tab a day back to the day of the team's first game, three days ago; the newest is chosen.
        Transform calendar = scene.transform.Find("_calendarContainr/_table");
        Assert.Equal(3, calendar.childCount);
        Assert.Equal("GameCalenderItem at (0, -160, 0)", Dump(calendar.GetChild(2))[0]);
        Assert.Equal("_day label \"" + DateTime.Today.AddDays(-3).ToString("M/d") + "\" size 0x80", Dump(calendar.GetChild(2))[1]);
        TabController tabs = scene.transform.Find("_calenderTabController").GetComponent<TabController>();
        Assert.Equal(0, tabs.currentIndex);

        // A tab: its day's games.
        tabs.GetTab(2).OnClick();
        TestHost.Until(() => Dump(Item("_listContainer", 0)).Contains("_otherTeam label \"Higashi High\""));
        Assert.Equal(2, tabs.currentIndex);
        Assert.Equal("_headerDay label \"" + DateTime.Today.AddDays(-3).ToString("MM月dd日") + "\"", Dump(scene.transform.Find("_headerDay"))[0]);

        // Its result: the game result scene, after the detail.
        FrameDriver.AdvanceTime(1f);
        Click(Item("_listContainer", 0), "_resultButton");
        WaitFor<GameResultScene>();
        Assert.Equal("pageTitleLabel label \"Game result\"", Dump(CommonScene.Instance.transform.Find("pageTitleLabel"))[0]);
        Assert.Equal(typeof(GameHistoryScene), State.selectedGameDetail.playStartScene);

        // The game: not seen yet, so its summary.
        Scenes.BackScene();
        WaitFor<GameHistoryScene>();
        Click(Item("_listContainer", 0), "_mainButton");
        WaitFor<GameMainScene>();
        Assert.Equal(GameMainScene.SceneView.Summary, State.mainSceneView);
        Assert.Equal(9, State.selectedGameDetail.playEndInning);

        // Back from the history goes to the scene before it.
        Open<TownScene>();
        Open<GameHistoryScene>();
        CommonScene.Instance.transform.Find("_backButton").GetComponent<Button>().OnClick();
        WaitFor<TownScene>();

        // At most 61 tabs, however far back the history starts; a day without games has an empty list.
        lock (TestHost.server.sync)
        {
            TestHost.server.games.Add(new GameServer.Game { id = 1, playAt = DateTime.Today.AddDays(-100), gameStatus = (int)GameMinimumData.GameStatus.EndGame, seasonId = 1, leagueId = 1, topTeamId = 1, bottomTeamId = 2 });
        }
        scene = Open<GameHistoryScene>();
        Assert.Equal(61, scene.transform.Find("_calendarContainr/_table").childCount);
        scene.transform.Find("_calenderTabController").GetComponent<TabController>().GetTab(60).OnClick();
        TestHost.Until(() => scene.transform.Find("_listContainer/_table").childCount == 0);
    }

    [Fact]
    public void OpeningAGameGoesToTheSceneAndViewOfItsStatusAndShownState()
    {
        CommonScene common = CommonScene.Instance;
        GameReadData read = MyUserData.Instance.gameReadData;
        GameData game = new GameData { id = 501 };
        Action<Action> play = call =>
        {
            Open<GameTopScene>();
            call();
            TestHost.Until(() => !(Scenes.GetCurrentMainScene() is GameTopScene) && !Scenes.isLoading && !(Scenes.GetCurrentMainScene() is LoadingScene));
        };

        // Starting members only: the members once their announcement has been seen.
        read.SetShowen(501, -1);
        play(() => common.PlayGameScene(game, null, typeof(GameListScene), true));
        Assert.IsType<GameStartingMemberScene>(Scenes.GetCurrentMainScene());

        // Before the play time with nothing seen: the announcement; from the play time on: the timeline.
        read.SetShowen(501, -2);
        SetGame(501, GameMinimumData.GameStatus.BeforeDecideStartingMember, LateToday);
        play(() => common.PlayGameScene(game));
        Assert.Equal(GameMainScene.SceneView.DecideMember, State.mainSceneView);
        SetGame(501, GameMinimumData.GameStatus.AfterDecideStartingMember, DateTime.Today);
        play(() => common.PlayGameScene(game));
        Assert.IsType<GameMainScene>(Scenes.GetCurrentMainScene());
        Assert.Equal(GameMainScene.SceneView.Timeline, State.mainSceneView);

        // In play: the summary up to an inning not yet seen, the timeline once all are seen; a replay is the summary.
        SetGame(501, GameMinimumData.GameStatus.PlayInning, DateTime.Today, 3);
        read.SetShowen(501, 1);
        play(() => common.PlayGameScene(game));
        Assert.Equal(GameMainScene.SceneView.Summary, State.mainSceneView);
        Assert.Equal(3, State.selectedGameDetail.playEndInning);
        Assert.False(State.selectedGameDetail.isPlayBattingOrder);
        read.SetShowen(501, 3);
        play(() => common.PlayGameScene(game));
        Assert.Equal(GameMainScene.SceneView.Timeline, State.mainSceneView);
        play(() => common.PlayGameScene(game, 2, null, false, true));
        Assert.Equal(GameMainScene.SceneView.Summary, State.mainSceneView);
        Assert.Equal(2, State.selectedGameDetail.playEndInning);

        // Ended and seen to the end: the result scene; this season's Koshien game reads its tournament first.
        SetGame(501, GameMinimumData.GameStatus.EndGame, DateTime.Today, 9);
        read.SetShowen(501, 9);
        play(() => common.PlayGameScene(game));
        Assert.IsType<GameResultScene>(Scenes.GetCurrentMainScene());
        SetGame(501, GameMinimumData.GameStatus.EndGame, DateTime.Today, 9, true);
        play(() => common.PlayGameScene(game));
        Assert.IsType<KoshienResultScene>(Scenes.GetCurrentMainScene());
        Assert.Equal(1, Calls("koshien/tournament"));
        Assert.NotNull(State.koshienData.koshienGames);

        // A Koshien game of another season: no tournament read, only its season and league kept.
        MasterDataManager.currentSeason.id = 2;
        State.koshienData = new KoshienData();
        play(() => common.PlayGameScene(game));
        Assert.IsType<KoshienResultScene>(Scenes.GetCurrentMainScene());
        Assert.Equal(1, Calls("koshien/tournament"));
        Assert.Equal(1, State.koshienData.seasonId);
        Assert.Null(State.koshienData.koshienGames);

        // Going back to a game drops the last scene of the history, and the result a second one.
        Open<MyPageScene>();
        Scenes.ClearHistory();
        Open<TownScene>();
        Open<GameTopScene>();
        CommonScene.BackToPlayGameScene(game);
        WaitFor<KoshienResultScene>();
        Scenes.BackScene();
        WaitFor<GameTopScene>();
        Scenes.BackScene();
        FrameDriver.RunFrames(5);
        Assert.IsType<GameTopScene>(Scenes.GetCurrentMainScene());
    }

    [Fact]
    public void AGameWithoutTheTeamGoesHomeAndASecondCallIsReportedAndDropped()
    {
        // The team is not in game 502: the dialog, then home.
        Open<GameTopScene>();
        CommonScene.Instance.PlayGameScene(new GameData { id = 502 });
        TestHost.Until(() => SystemMessageManager.Instance.dialogs.Count == 1);
        SystemMessageManager.Dialog dialog = SystemMessageManager.Instance.dialogs[0];
        Assert.Equal("Your team is not in this game.", dialog.message);
        dialog.Select(SystemMessageManager.DialogButtonType.Ok);
        WaitFor<MyPageScene>();

        // A second call before the scene changes goes to the error report with both stack traces, and nowhere else.
        int details = Calls("game/detail");
        CommonScene.Instance.PlayGameScene(new GameData { id = 501 }, null, typeof(GameListScene), true);
        CommonScene.Instance.PlayGameScene(new GameData { id = 501 });
        TestHost.Until(() => TestHost.server.errorReports.Count == 1);
        Assert.Equal("CommonScene.PlayGameScene", TestHost.server.errorReports[0]["url"]);
        Assert.StartsWith("1回目: ", TestHost.server.errorReports[0]["error_code"]);
        Assert.Contains("2回目: ", TestHost.server.errorReports[0]["error_code"]);
        WaitFor<GameMainScene>();
        Assert.Equal(details + 1, Calls("game/detail"));
        Assert.True(State.selectedGameDetail.playDecideMemberOnly);

        // A failed detail shows the error and lets the next call through.
        Open<GameTopScene>();
        TestHost.server.brokenReplies.Add("game/detail");
        CommonScene.Instance.PlayGameScene(new GameData { id = 501 });
        TestHost.Until(() => SystemMessageManager.Instance.dialogs.Count == 1 && !Obtero.Logic.ApplicationLogic.Instance.isDuringExecution);
        TestHost.server.brokenReplies.Clear();
        CommonScene.Instance.PlayGameScene(new GameData { id = 501 });
        WaitFor<GameMainScene>();
        Assert.Single(TestHost.server.errorReports, r => r["url"] == "CommonScene.PlayGameScene");
    }
}
