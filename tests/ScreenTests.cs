using System;
using System.Linq;
using System.Reflection;
using Beltelio;
using Beltelio.Util;
using Obtero.Common;
using Obtero.Models.Data;
using Obtero.Models.State;
using Obtero.Service;
using UnityEngine;
using Xunit;

/// <summary>
/// The common screen frame, navigation, footer polling, GoGameScene, the navigation clock and the
/// reserved scene change, from the game's start (ApplicationManager) on.
/// </summary>
public class ScreenTests
{
    public ScreenTests()
    {
        TestHost.Fresh();
        GoogleAnalyticsManager.Instance.analytics.hits.Clear();
    }

    private static SceneManager Scenes { get { return SceneManager.Instance; } }

    /// <summary>The game's start, up to the common screen with MyPageScene. A new user is in the first
    /// tutorial; unless kept there, the server moves the user past it and the game starts again.</summary>
    private static void Start(bool inFirstTutorial = false)
    {
        PrefabBuilder.Build<ApplicationManager>();
        WaitFor<MyPageScene>();
        if (!inFirstTutorial)
        {
            TestHost.SetTutorialPhase(2);
            TestHost.NewRun();
            Start(true);
        }
    }

    private static void WaitFor<T>() where T : SceneRoot
    {
        TestHost.Until(() => Scenes.GetCurrentMainScene() is T && !Scenes.isLoading);
    }

    /// <summary>The screen dump line of the common screen's object with that path, without its indent.</summary>
    private static string Line(string path)
    {
        Transform t = CommonScene.Instance.transform.Find(path);
        return ScreenDump.Dump(t.gameObject).Split('\n')[0];
    }

    private static T Part<T>(string path)
    {
        return CommonScene.Instance.transform.Find(path).GetComponent<T>();
    }

    private static int Calls(string path)
    {
        lock (TestHost.server.sync)
        {
            return TestHost.server.calls.Count(c => c.StartsWith(path + "?"));
        }
    }

