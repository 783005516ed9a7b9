/*
 * Exercises the tutorial service against the test server after a fresh start and a login. Each
 * test checks two things: the client state the service keeps, such as FirstTutorialState and the
 * user-data singleton, and the requests the server logged. Call turns a callback-style service
 * call into a blocking one by running frames until it succeeds or fails, and CallCount counts the
 * logged requests to one path. The tests follow the tutorial in order: choosing avatar, position
 * and names; loading the tutorial data and gacha item; passing check points with challenge tokens;
 * playing the first game from a template; and the extension tutorial.
 */
using System;
using System.IO;
using System.Linq;
using Beltelio.Util;
using Obtero.Const;
using Obtero.Models.Data;
using Obtero.Models.State;
using Obtero.Service;
using UnityEngine;
using Xunit;

public class TutorialServiceTests
{
    private readonly TutorialService _service = TutorialServiceGenerated.New();

    public TutorialServiceTests()
    {
        // Every test starts logged in as the server's only user on a clean device.
        TestHost.Fresh();
        TestHost.Login();
    }

    /// <summary>Starts a call and runs frames until it succeeds (null) or fails (its metadata).</summary>
    private static Metadata Call(Action<Action, AbstractService.OnFailure> start)
    {
        bool done = false;
        Metadata failure = null;
        // A success returns null, so tests can use Assert.Null; a failure returns its metadata so
        // the error id can be checked.
        start(() => done = true, meta => failure = meta);
        TestHost.Until(() => done || failure != null);
        return failure;
    }

    private FirstTutorialState State
    {
        get { return _service.GetFirstTutorialState(); }
    }

    private int CallCount(string path)
    {
        // The path is matched together with the "?" that follows it, so CallCount("challenge")
        // counts "challenge?…" requests but not longer paths that merely begin with that word.
        return TestHost.server.calls.Count(c => c.StartsWith(path + "?"));
    }

    /// <summary>
    /// The position goes into state first because the tutorial data request takes only the avatar
    /// id; the position is read from state, as the positionType checks in the tests below show.
    /// </summary>
    private void TutorialJson(FieldingPositionType position, int avatarId)
    {
        _service.SetPosition(position);
        Assert.Null(Call((ok, fail) => _service.TutorialJson(avatarId, () => ok(), fail)));
    }

    [Fact]
    public void ChoosingAvatarPositionAndNames()
    {
        // Master data supplies avatars 1 to 3, so index 1 is avatar 2.
        Assert.Equal(new[] { 1, 2, 3 }, _service.GetAvatars().Select(a => a.id));
        _service.SetAvatar(_service.GetAvatars()[1]);
        _service.SetPosition(FieldingPositionType.Shortstop);
        Assert.Equal(2, State.avatar.id);
        Assert.Equal(FieldingPositionType.Shortstop, State.positionType);

        Assert.Null(Call((ok, fail) => _service.SetUserName("Taro", () => ok(), fail)));
        Assert.Null(Call((ok, fail) => _service.SetPlayerName("Jiro", () => ok(), fail)));
        Assert.Equal("Taro", State.userName);
        Assert.Equal("Jiro", State.playerName);

        // A refused name leaves the one chosen before.
        Metadata empty = Call((ok, fail) => _service.SetUserName(" ", () => ok(), fail));
        // Neither refused name is stored; both come back with the server's ERROR_INVALID_NAME id.
        Metadata tooLong = Call((ok, fail) => _service.SetPlayerName("Jiro-Jiro-Jiro", () => ok(), fail));
        Assert.Equal(GameServer.Server.ERROR_INVALID_NAME, empty.error.id);
        Assert.Equal(GameServer.Server.ERROR_INVALID_NAME, tooLong.error.id);
        Assert.Equal("Taro", State.userName);
        Assert.Equal("Jiro", State.playerName);
        // Four check_name requests are logged: each accepted name and each refused name reached
        // the server.
        Assert.Equal(4, CallCount("player/check_name"));
    }

