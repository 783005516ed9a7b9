/*
 * Tests MiniGameResultController, the popup built from its prefab by PrefabBuilder, for each
 * mini-game type it can show. Each test fills the state a result screen reads (practice, raid
 * team, corps or duel) through helpers that hold fixed worked numbers. It then calls Setup and
 * Show, advances time with FrameDriver or TestHost.Until, and compares parts of ScreenDump's text
 * dump of the object tree. Private fields are read by reflection to reach the result screen,
 * buttons, labels and bonus balloon. _completed counts calls of the completion callbacks given to
 * Show, so a test can check that a screen completes exactly once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Beltelio.Util;
using Obtero.Common;
using Obtero.Const;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;
using Obtero.Models.State;
using Obtero.Service;
using UnityEngine;
using Xunit;

/// <summary>
/// The popup as its prefab is: result screens and parts are prefab assets, the buttons' taps call the
/// popup's handlers.
/// </summary>
public class MiniGameResultTests
{
    /// <summary>
    /// Shared by every popup in one test, so a value of 2 after two popups means each completed
    /// once.
    /// </summary>
    private int _completed;

    public MiniGameResultTests()
    {
        TestHost.Fresh();
    }

    private static T Get<T>(object target, string field)
    {
        // Only non-public instance fields declared on the runtime type itself are found. An
        // unknown name makes GetField return null, and the call fails with a
        // NullReferenceException instead of an assertion.
        return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    private static MiniGameResultController NewPopup()
    {
        return PrefabBuilder.Build<MiniGameResultController>();
    }

    private MiniGameResultBase Play(MiniGameResultController popup, EventMinigameType type, bool toEnd = true)
    {
        // The count is read before Show, so the wait ends on this popup's completion and not on an
        // earlier one.
        int completed = _completed;
        popup.Setup(type, false, false);
        popup.Show(() => _completed++);
        if (toEnd)
        {
            TestHost.Until(() => _completed > completed);
        }
        // With toEnd false this returns as soon as Show is called, and the caller drives time
        // itself.
        return Get<MiniGameResultBase>(popup, "_result");
    }

    /// <summary>The dump lines of the first object of that name and of all below it.</summary>
    private static string Part(Component root, string name)
    {
        string[] lines = ScreenDump.Dump(root.gameObject).Split('\n');
        // Matching the whole trimmed line, or the name followed by a space, keeps a name from
        // matching a longer name that starts with it.
        int i = Array.FindIndex(lines, line => line.Trim() == name || line.TrimStart().StartsWith(name + " "));
        Assert.True(i >= 0, name + " is not on the screen");
        // The part's children are the following lines indented deeper than its first line. The
        // walk stops at the first line at the same or a shallower depth, such as a sibling.
        int indent = lines[i].Length - lines[i].TrimStart().Length;
        List<string> part = new List<string> { lines[i].Trim() };
        for (int j = i + 1; j < lines.Length && lines[j].Length - lines[j].TrimStart().Length > indent; j++)
        {
            part.Add(lines[j].Trim());
        }
        return string.Join("\n", part);
    }

    /// <summary>Each text is in the part's dump lines (trimmed; the whole dump when name is null).</summary>
    private static void Has(Component root, string name, params string[] texts)
    {
        // Lines are trimmed in both branches, so an expected text can span several lines joined by
        // \n whatever their depth.
        string part = name == null ? string.Join("\n", Array.ConvertAll(ScreenDump.Dump(root.gameObject).Split('\n'), line => line.Trim())) : Part(root, name);
        foreach (string text in texts)
        {
            Assert.Contains(text, part);
        }
    }

    private static PlayerRankupPopupWindow Rankup()
    {
        return UnityEngine.Object.FindObjectOfType<PlayerRankupPopupWindow>();
    }

    private static Color RankColor(MiniGameResultBase result, string rank)
    {
        // Reads the rank part field named by rank, then that part's _currentRank label.
        return Get<UILabel>(Get<MiniGameResultRank>(result, rank), "_currentRank").color;
    }

    private static EventUserRankingLargeData Rank(int rank)
    {
        return new EventUserRankingLargeData { rank = rank };
    }

    private static PracticeState SingleRaid(int remainLife, bool ranked)
    {
        PracticeState state = PracticeService.New().GetState();
        // Worked numbers: 4000 before plus 1200 gained is 5200 in total, and the raid's 200 points
        // show as the "+200" bonus. remainLife 0 is the fallen boss, and ranked false leaves
        // rankingBefore null, so the screen shows "No rank yet".
        state.miniGame = new MiniGameData { eventId = 1, eventMinigameType = EventMinigameType.SingleRaid, initUserPoint = 4000, totalUserPoint = 5200, gotUserPoint = 1200, rankingBefore = ranked ? Rank(12) : null, rankingAfter = Rank(5) };
        state.raidInfo = new PracticeRaidInfoResponse { userRaid = new UserRaidLargeData { raidData = new RaidData { point = 200 } }, userRaidAfter = new UserRaidLargeData { remainLife = remainLife } };
        return state;
    }

    private static PracticeState Derby()
    {
        PracticeState state = PracticeService.New().GetState();
        // 100 before plus 300 gained is 400. The 12 home runs beat the earlier best of 10, so the
        // best shows 12; the BP rank goes from 40 to 33 and the home-run rank from 9 to 4.
        state.miniGame = new MiniGameData { eventId = 1, eventMinigameType = EventMinigameType.HomerunDerby, initUserPoint = 100, totalUserPoint = 400, gotUserPoint = 300, rankingBefore = Rank(40), rankingAfter = Rank(33) };
        state.derbyInfo = new PracticeDerbyInfoResponse { eventId = 1, homerunCount = 12, homerunCountMaxBefore = 10, homerunCountMax = 12, derbyPoint = 60, userHomerunRankingBefore = Rank(9), userHomerunRankingAfter = Rank(4) };
        return state;
    }

    /// <summary>Event 3: 1,500 BP in term 2, the last open; rival 1 (normal, bonus 100) or 2 (bonus
    /// rival, bonus 300), 200 life before.</summary>
    private static void Duel(MinigameType game, bool bonusRival, int remainLife, bool teamPoints, bool rankup, int initTerm = 2)
    {
        DuelState state = DuelLogic.GetState();
        state.miniGame = new MiniGameData { eventId = 3, eventMinigameType = EventMinigameType.Duel, initUserPoint = 1000, initTermNumber = initTerm };
        state.miniGame.userEventPoints.Add(new UserEventPointLargeData { eventPointType = EventPointType.BP, termNumber = 2, point = 1500 });
        // The term-1 entry of 9,999 appears in no expected value, so the tests show that only term
        // 2's 1,500 is read.
        state.miniGame.userEventPoints.Add(new UserEventPointLargeData { eventPointType = EventPointType.BP, termNumber = 1, point = 9999 });
        RivalData rival = new RivalData { id = bonusRival ? 2 : 1, type = bonusRival ? RivalData.Type.Bonus : RivalData.Type.Normal };
        // Index 2 of rivalLevels is used for the bonus rival and index 0 for the normal one.
        RivalLevelData level = MasterDataManager.rivalLevels[bonusRival ? 2 : 0];
        state.duelInfo = new DuelInfo
        {
            eventId = 3, miniGameType = game, additionalBattingPoint = 120, additionalPitchingPoint = 80, rankingBefore = Rank(8), rankingAfter = Rank(rankup ? 3 : 9),
            beforeUserRival = new UserRivalData { rivalData = rival, levelData = level, remainLife = 200 },
            afterUserRival = new UserRivalData { rivalData = rival, levelData = level, remainLife = remainLife },
            teamEventDuelPoint = teamPoints ? new TeamEventDuelPointData { gameNumber = 3, battingPoint = 700, pitchingPoint = 400 } : null,
        };
        state.abilityType = AbilityType.Power;
        state.additionalAbilityPoint = 12;
        state.beforePlayer = new PlayerLargeData { rank = 3, abilities = { [AbilityType.Power] = 45 }, abilityGaugePercents = { [AbilityType.Power] = 0.5f } };
        // The rank goes from 3 to 4 only when rankup is set. Power goes from 45 to 47, and the 12
        // added points show as "Power +12".
        state.player = new PlayerLargeData { rank = rankup ? 4 : 3, abilities = { [AbilityType.Power] = 47 }, abilityGaugePercents = { [AbilityType.Power] = 0.3f }, upperAbilities = { [AbilityType.Power] = 80 } };
        state.isRankup = rankup;
    }

    [Fact]
    public void PopupClonesItsScreenOnceSlidesInPlaysAndDrivesTheButtons()
    {
        PracticeState state = Derby();
        var popup = NewPopup();
        int children = popup.transform.childCount;
        popup.Setup(EventMinigameType.HomerunDerby, false, false);
        popup.Setup(EventMinigameType.SingleRaid, false, false);
        // Two Setup calls add a single child, so the result screen is cloned once and then reused.
        Assert.Equal(children + 1, popup.transform.childCount);
        Has(popup, null, "_paper at (0, -25, 0) sprite (none) size 0x588", "_paperBg at (0, -25, 0) sprite (none) size 0x666", "_homerunResultPrefab\n");

        MiniGameResultBase result = Play(popup, EventMinigameType.HomerunDerby, false);
        // Right after Show the slide sits 1000 below its place. By 0.35 s it is in place, and the
        // title sprite, still inactive at 0.25 s, is shown.
        Assert.Equal("_slide at (0, -1000, 0)", Part(popup, "_slide"));
        FrameDriver.AdvanceTime(0.25f);
        Has(result, "_titlePrefab", "_sprite [inactive]");
        FrameDriver.AdvanceTime(0.1f);
        Assert.Equal("_slide", Part(popup, "_slide"));
        Assert.DoesNotContain("[inactive]", Part(result, "_titlePrefab"));
        TestHost.Until(() => _completed > 0);

        List<string> taps = new List<string>();
        popup.SetupCompleteButtons(() => taps.Add("again"), () => taps.Add("quit"));
        state.teamEventCheer = new TeamEventCheerDetailData { bonusRate = 20, expiredAt = DateTimeUtil.Now.AddMinutes(5) };
        // A deadline half a second ahead shows as 00:00:01. A need of 10 shows as the digits
        // minus, 1 and 0 laid out 20 apart.
        popup.ShowCompleteButtons(true, true, false, 10, DateTimeUtil.Now.AddSeconds(0.5));
        Has(popup, null, "_completeButtonLabelSprite sprite btn_vs_again_label_2", "_needPhysical\ndigit sprite num_minus\ndigit at (20, 0, 0) sprite num_1\ndigit at (40, 0, 0) sprite num_0",
            "_cheer at (0, -26, 0)\n_bonus label \"Team cheer +20%\"", "label \"Boss leaves in 00:00:01\"");
        Button playAgain = Get<Button>(popup, "_playAgainButton");
        Button quit = Get<Button>(popup, "_quitButton");
        playAgain.OnClick();
        // The boss leaves: only play again is blocked; the cost and the timer go grey.
        TestHost.Until(() => !playAgain.IsEnabled, 5f);
        // This tap is not recorded, because the deadline has disabled play again; quit still
        // works.
        playAgain.OnClick();
        quit.OnClick();
        Assert.Equal(new[] { "again", "quit" }, taps);
        Assert.Equal(Color.gray, Get<NumberImage>(popup, "_needPhysical").color);

        // Keeping the level wins over a level-up; without a replay there is no play-again button.
        popup.ShowCompleteButtons(true, false, true, 5, null);
        Has(popup, null, "_completeButtonLabelSprite sprite btn_vs_again_label_3", "_playAgainButton [inactive]");
        // Showing the buttons again enables both, even after the deadline disabled play again.
        Assert.True(playAgain.IsEnabled && quit.IsEnabled);
        popup.DisableCompleteButtons();
        quit.OnClick();
        popup.Hide();
        FrameDriver.AdvanceTime(0.1f);
        // Hide takes between 0.1 s and 0.4 s, and then the buttons, the popup and the bonus
        // balloon are all inactive and the slide is back at its start.
        Assert.True(quit.gameObject.activeSelf);
        FrameDriver.AdvanceTime(0.3f);
        Assert.False(quit.gameObject.activeSelf || popup.gameObject.activeSelf || Get<MiniGameResultBonusBalloon>(popup, "_bonusBalloon").gameObject.activeSelf);
        Assert.Equal("_slide at (0, -1000, 0)", Part(popup, "_slide"));
        popup.EnableCompleteButtons();
        popup.Format();
        // After Format, a tap no longer reaches the handlers even though the buttons were enabled
        // again. _completed stays at the single completion from Play.
        quit.OnClick();
        Assert.Equal(2, taps.Count);
        Assert.Equal(1, _completed);
    }

    [Fact]
    public void PopupLaysOutThePaperForShowdownCorpsAndDuel()
    {
        // Corps event 1 has BP rewards (60 higher, result 34 up); event 99 has none.
        MiniGameState corps = CorpsLogic.GetState();
        corps.miniGame = new MiniGameData { eventId = 1 };
        var showdown = NewPopup();
        showdown.Setup(EventMinigameType.TeamShowdown, false, false);
        Has(showdown, null, "_paper at (0, -10, 0) sprite (none) size 0x544", "_teamShowdownResultPrefab\n");

        var popup = NewPopup();
        popup.Setup(EventMinigameType.Corps, true, true);
        // With both flags set and event 1 having BP rewards, the corps paper is 622 high and the
        // slide ends 110 to the left. Event 99 has no rewards, so the paper shrinks to 462 and the
        // result moves down to -28.
        Has(popup, null, "_paper at (0, -16, 0) sprite (none) size 0x622", "_paperBg at (0, -7, 0) sprite (none) size 0x678", "_corpsResultPrefab at (0, 40, 0)", "_buttonsRoot\n");
        popup.Show(null);
        FrameDriver.AdvanceTime(0.4f);
        Assert.Equal("_slide at (-110, 0, 0)", Part(popup, "_slide"));
        corps.miniGame.eventId = 99;
        popup.Setup(EventMinigameType.Corps, false, false);
        Has(popup, null, "_paper at (0, -3, 0) sprite (none) size 0x462", "_paperBg at (0, 7, 0) sprite (none) size 0x520", "_corpsResultPrefab at (0, -28, 0)", "_buttonsRoot at (-110, 0, 0)");

        Duel(MinigameType.Batting, false, 0, true, false);
        var duel = NewPopup();
        duel.Setup(EventMinigameType.Duel, false, false);
        Has(duel, null, "_paper at (0, -14, 0) sprite (none) size 0x622", "_paperBg at (0, -6, 0)");
        Duel(MinigameType.Batting, true, 0, true, false);
        duel.Setup(EventMinigameType.Duel, false, false);
        // A bonus rival gives a shorter paper (542 against 622) and moves it up by 50.
        Has(duel, null, "_paper at (0, 36, 0) sprite (none) size 0x542", "_paperBg at (0, 44, 0)", "_duelResultPrefab at (0, 50, 0)");
    }

    [Fact]
    public void TeamBattleShowdownAndCorpsShowTheirPointsCompleteAndBringTheButtons()
    {
        List<string> taps = new List<string>();
        foreach (EventMinigameType type in new[] { EventMinigameType.TeamBattle, EventMinigameType.TeamShowdown, EventMinigameType.Corps })
        {
            // Corps data has no earlier rank, so its screen shows the no-rank label, while the
            // other two types show 20 to 7.
            bool ranked = type != EventMinigameType.Corps;
            CorpsLogic.GetState().miniGame = new MiniGameData { eventId = 1, eventMinigameType = type, initUserPoint = 300, totalUserPoint = 750, gotUserPoint = 450, rankingBefore = ranked ? Rank(20) : null, rankingAfter = Rank(7) };
            var popup = NewPopup();
            popup.SetupCompleteButtons(() => taps.Add(type + " again"), () => taps.Add(type + " quit"));
            Play(popup, type);
            popup.ShowCompleteButtons(false, true, false, 10, null);
            // Worked numbers: 300 before plus 450 gained is 750 in total for each of the three
            // types.
            Has(popup, null, "_getBattlePointPrefab at (10, 25, 0)\n_label label \"450\"", "_totalBattlePointPrefab at (-15, -15, 0)\n_label label \"750\"", "_titlePrefab at (0, 185, 0)\n_sprite sprite",
                ranked ? "_beforeRank label \"No. 20\"\n_currentRank label \"No. 7\"" : "_noRank label \"No rank yet\"", "_needPhysical\ndigit sprite num_minus");
            Get<Button>(popup, "_playAgainButton").OnClick();
            Get<Button>(popup, "_quitButton").OnClick();
        }
        Assert.Equal(new[] { "TeamBattle again", "TeamBattle quit", "TeamShowdown again", "TeamShowdown quit", "Corps again", "Corps quit" }, taps);
        // Three more seconds add no completion, so each of the three popups completed exactly
        // once.
        FrameDriver.AdvanceTime(3f);
        Assert.Equal(3, _completed);
    }

    [Fact]
    public void RaidResultTakesTheBonusOutAndAddsItBackAndSkipLandsOnTheSameValues()
    {
        PracticeState state = SingleRaid(0, true);
        var popup = NewPopup();
        MiniGameResultBase result = Play(popup, EventMinigameType.SingleRaid, false);
        FrameDriver.AdvanceTime(1.2f);
        // At 1.2 s the gained points read 1,000, which is 1,200 less the 200 bonus. The bonus is
        // added back later, so the final value is 1,200.
        Has(result, "_getBattlePointPrefab", "label \"1,000\"");
        TestHost.Until(() => _completed > 0);
        string[] parts = { "_getBattlePointPrefab", "_totalBattlePointPrefab", "_rankPrefab", "_nextItemPrefab" };
        // The final dumps of these parts are kept to compare with the skipped popup.
        string[] final = Array.ConvertAll(parts, part => Part(result, part));
        Has(result, null, "_getBattlePointPrefab at (10, 25, 0)\n_label label \"1,200\"", "_totalBattlePointPrefab at (-15, -15, 0)\n_label label \"5,200\"", "_beforeRank label \"No. 12\"\n_currentRank label \"No. 5\"",
            "_txtWin sprite", "_bonusPoint [inactive] at (65, -70, 0) label \"+200\"", "_point [inactive] label \"0\"", "_point label \"Next reward at 10,000\"\n_icon sprite product_2_0\n_amount label \"x100\"\n_progress label \"3/3\"");
        List<string> played = SoundManager.Instance.played;
        // The second sound played is GaugeUp at pitch 0.85, and the last is GaugeUp with no pitch
        // change.
        Assert.Equal("se GaugeUp pitch 0.85", played[1]);
        Assert.Equal("se GaugeUp", played[played.Count - 1]);

        // Skipped once the slide-in is over, a second popup lands on the same values, once.
        var skipped = NewPopup();
        var skippedResult = Play(skipped, EventMinigameType.SingleRaid, false);
        FrameDriver.AdvanceTime(0.4f);
        // ShowComplete jumps to the end and completes at once, and five more seconds bring no
        // second completion.
        skipped.ShowComplete();
        Assert.Equal(2, _completed);
        Assert.Equal(final, Array.ConvertAll(parts, part => Part(skippedResult, part)));
        FrameDriver.AdvanceTime(5f);
        Assert.Equal(2, _completed);

        // Played again on the first popup: the boss stands, no ranking; nothing of the win stays.
        popup.Hide();
        FrameDriver.AdvanceTime(0.4f);
        SingleRaid(100, false);
        Play(popup, EventMinigameType.SingleRaid);
        // result is still the first popup's screen, reused by the replay: remaining life is 100,
        // the win text is hidden and there is no rank.
        Has(result, null, "_label label \"1,200\"", "_point label \"100\"\n_level [inactive] label \"Lv.0\"\n_cover [inactive]", "_txtWin [inactive]", "_noRank label \"No rank yet\"");

        // A team raid felled by a teammate: the teammate's message, no bonus, no gauge tween.
        state.miniGame = null;
        RaidTeamState team = RaidTeamService.New().GetState();
        team.miniGame = new MiniGameData { eventId = 2, eventMinigameType = EventMinigameType.TeamMultiRaid, totalUserPoint = 800, gotUserPoint = 800 };
        team.teamMultiRaid = new TeamMultiRaidLargeData { multiRaid = new RaidData { point = 1000 } };
        team.teamMultiRaidAfter = new TeamMultiRaidLargeData { remainLife = 0 };
        played.Clear();
        result = Play(NewPopup(), EventMinigameType.TeamMultiRaid);
        Has(result, null, "_getBattlePointPrefab at (10, 25, 0)\n_label label \"800\"", "_txtWin [inactive] sprite (none)\n_txtWinTeammate sprite", "_complete label \"Every reward reached\"");
        // Nothing is played on this screen, so no GaugeUp sounds.
        Assert.Empty(played);
    }

    [Fact]
    public void HomerunResultShowsCountsPointsNextTargetAndBothRankings()
    {
        Derby();
        MiniGameResultBase result = Play(NewPopup(), EventMinigameType.HomerunDerby);
        Has(result, null, "_currentHomerunPrefabCount at (-30, 92, 0)\n_title label \"Home runs\"\n_unit label \"HR\"\n_label label \"12\"", "_maxHomerunCountPrefab at (-30, 50, 0)\n_label label \"12\"",
            "_getBattlePointPrefab at (-30, 0, 0)\n_title label \"\"\n_unit label \"\"\n_label label \"300\"", "_totalBattlePointPrefab at (-30, -43, 0)\n_label label \"400\"",
            "_point label \"Next reward at 100\"\n_icon sprite product_1_202\n_amount label \"x3\"\n_progress label \"2/2\"",
            "_title label \"BP ranking\"\n_beforeRank label \"No. 40\"\n_currentRank label \"No. 33\"", "_title label \"Home-run ranking\"\n_beforeRank label \"No. 9\"\n_currentRank label \"No. 4\"");
        // An improved home-run rank, 9 to 4, gets this colour; the duel test shows a worse rank
        // staying black.
        Assert.Equal(new Color(1f, 66f / 255f, 0f), RankColor(result, "_homerunRank"));
    }

    [Fact]
    public void DuelResultPlaysRewardAbilityAndRankupAndReportsCompletionOnce()
    {
        Duel(MinigameType.Batting, false, 0, true, true);
        var popup = NewPopup();
        MiniGameResultBase result = Play(popup, EventMinigameType.Duel, false);
        // A skip before the reward lands on the final points (bonus included) at once; the reward still plays.
        FrameDriver.AdvanceTime(1f);
        // The skip at 1 s shows the gained 500 (1,500 now less 1,000 before) at once, while the
        // reward still plays.
        popup.ShowComplete();
        FrameDriver.AdvanceTime(0.1f);
        Has(result, "_getBattlePoint", "label \"500\"");
        TestHost.Until(() => Rankup() != null);
        PlayerRankupPopupWindow rankup = Rankup();
        Assert.Equal("PlayerRankupPopupWindow\n_message label \"Rank 3 to 4\"\n_okButton", Part(rankup, "PlayerRankupPopupWindow"));
        Has(result, null, "_alphaShield\n", "_got label \"GET!\"", "Power +12", "_value label \"47\"\n_gauge sprite (none) size 60x0");
        // Completion waits until the rank-up window is closed, and _alphaShield stays active while
        // the window is open.
        Assert.Equal(0, _completed);
        rankup.transform.Find("_okButton").GetComponent<Button>().OnClick();
        TestHost.Until(() => _completed > 0);
        FrameDriver.AdvanceTime(3f);
        Assert.Equal(1, _completed);
        Has(result, null, "_alphaShield [inactive]", "_getBattlePoint\n_label label \"500\"", "_totalPersonalBattlePoint\n_label label \"1,500\"", "_getDuelGamePoint\n_label label \"120\"", "_getDuelPointSuffix label \"batting points\"",
            "_gameIndex label \"Game ３\"", "_totalBattingPoint\n_label label \"700\"", "_totalPitchingPoint\n_label label \"400\"", "_title label \"Day 2 ranking\"\n_beforeRank label \"No. 8\"\n_currentRank label \"No. 3\"");
        Assert.Equal(new Color(1f, 0.258f, 0f), RankColor(result, "_userRank"));

        // A skip once the reward has played opens the rank-up at once; completion follows its close.
        var skipped = NewPopup();
        result = Play(skipped, EventMinigameType.Duel, false);
        // The wait ends when the reward's GET! label shows. After 1.05 s more, the rank-up window
        // has still not opened.
        TestHost.Until(() => Get<UILabel>(Get<Component>(result, "_resultRewardItem"), "_got").gameObject.activeSelf);
        FrameDriver.AdvanceTime(1.05f);
        Assert.Null(Rankup());
        skipped.ShowComplete();
        // This skip opens the rank-up window at once, and further ShowComplete calls while it is
        // open do not complete.
        rankup = Rankup();
        Has(result, "_abilityViewer", "_value label \"47\"");
        skipped.ShowComplete();
        Assert.Equal(1, _completed);
        rankup.transform.Find("_okButton").GetComponent<Button>().OnClick();
        // Once the window is closed, one more ShowComplete completes, and five more seconds bring
        // no second completion.
        skipped.ShowComplete();
        FrameDriver.AdvanceTime(5f);
        Assert.Equal(2, _completed);
        Has(result, "_userRank", "_currentRank label \"No. 3\"");
    }

    [Fact]
    public void DuelResultFollowsTheMiniGameTheTeamPointsAndTheRival()
    {
        // Pitching against a bonus rival that falls: its bonus is shot in; no reward, no rank-up.
        Duel(MinigameType.PitchingDuel, true, 0, true, false);
        MiniGameResultBase result = Play(NewPopup(), EventMinigameType.Duel);
        // With no rank-up, the rank falling from 8 to 9 leaves the rank label black, and the bonus
        // rival's 300 shows as "+300".
        Assert.Null(Rankup());
        Has(result, null, "_level [inactive]", "label \"+300\"", "_getBattlePoint\n_label label \"500\"", "_getDuelPointSuffix label \"pitching points\"", "_totalPitchingPoint\n_label label \"400\"",
            "_resultRewardItem [inactive]", "_afterRewardItems at (0, 90, 0)");
        Assert.Equal(Color.black, RankColor(result, "_userRank"));

        // Another mini-game, no team duel points, a normal rival left standing, play begun in an
        // earlier term: all of this term's BP counts as gained; the level-1 reward is shown, not got.
        Duel(MinigameType.Fielding, false, 50, false, false, 1);
        // Because play began in term 1, all of term 2's 1,500 counts as gained. With no team
        // points, the no-value roots show, and with the rival at 50 life the level-1 reward is
        // shown but not got.
        result = Play(NewPopup(), EventMinigameType.Duel);
        Assert.Equal(2, _completed);
        Has(result, null, "_getBattlePoint\n_label label \"1,500\"", "_totalPersonalBattlePoint\n_label label \"1,500\"", "_getDuelPointSuffix label \"\"", "_cover [inactive]", "_nextIcon [inactive]",
            "_hasValueGetDuelPointRoot [inactive]\n_noValueGetDuelPointRoot\n_hasValueTotalDuelPointRoot [inactive]\n_noValueTotalDuelPointRoot\n", "_condition label \"Beat level 1\"\n_got [inactive]");

        // A normal rival without level data after play (logged): no reward is looked up; the screen completes.
        Duel(MinigameType.Batting, false, 50, false, false);
        DuelLogic.GetState().duelInfo.afterUserRival.levelData = null;
        // Play waits for completion, so this call returning shows the screen completes even though
        // no reward is looked up.
        result = Play(NewPopup(), EventMinigameType.Duel);
        Has(result, "_abilityViewer", "_value label \"47\"");

        // No mini-game data: Setup stops at once (it logs the error), leaving the screen unset.
        DuelLogic.GetState().miniGame = null;
        var popup = NewPopup();
        popup.Setup(EventMinigameType.Duel, false, false);
        // The labels stay empty because Setup returns before filling them.
        Has(popup, "_duelResultPrefab", "_getBattlePoint\n_label label \"\"", "_getDuelPointSuffix label \"\"\n_gameIndex label \"\"");
    }

    [Fact]
    public void BonusBalloonStacksTheActiveBoostsAndHidesWhenNoneIsLeft()
    {
        PracticeState state = Derby();
        var popup = NewPopup();
        popup.Setup(EventMinigameType.HomerunDerby, false, false);
        MiniGameResultBonusBalloon balloon = Get<MiniGameResultBonusBalloon>(popup, "_bonusBalloon");
        popup.ShowCompleteButtons(false, true, false, 10, null);
        // With no cheer or bonus set, the balloon stays hidden.
        Assert.False(balloon.gameObject.activeSelf);
        // An expired cheer is no boost.
        state.teamEventCheer = new TeamEventCheerDetailData { bonusRate = 20, expiredAt = DateTimeUtil.Now.AddSeconds(-1) };
        state.userEventCheer = new UserEventCheerDetailData { bonusRate = 10, expiredAt = DateTimeUtil.Now.AddMinutes(5) };
        popup.ShowCompleteButtons(false, true, false, 10, null);
        // One boost row gives a balloon height of 78, and two rows give 134.
        Has(popup, "_bonusBalloon", "_userCheer at (0, -26, 0)\n_bonus label \"Your cheer +10%\"\n_remainTime label \"00:05:00 left\"", "_cheer [inactive]", "size 0x78");

        state.teamEventCheer.expiredAt = DateTimeUtil.Now.AddSeconds(0.3);
        state.userEventCheer = null;
        state.uniqueBonusExpiredAt = DateTimeUtil.Now.AddSeconds(1.5);
        state.uniqueBonusValue = 15;
        popup.ShowCompleteButtons(false, true, false, 10, null);
        Has(popup, "_bonusBalloon", "_userCheer [inactive]", "_cheer at (0, -26, 0)\n_bonus label \"Team cheer +20%\"", "_unique at (0, 31, 0)\n_bonus label \"Festival bonus +15%\"", "size 0x134");
        // The team cheer runs out first, at 0.3 s, while the unique bonus (1.5 s) keeps the
        // balloon shown. The balloon hides only once both have expired, and the unique row then
        // reads 00:00:00.
        TestHost.Until(() => Part(popup, "_cheer").Contains("00:00:00 left"), 5f);
        Assert.True(balloon.gameObject.activeSelf);
        TestHost.Until(() => !balloon.gameObject.activeSelf, 5f);
        Has(popup, "_unique", "00:00:00 left");
    }
}