    private static void SetPrivate(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    [Fact]
    public void TheFrameShowsEachHeaderNaviFooterAndBackgroundAndItsDefaults()
    {
        Start();
        CommonScene common = CommonScene.Instance;
        // MyPageScene chooses nothing, so the defaults show: no header, the navigation, an empty footer, brown.
        Assert.Equal("pageTitle [inactive]", Line("pageTitle"));
        Assert.Equal("_globalNaviObj", Line("_globalNaviObj"));
        Assert.Equal("_backButton [inactive]", Line("_backButton"));
        Assert.Equal("_background [inactive] sprite (none)", Line("_footer/_background"));
        Assert.Equal("_backgroundSprite sprite bg_ptn_brown", Line("_backgroundSprite"));
        Assert.True(CommonScene.IsDisplayNavi());
        Assert.Equal(0, Part<TabController>("menuTabController").currentIndex);

        common.SetHeader("Title", CommonScene.HeaderType.TitleWithBackground, true, true, "Sub");
        Assert.Equal("pageTitle", Line("pageTitle"));
        Assert.Equal("pageTitleLabel label \"Title\"", Line("pageTitleLabel"));
        Assert.Equal("pageSubTitle", Line("pageSubTitle"));
        Assert.Equal("pageSubTitleLabel label \"Sub\"", Line("pageSubTitleLabel"));
        Assert.Equal("_practiceHeaderBackgroundObj", Line("_practiceHeaderBackgroundObj"));
        common.SetHeader("Plain", CommonScene.HeaderType.Title);
        Assert.Equal("pageSubTitle [inactive]", Line("pageSubTitle"));
        Assert.Equal("pageSubTitleLabel label \"\"", Line("pageSubTitleLabel"));
        Assert.Equal("_practiceHeaderBackgroundObj [inactive]", Line("_practiceHeaderBackgroundObj"));

        common.SetupNavi(CommonScene.NaviType.NaviWithBack);
        Assert.Equal("_backButton", Line("_backButton"));
        Assert.True(CommonScene.IsDisplayNavi());
        common.SetupNavi(CommonScene.NaviType.OnlyBack);
        Assert.Equal("menuTabController [inactive]", Line("menuTabController"));
        Assert.False(CommonScene.IsDisplayNavi());
        common.SetupNavi(CommonScene.NaviType.Empty);
        Assert.Equal("_globalNaviObj [inactive]", Line("_globalNaviObj"));
        Assert.Equal("_backButton [inactive]", Line("_backButton"));
        Assert.False(CommonScene.IsDisplayNavi());
        common.SetupNavi(CommonScene.NaviType.Navi);
        Assert.True(CommonScene.IsDisplayNavi());

        // Footer: the buttons of the params, centred; a tap reaches the handler unless the button is disabled.
        int taps = 0;
        var history = new Button.ButtonParams("btn_txt_history", () => taps++, SeId.Button, false, null, "btn_footer_brown", null);
        var other = new Button.ButtonParams("btn_txt_other", () => taps += 10, SeId.Cancel, true, null, "btn_footer_priority", null);
        common.SetupFooter(CommonScene.FooterType.Medium, false, history, other);
        Assert.Equal("_background sprite footer_bg_medium size 0x150", Line("_footer/_background"));
        Assert.Equal("_line", Line("_footer/_line"));
        Assert.Equal("button0 at (-100, 0, 0) sprite btn_footer_brown", Line("_footer/_buttonRoot/button0"));
        Assert.Equal("label sprite btn_txt_other", Line("_footer/_buttonRoot/button1/label"));
        Part<Button>("_footer/_buttonRoot/button0").OnClick();
        Part<Button>("_footer/_buttonRoot/button1").OnClick();
        Assert.Equal(1, taps);
        common.UpdateButtonEnabled(1, true);
        common.UpdateOnlyButtonLabel(1, "btn_txt_renamed");
        Part<Button>("_footer/_buttonRoot/button1").OnClick();
        Assert.Equal(11, taps);
        Assert.Equal("label sprite btn_txt_renamed", Line("_footer/_buttonRoot/button1/label"));
        common.UpdateButtonColorEnabled(0, false);
        Assert.Equal(Color.gray, Part<UISprite>("_footer/_buttonRoot/button0").color);
        common.SetupFooter(CommonScene.FooterType.HighWithoutBackground, true, false, history);
        FrameDriver.RunFrame();
        Assert.Equal("_background [inactive] sprite footer_bg_high size 0x200", Line("_footer/_background"));
        Assert.Equal("_line [inactive]", Line("_footer/_line"));
        Assert.Equal("button0 at (-220, 0, 0) sprite btn_footer_brown", Line("_footer/_buttonRoot/button0"));
        Assert.Null(CommonScene.Instance.transform.Find("_footer/_buttonRoot/button1"));
        common.SetupFooter();
        Assert.Equal("_footer [inactive]", Line("_footer"));

        common.SetupBackground(CommonScene.BackgroundType.DarkBrown, true, 120f);
        Assert.Equal("_backgroundSprite sprite bg_ptn_dark_brown", Line("_backgroundSprite"));
        Assert.Equal("_backgroundBorderSprite at (0, 120, 0) sprite (none)", Line("_backgroundBorderSprite"));
        common.SetupBackground(CommonScene.BackgroundType.Empty);
        Assert.Equal("_backgroundSprite [inactive] sprite bg_ptn_dark_brown", Line("_backgroundSprite"));

        // Each scene's own choices reach the screen, and the next change puts back the defaults.
        Scenes.ChangeScene<PracticeSelectScene>();
        WaitFor<PracticeSelectScene>();
        Assert.Equal("pageTitleLabel label \"Practice\"", Line("pageTitleLabel"));
        Assert.Equal("_backgroundSprite sprite bg_ptn_green", Line("_backgroundSprite"));
        Assert.Equal("_footer", Line("_footer"));
        Assert.Equal(1, Part<TabController>("menuTabController").currentIndex);
        Scenes.ChangeScene<GameTopScene>();
        WaitFor<GameTopScene>();
        Assert.Equal("pageTitleLabel label \"Today's game\"", Line("pageTitleLabel"));
        Assert.Equal("_backButton", Line("_backButton"));
        Assert.Equal("_backgroundSprite sprite bg_ptn_brown", Line("_backgroundSprite"));
        Assert.Equal(2, Part<TabController>("menuTabController").currentIndex);
        Scenes.ChangeScene<MyPageScene>();
        WaitFor<MyPageScene>();
        Assert.Equal("pageTitle [inactive]", Line("pageTitle"));
        Assert.Equal("_backButton [inactive]", Line("_backButton"));

        // The navigation is not shown while the common screen is inactive.
        common.gameObject.SetActive(false);
        Assert.False(CommonScene.IsDisplayNavi());
    }

    [Fact]
    public void TabsChangeTheMainSceneAndBackGoesToTheSceneBefore()
    {
        Start();
        TabController tabs = Part<TabController>("menuTabController");
        var hits = GoogleAnalyticsManager.Instance.analytics.hits;
        hits.Clear();
        StateManager.Instance.SetState(new PracticeState());

        tabs.OnClickTab(2);
        Assert.True(LoadingManager.Instance.IsDisplayingLoadings());
        WaitFor<TownScene>();
        Assert.False(LoadingManager.Instance.IsDisplayingLoadings());
        Assert.Equal("_backgroundSprite sprite bg_ptn_light_blue", Line("_backgroundSprite"));
        Assert.NotNull(StateManager.Instance.GetState<PracticeState>());
        Assert.Equal(new[] { "screen: Town" }, hits);
        Assert.Equal(new[] { "se GlobalMenu" }, SoundManager.Instance.played);

        // The current tab only sends analytics.
        tabs.OnClickTab(2);
        FrameDriver.RunFrames(3);
        Assert.Equal(2, hits.Count);
        Assert.Single(SoundManager.Instance.played);
        Assert.False(Scenes.isLoading);

        tabs.OnClickTab(1);
        WaitFor<PracticeSelectScene>();
        Assert.Null(StateManager.Instance.GetState<PracticeState>());
        tabs.OnClickTab(0);
        WaitFor<MyPageScene>();
        Assert.Equal(new[] { "screen: Town", "screen: Town", "screen: Practice", "screen: Home" }, hits);
        Assert.Equal(0, tabs.currentIndex);

        // A second tab tapped while the first change loads cancels it; the loading shown is hidden.
        tabs.OnClickTab(2);
        tabs.OnClickTab(1);
        WaitFor<PracticeSelectScene>();
        FrameDriver.RunFrames(3);
        Assert.IsType<PracticeSelectScene>(Scenes.GetCurrentMainScene());
        Assert.False(LoadingManager.Instance.IsDisplayingLoadings());
        Assert.Equal(1, tabs.currentIndex);

        // Back: the current scene's OnGlobalNaviBack, which goes back in the history.
        Scenes.ChangeScene<GameTopScene>();
        WaitFor<GameTopScene>();
        Part<Button>("_backButton").OnClick();
        WaitFor<PracticeSelectScene>();
        Scenes.ClearHistory();
        Part<Button>("_backButton").OnClick();
        FrameDriver.RunFrames(3);
        Assert.IsType<PracticeSelectScene>(Scenes.GetCurrentMainScene());
        Assert.Empty(SystemMessageManager.Instance.dialogs);

        // In the first tutorial, as a new user logs in, the practice tab prepares the tutorial's practice
        // and opens PracticeScene, with the spotlight hidden, the layer put back and the tutorial state kept.
        TestHost.Fresh();
        Start(true);
        tabs = Part<TabController>("menuTabController");
        TutorialService tutorial = TutorialServiceGenerated.New();
        tutorial.SetPosition(Obtero.Const.FieldingPositionType.Catcher);
        bool loaded = false;
        tutorial.TutorialJson(3, () => loaded = true, meta => { });
        TestHost.Until(() => loaded);
        TutorialManager.Instance.spotlight.Show(Vector3.one);
        TutorialManager.Instance.ChangeLayer(tabs.gameObject);
        tabs.OnClickTab(1);
        WaitFor<PracticeScene>();
        Assert.Equal(BgmId.Practice, SoundManager.Instance.currentBgm);
        Assert.False(TutorialManager.Instance.spotlight.gameObject.activeSelf);
        Assert.False(TutorialManager.Instance.isLayerChanged);
        Assert.Equal(0, tabs.gameObject.layer);
        Assert.Equal(3, PracticeServiceGenerated.New().GetState().remainDiceCount);
        Assert.NotNull(StateManager.Instance.GetState<FirstTutorialState>());
        Assert.Equal("_globalNaviObj [inactive]", Line("_globalNaviObj"));
    }

    [Fact]
    public void TheFooterInfoIsAskedForEachIntervalOrTeamChangeOneAtATime()
    {
        Start();
        // The first poll goes at once, as the user's team (1) differs from the none seen yet.
        TestHost.Until(() => MyUserData.Instance.pollingTimeInterval == 60f);
        Assert.Equal(1, Calls("footer/info"));
        int updates = 0;
        CommonScene.Instance.onFooterInfoUpdated += () => updates++;
        lock (TestHost.server.sync)
        {
            TestHost.server.users.Single().gifts.Add(new Newtonsoft.Json.Linq.JObject());
        }

        // Not again before the interval, then once when it has passed.
        FrameDriver.AdvanceTime(58f);
        Assert.Equal(1, Calls("footer/info"));
        FrameDriver.AdvanceTime(2.5f);
        TestHost.Until(() => updates == 1);
        Assert.Equal(2, Calls("footer/info"));
        FrameDriver.AdvanceTime(1.1f);
        Assert.Equal("_physical", Line("_practiceNavi/_physical"));
        Assert.Equal("_badge", Line("_myPageNavi/_badge"));
        Assert.Equal("digit sprite num_1", Line("_myPageNavi/_badge/digit"));

        // A team change asks at once; while that request is out, no other goes.
        TestHost.server.delays["footer/info"] = 0.5;
        MyUserData.Instance.team.id = 7;
        TestHost.Until(() => Calls("footer/info") == 3);
        MyUserData.Instance.team.id = 8;
        FrameDriver.RunFrames(5);
        Assert.Equal(3, Calls("footer/info"));
        TestHost.Until(() => updates == 2);
        TestHost.Until(() => updates == 3);
        Assert.Equal(4, Calls("footer/info"));
        TestHost.server.delays.Clear();

        // A failed request raises no event and waits the interval; Format stops the polling until Init.
        TestHost.server.brokenReplies.Add("footer/info");
        FrameDriver.AdvanceTime(61f);
        TestHost.Until(() => Calls("footer/info") == 5 && !Obtero.Logic.ApplicationLogic.Instance.isDuringExecution);
        FrameDriver.RunFrames(5);
        Assert.Equal(3, updates);
        TestHost.server.brokenReplies.Clear();
        CommonScene.Instance.Format();
        FrameDriver.AdvanceTime(61f);
        Assert.Equal(5, Calls("footer/info"));
        CommonScene.Instance.Init();
        FrameDriver.AdvanceTime(61f);
        TestHost.Until(() => updates == 4);

        // The first time game of the tutorial, as the user info gives it, asks for nothing.
        TestHost.SetTutorialPhase(1);
        bool read = false;
        UserServiceGenerated.New().Userinfo(meta => read = true, meta => { });
        TestHost.Until(() => read);
        FrameDriver.AdvanceTime(121f);
        Assert.Equal(6, Calls("footer/info"));
    }

    [Fact]
    public void GoGameSceneOpensTheGameTopKoshienOrTheGameInSession()
    {
        Start();
        CommonScene.Instance.GoGameScene();
        WaitFor<GameTopScene>();

        // An in-session game already shown, being played, goes straight to the game, with the game top as history.
        lock (TestHost.server.sync)
        {
            GameServer.Game game = TestHost.server.games.First(g => g.id == 501);
            game.gameStatus = (int)GameMinimumData.GameStatus.PlayInning;
            game.currentInning = 3;
        }
        MyUserData.Instance.gameReadData.SetShowen(501, 1);
        Scenes.ChangeScene<MyPageScene>();
        WaitFor<MyPageScene>();
        CommonScene.Instance.GoGameScene();
        WaitFor<GameMainScene>();
        GameState state = GameServiceGenerated.New().GetState();
        Assert.Equal(typeof(GameTopScene), state.selectedGameDetail.playStartScene);
        Scenes.BackScene();
        WaitFor<GameTopScene>();

        // No game today and Koshien open: the Koshien blocks of this season and league.
        lock (TestHost.server.sync)
        {
            TestHost.server.games.Clear();
        }
        MasterDataManager.currentSeason.isKoshienOpen = true;
        CommonScene.Instance.GoGameScene();
        WaitFor<KoshienBlockScene>();
        Assert.Equal(1, state.koshienData.seasonId);
        Assert.Equal(1, state.koshienData.leagueId);

        // A failed list shows the error and stays.
        TestHost.server.brokenReplies.Add("game/list");
        CommonScene.Instance.GoGameScene();
        TestHost.Until(() => SystemMessageManager.Instance.dialogs.Count > 0);
        FrameDriver.RunFrames(3);
        Assert.IsType<KoshienBlockScene>(Scenes.GetCurrentMainScene());
        // The broken reply is reported; waited for, so the report cannot reach the next test's server.
        TestHost.Until(() => TestHost.server.errorReports.Count == 1);
    }

    [Fact]
    public void TheClockShowsTimesSpansAndRemainingTimeAndBlinksUntilFormat()
    {
        GlobalNaviClock clock = PrefabBuilder.Build<GlobalNaviClock>();
        SetPrivate(clock, "_enableColonBlink", true);
        Func<GameObject, string> shown = o => string.Join(" ", ScreenDump.Dump(o).Split('\n')
            .Where(l => l.Contains("digit") && !l.Contains("[inactive]")).Select(l => l.Substring(l.IndexOf("num_") + 4)));

        clock.SetAt(new DateTime(2024, 5, 1, 21, 7, 0));
        Assert.Equal("2 1 7", shown(clock.gameObject));
        clock.SetTimeSpan(new TimeSpan(1, 2, 5, 0));
        Assert.Equal("2 5", shown(clock.gameObject));
        clock.SetAtRemain(DateTimeUtil.Now.AddMinutes(200.5));
        Assert.Equal("3 2 0", shown(clock.gameObject));

        clock.Init();
        Transform colons = clock.transform.Find("_colons");
        FrameDriver.AdvanceTime(0.51f);
        Assert.False(colons.gameObject.activeSelf);
        FrameDriver.AdvanceTime(0.5f);
        Assert.True(colons.gameObject.activeSelf);
        FrameDriver.AdvanceTime(0.5f);
        Assert.False(colons.gameObject.activeSelf);
        clock.Format();
        FrameDriver.AdvanceTime(2f);
        Assert.False(colons.gameObject.activeSelf);

        // Blinking turned off after Init: the next tick stops it and leaves the colon shown.
        clock.Init();
        SetPrivate(clock, "_enableColonBlink", false);
        FrameDriver.AdvanceTime(2f);
        Assert.True(colons.gameObject.activeSelf);

        // In the navigation the clock shows the hours and minutes left until today's game, or its time once begun;
        // as it is shown each second, a second or two may have passed since.
        TestHost.NewRun();
        Start();
        FrameDriver.AdvanceTime(1.1f);
        DateTime playAt = TestHost.server.games.First(g => g.id == 501).playAt;
        Func<DateTime, string> digits = now => string.Join(" ", (now < playAt
            ? (playAt - now).Hours + "" + (playAt - now).Minutes : playAt.Hour + "" + playAt.Minute).ToCharArray());
        Assert.Contains(shown(CommonScene.Instance.transform.Find("_townNavi/_timeBalloon").gameObject),
            new[] { digits(DateTime.Now), digits(DateTime.Now.AddSeconds(-2)) });
    }

    [Fact]
    public void AReservedSceneOpensOnceLoadingEndsOrIsDiscarded()
    {
        Start();
        LazySceneChanger changer = LazySceneChanger.Instance;
        int failures = 0;
        changer.ChangeToReservedScene(false, () => failures++);
        Assert.Equal(1, failures);

        // It waits for the loading shown, then opens.
        changer.ReserveScene(typeof(TownScene));
        LoadingManager.Instance.DisplayLoading();
        changer.ChangeToReservedScene();
        FrameDriver.RunFrames(5);
        Assert.IsType<MyPageScene>(Scenes.GetCurrentMainScene());
        LoadingManager.Instance.HideLoading();
        WaitFor<TownScene>();
        Assert.False(changer.existsReservedScene);

        // The main scene already: it is opened again through LoadingScene, under the short loading.
        changer.ReserveScene(typeof(TownScene));
        changer.ChangeToReservedScene();
        TestHost.Until(() => Scenes.GetCurrentMainScene() is LoadingScene);
        Assert.True(LoadingManager.Instance.IsDisplayingLoadings());
        WaitFor<TownScene>();
        Assert.False(LoadingManager.Instance.IsDisplayingLoadings());

        // With a shield shown it asks to discard; a second call meanwhile fails; OK clears it.
        changer.ReserveScene(typeof(GameTopScene));
        ShieldManager.Instance.DisplayShield();
        changer.ChangeToReservedScene(false, () => failures++);
        FrameDriver.RunFrames(2);
        SystemMessageManager.Dialog dialog = SystemMessageManager.Instance.dialogs.Single();
        Assert.Equal("The screen you were going to could not be opened.", dialog.message);
        changer.ChangeToReservedScene(false, () => failures++);
        Assert.Equal(2, failures);
        dialog.Select(SystemMessageManager.DialogButtonType.Ok);
        Assert.Equal(3, failures);
        Assert.False(changer.existsReservedScene);
        Assert.IsType<TownScene>(Scenes.GetCurrentMainScene());

        // Forced, the shield is not asked about.
        changer.ReserveScene(typeof(GameTopScene));
        changer.ChangeToReservedScene(true);
        WaitFor<GameTopScene>();
        ShieldManager.Instance.HideShield();

        // Without the navigation shown it asks to discard as well.
        Scenes.ChangeScene<GameMainScene>();
        WaitFor<GameMainScene>();
        changer.ReserveScene(typeof(TownScene));
        changer.ChangeToReservedScene(false, () => failures++);
        FrameDriver.RunFrames(2);
        SystemMessageManager.Instance.dialogs.Single().Select(SystemMessageManager.DialogButtonType.Ok);
        Assert.Equal(4, failures);
        Assert.IsType<GameMainScene>(Scenes.GetCurrentMainScene());
    }
}