    [Fact]
    public void TutorialJsonSetsPlayerItemsAndStateForTheGachaAndPractice()
    {
        // The response fills in the main player, the items, the equipment set and the tutorial
        // state checked below.
        TutorialJson(FieldingPositionType.Catcher, 3);

        PlayerLargeData player = MyUserData.Instance.mainPlayer;
        Assert.Equal(TestHost.server.users.Single().players[0].id, player.id);
        Assert.Single(MyUserData.Instance.players);
        Assert.Equal(3, player.avatarId);
        Assert.Equal((int)FieldingPositionType.Catcher, player.positionType);

        var items = MyUserData.Instance.userGameItems;
        // The items keep the server's order: three equipped items at priority 1, then the
        // unequipped 10002, which is the gacha item.
        Assert.Equal(new[] { 20001, 30001, 40001, 10002 }, items.Select(i => i.gameItemId));
        Assert.Equal(new[] { true, true, true, false }, items.Select(i => i.isEquipped));
        Assert.Equal(new[] { 1, 1, 1, 0 }, items.Select(i => i.priority));
        Assert.Equal(5, items[3].abilities["power"]);
        Assert.Equal(2, items[0].abilities["defense"]);
        UserGameItemEquipmentSetData set = MyUserData.Instance.gameItemEquipmentSets.Single();
        Assert.Equal("Set 1", set.name);
        Assert.True(set.isEquipped);
        Assert.Empty(set.userItems);

        Assert.Equal(3, State.practiceInfo.practice.diceCount);
        Assert.Equal(2, State.storyInfo.Count);
        Assert.Equal(1, State.collection.id);
        Assert.Equal(101, State.collectionItem.itemId);
        Assert.Equal(11, State.collectionTask.id);
        Assert.NotNull(State.collectionTaskIncentive);
        Assert.Equal(2, State.afterPlayer.rank);
        Assert.Equal((int)FieldingPositionType.Catcher, State.afterPlayer.positionType);

        UserGameItemLargeData gacha = _service.GetGachaUserGameItem();
        // The gacha item is the very object in the user's item list, so equipping it changes that
        // list entry directly.
        Assert.Same(items[3], gacha);
        Assert.Equal(501, gacha.activeSkillId);

        // Equipping sets the main priority and puts 10002 in the bat slot; the glove stays 20001.
        _service.EquipGachaItem();
        Assert.True(gacha.isEquipped);
        Assert.Equal(UserGameItemLargeData.mainEquipItemPriority, gacha.priority);
        Assert.Equal(10002, player.equippedItem.bat);
        Assert.Equal(20001, player.equippedItem.glove);

        // CommonScene starts the practice through the generated base.
        TutorialServiceGenerated.New().PracticePrepairStart();
        // The practice service sees the same player and afterPlayer objects the tutorial set,
        // starts with the tutorial's 3 dice, and has no stopped square yet.
        PracticeState practice = PracticeServiceGenerated.New().GetState();
        Assert.Same(player, practice.player);
        Assert.Equal(4, practice.squareDataList.Count);
        Assert.Equal(new[] { 1, 2, 1 }, practice.nextDotsList);
        Assert.Equal(3, practice.remainDiceCount);
        Assert.Equal(0, practice.lastStoppedSquareIndex);
        Assert.Same(State.afterPlayer, practice.afterPlayer);
        Assert.Empty(practice.pairTrainingPlayers);
    }

    [Fact]
    public void CheckPointsAreSentOnceWithTheChallengesResponse()
    {
        // The server stores these check points per device uuid, while PassCheckPointUser below
        // stores them per user id.
        string uuid = RegisterService.New().GetUuid();
        Assert.Null(Call((ok, fail) => _service.PassCheckPoint(TutorialService.CheckPoint.RegisterAvatar, () => ok(), fail)));
        Assert.Null(Call((ok, fail) => _service.PassCheckPoint(TutorialService.CheckPoint.RegisterPosition, () => ok(), fail)));
        // RegisterAvatar and RegisterPosition go out as 1 and 2, in the order they were passed.
        Assert.Equal(new[] { 1, 2 }, TestHost.server.checkPoints[uuid]);
        Assert.Equal(new[] { 1, 2 }, State.passedCheckPoints);
        Assert.Contains("event: Tutorial/2/Pass/1", GoogleAnalyticsManager.Instance.analytics.hits);
        // One challenge serves both.
        Assert.Equal(1, CallCount("challenge"));

        // A check point already passed sends nothing and still succeeds.
        int calls = TestHost.server.calls.Count;
        // Check point 1 is already in passedCheckPoints, so no request is made and the logged call
        // count stays the same.
        Assert.Null(Call((ok, fail) => _service.PassCheckPoint(TutorialService.CheckPoint.RegisterAvatar, () => ok(), fail)));
        Assert.Equal(calls, TestHost.server.calls.Count);

        Assert.Null(Call((ok, fail) => _service.PassCheckPointUser(TutorialService.CheckPoint.GameResult, () => ok(), fail)));
        // GameResult lands in the per-user list as 19.
        Assert.Equal(new[] { 19 }, TestHost.server.userCheckPoints[MyUserData.Instance.id]);
    }

    [Fact]
    public void AFailedChallengeIsDroppedAndOnly1017IsRetried()
    {
        // A challenge the server never gave is answered 1017; a new one is fetched and the check point sent again.
        State.challenge = "0123456789abcdef";
        Assert.Null(Call((ok, fail) => _service.PassCheckPoint(TutorialService.CheckPoint.Dream, () => ok(), fail)));
        // Trace: the first send is refused with 1017, one challenge request fetches a new token,
        // and the second send succeeds, so Dream (3) is recorded.
        Assert.Equal(2, CallCount("tutorial/pass_check_point"));
        Assert.Equal(1, CallCount("challenge"));
        Assert.NotEqual("0123456789abcdef", State.challenge);
        Assert.Equal(new[] { 3 }, State.passedCheckPoints);

        // Any other failure goes to the caller, and the next attempt fetches a new challenge.
        TestHost.server.brokenReplies.Add("tutorial/pass_check_point");
        // A broken reply comes back as InvalidData and is not retried, so it adds only one send (3
        // in total).
        Metadata failure = Call((ok, fail) => _service.PassCheckPoint(TutorialService.CheckPoint.Practice, () => ok(), fail));
        Assert.Equal(ErrorData.ErrorId.InvalidData, failure.error.errorId);
        // The challenge is cleared after that failure, so the next pass fetches a new one and the
        // challenge requests reach 2.
        Assert.Null(State.challenge);
        Assert.Equal(3, CallCount("tutorial/pass_check_point"));
        TestHost.server.brokenReplies.Clear();
        Assert.Null(Call((ok, fail) => _service.PassCheckPoint(TutorialService.CheckPoint.Practice, () => ok(), fail)));
        Assert.Equal(2, CallCount("challenge"));
        Assert.Equal(new[] { 3, 6 }, State.passedCheckPoints);

        // A server that keeps answering 1017 gets three sends, the retries with new challenges, then the caller gets the failure.
        TestHost.server.failures["tutorial/pass_check_point"] = GameServer.Server.ERROR_CHALLENGE;
        // Trace: send 5 uses the challenge left by the last success. Each 1017 then fetches a new
        // challenge (requests 3 and 4) for sends 6 and 7, and the third 1017 is passed to the
        // caller.
        failure = Call((ok, fail) => _service.PassCheckPoint(TutorialService.CheckPoint.AssetBundle, () => ok(), fail));
        Assert.Equal(GameServer.Server.ERROR_CHALLENGE, failure.error.id);
        Assert.Equal(7, CallCount("tutorial/pass_check_point"));
        Assert.Equal(4, CallCount("challenge"));
    }

    [Fact]
    public void TheFirstGameIsPlayedFromTheTemplateFilledWithTheUsersValues()
    {
        // The template game needs the tutorial data, the equipped gacha item and a team, so all
        // three are set up first.
        TutorialJson(FieldingPositionType.Shortstop, 1);
        _service.EquipGachaItem();
        // As joining a team does.
        MyUserData.Instance.team = new TeamLargeData { id = 77, name = "Minami High", shortName = "Minami", prefecture = 27, blockId = 5 };
        // The filled-in game is saved at this path; TutorialGameJson creates the file only on
        // success, and CompleteFirstTimeGame deletes it.
        string saved = Path.Combine(Application.persistentDataPath, "tutorialGame.json");

        Assert.Null(Call((ok, fail) => _service.TutorialTeamSelectJson(1, () => ok(), fail)));
        Assert.Single(_service.GetSelectTeamTutorialState().storyInfo);

        // A skill that master data lacks fails the game data before anything is saved.
        GameState gameState = GameServiceGenerated.New().GetState();
        // Skill 999 is not in master data, so TutorialGameJson fails with InvalidData and writes
        // no file.
        gameState.tutorialFirstGameInfoData = new TutorialFirstGameInfoData { skillId = 999 };
        Metadata noSkill = Call((ok, fail) => _service.TutorialGameJson(FieldingPositionType.Shortstop, () => ok(), fail));
        Assert.Equal(ErrorData.ErrorId.InvalidData, noSkill.error.errorId);
        Assert.False(File.Exists(saved));

        // TutorialGameConstJson replaces the info with the template's, which gives skill 501;
        // after that the game data builds and is saved.
        Assert.Null(Call((ok, fail) => _service.TutorialGameConstJson(() => ok(), fail)));
        Assert.Equal(501, gameState.tutorialFirstGameInfoData.skillId);
        Assert.Null(Call((ok, fail) => _service.TutorialGameJson(FieldingPositionType.Shortstop, () => ok(), fail)));
        Assert.True(File.Exists(saved));

        _service.GamePlayingInfo();
        _service.GameList();
        _service.GameTeams();
        _service.GameInnings();
        GameState.GameDetailData detail = GameServiceGenerated.New().GetSelectedGameDetail();
        // After the four calls above, the selected detail holds the template game and its two
        // innings.
        Assert.Equal(-1, detail.data.id);
        Assert.Equal(-1, gameState.games.Single().id);
        Assert.Equal(2, detail.innings.Count);

        GameTeamData mine = detail.teams[0];
        // The L suffix matters: object arrays compare boxed values, and a boxed int never equals a
        // boxed long, so the team id has to be written as a long.
        Assert.Equal(new object[] { 77L, "Minami High", "Minami", 27, 5 }, new object[] { mine.team.id, mine.team.name, mine.team.shortName, mine.team.prefecture, mine.team.blockId });
        PlayerLargeData me = mine.players[0];
        Assert.Equal(new object[] { MyUserData.Instance.playerId, MyUserData.Instance.id, "Rookie", 1, (int)FieldingPositionType.Shortstop, 1 }, new object[] { me.id, me.userId, me.name, me.avatarId, me.positionType, me.rank });
        // The equipment is taken from the user's items after EquipGachaItem: bat 10002, and the
        // cap slot is empty.
        Assert.Equal(new int?[] { 10002, null, 20001, 30001, 40001 }, new[] { me.equippedItem.bat, me.equippedItem.cap, me.equippedItem.glove, me.equippedItem.spike, me.equippedItem.uniform });
        // The user's player plays short instead of the team-mate there.
        Assert.Equal(9, mine.players.Count);
        // Only one shortstop remains among the nine players, which shows the user's player
        // replaced the template's shortstop rather than being added beside them.
        Assert.Single(mine.players, p => p.positionType == (int)FieldingPositionType.Shortstop);
        TeamLargeData vs = detail.teams[1].team;
        Assert.Equal(new object[] { -1L, "Kita High", "Kita", 13, 3 }, new object[] { vs.id, vs.name, vs.shortName, vs.prefecture, vs.blockId });

        // The yell count, stamina and skill come from the template, and there is no yell time yet.
        Assert.Equal(12, _service.GameYell().yellCount);
        Assert.Equal(DateTimeUtil.Null, detail.yelledAt);
        Assert.Equal(175, _service.GameSetSkill().stamina);
        Assert.Equal(501, detail.setSkill.skillId);

        _service.GameDTUpdateYell();
        _service.GameDTUpdateSkill();
        _service.GameDTUpdateChange();
        // Each update appends one timeline message, in this order, with the team, player and
        // opponent names filled in, and every message gets a real timestamp.
        Assert.Equal(new[] { "The stands cheer for Minami!", "Rookie gets ready.", "Minami wins against Kita!" }, detail.timelines.Select(t => t.message));
        Assert.DoesNotContain(detail.timelines, t => t.createdAt == DateTimeUtil.Null);

        _service.GameFooterInfo();
        Assert.NotNull(MyUserData.Instance.footerInfo);
        Assert.Equal(2, _service.GameStoryData().stories.Count);

        // Completing the game moves both the client and the server to tutorial phase 1, deletes
        // the saved game file and sends a "3103" message that includes the user id.
        Assert.Null(Call((ok, fail) => _service.CompleteFirstTimeGame(() => ok(), fail)));
        Assert.Equal(1, MyUserData.Instance.userTutorialPhase.tutorialPhaseId);
        Assert.Equal(1, TestHost.server.users.Single().tutorialPhaseId);
        Assert.False(File.Exists(saved));
        Assert.Equal("3103 " + MyUserData.Instance.id, FoxManager.Instance.sent.Last());
    }

    [Fact]
    public void TheExtensionTutorialPicksAFullyTrainedItemWithAFreeSlot()
    {
        // Items are added on the server and then pulled in with Userinfo, because the service
        // chooses from the user's local item list.
        GameServer.User user = TestHost.server.users.Single();
        user.gameItems.Add(new GameServer.GameItem { id = 1, gameItemId = 10001, experiencePoint = 99 });
        user.gameItems.Add(new GameServer.GameItem { id = 2, gameItemId = 10002, experiencePoint = 200, extension = 2 });
        Assert.Null(Call((ok, fail) => UserServiceGenerated.New().Userinfo(meta => ok(), fail)));
        // Neither item is chosen: one has 99 experience points, and the other has 200 but already
        // has extension 2.
        Assert.Null(_service.GetUserGameItemForExtension());

        user.gameItems.Add(new GameServer.GameItem { id = 3, gameItemId = 20001, experiencePoint = 120 });
        Assert.Null(Call((ok, fail) => UserServiceGenerated.New().Userinfo(meta => ok(), fail)));
        // Item 3, with 120 points and no extension, is chosen.
        Assert.Equal(3, _service.GetUserGameItemForExtension().id);

        Assert.Null(Call((ok, fail) => _service.TutorialExtensionJson(() => ok(), fail)));
        // The extension tutorial data then loads with a single story entry.
        Assert.Single(_service.GetExtensionTutorialState().storyInfo);
    }
}
