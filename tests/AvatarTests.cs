/*
 * Tests the avatar animation components and the render manager's off-screen rendering, with the
 * frame loop run by hand through FrameDriver. Each test builds avatars from prefabs or asks the
 * shared RenderManager for a render, then waits with TestHost.Until or a fixed count of frames. A
 * frame hook records the render camera's target texture and a text dump of the render panel on
 * every frame in which the camera is drawing, and the tests assert on the last of these.
 * Console.Error is redirected for the test's lifetime, so logged errors can be checked as text.
 * Pauses and resumes go through FrameDriver to check what survives them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Obtero.Assets;
using Obtero.Models.Data;
using SmoothMoves;
using UnityEngine;
using Xunit;

public class AvatarTests : IDisposable
{
    /// <summary>
    /// Resources path prefix for the player part textures that the RenderAvatars test loads one by
    /// one.
    /// </summary>
    private const string PlayerRoot = "Textures/AvatarAnimation/PlayerAvatarAnimation/";
    /// <summary>
    /// The eight part names of the player mob atlas, in cell order: index i sits in column i % 2
    /// and row i / 2 of Atlas, so back_cap, index 7, is in column 1, row 3.
    /// </summary>
    private static readonly string[] PlayerTextures = { "front_head", "front_face_01", "front_face_02", "front_face_03", "front_face_04", "front_face_05", "front_cap", "back_cap" };

    private readonly RenderManager _manager;
    private readonly Camera _camera;
    /// <summary>
    /// Record appends to this list and to _targets together, one entry each per recorded frame, so
    /// their last entries always belong to the same frame.
    /// </summary>
    private readonly List<string> _rendered = new List<string>();
    private readonly List<RenderTexture> _targets = new List<RenderTexture>();
    /// <summary>
    /// Receives everything written to Console.Error while the test runs; the tests search it for
    /// logged errors, and an empty string means nothing was logged.
    /// </summary>
    private readonly StringWriter _errors = new StringWriter();
    /// <summary>
    /// Captured before the redirect so Dispose can put it back, and later tests and the runner then
    /// write to the real stream again.
    /// </summary>
    private readonly TextWriter _stderr = Console.Error;

    /// <summary>The scene's render manager (as Unity loads it); each frame the camera draws, what the render panel shows.</summary>
    public AvatarTests()
    {
        // The ApplicationManager is built but not kept, because the pause test reaches it through
        // ApplicationManager.Instance.
        TestHost.Fresh();
        PrefabBuilder.Build<ApplicationManager>();
        _manager = PrefabBuilder.Build<RenderManager>();
        // Found by child name; Record reads its active flag and target texture on every frame to
        // tell when a render is under way.
        _camera = _manager.transform.Find("_renderCamera").GetComponent<Camera>();
        // onFrame is reached through the type and is shared by every test instance, so Dispose
        // must remove the hook, or a finished test would keep recording into its own lists.
        FrameDriver.onFrame += Record;
        Console.SetError(_errors);
    }

    public void Dispose()
    {
        FrameDriver.onFrame -= Record;
        Console.SetError(_stderr);
    }

    private void Record()
    {
        // An idle camera adds nothing here. That is why an avatar set up from its prefab atlas
        // alone leaves _targets empty.
        if (_camera.gameObject.activeSelf && _camera.targetTexture != null)
        {
            _targets.Add(_camera.targetTexture);
            _rendered.Add(ScreenDump.Dump(_manager.transform.Find("_renderPanel").gameObject));
        }
    }

    /// <summary>An atlas of two columns and four rows of cells (16x8 pixels on a 32x32 texture).</summary>
    private static TextureAtlas Atlas(string name, string texturePath, params string[] textureNames)
    {
        var atlas = new TextureAtlas { name = name };
        // A null path leaves the material without a texture, for atlases whose art the test never
        // draws.
        atlas.material.mainTexture = texturePath == null ? null : Resources.Load<Texture2D>(texturePath);
        for (int i = 0; i < textureNames.Length; i++)
        {
            atlas.textureNames.Add(textureNames[i]);
            // Column i % 2 gives x 0 or 0.5, and row i / 2 counts down from the top because UV y
            // grows upward: index 0 is at (0, 0.75), index 3 at (0.5, 0.5) and index 7 at (0.5,
            // 0). A ninth name would get y -0.25, outside the texture.
            atlas.uvs.Add(new Rect((i % 2) * 0.5f, 0.75f - (i / 2) * 0.25f, 0.5f, 0.25f));
        }
        return atlas;
    }

    /// <summary>An avatar as its prefab is loaded: a BoneAnimation with these atlases and bones.</summary>
    private static T Avatar<T>(TextureAtlas[] atlases, params string[] bones) where T : BaseAvatarAnimation
    {
        T avatar = PrefabBuilder.Build<T>();
        avatar.boneAnimation.textureAtlases.AddRange(atlases);
        foreach (string bone in bones)
        {
            // Each extra bone is an empty child of the BoneAnimation named after the bone; the
            // first test reads CapEmblem's scale back through GetBoneTransform.
            new GameObject(bone).transform.SetParent(avatar.boneAnimation.transform, false);
        }
        return avatar;
    }

    private static PlayerAvatarAnimation Player()
    {
        // The mob atlas loads the blue helmet's texture, and the game atlas has no texture, only
        // cell names for the helmets. CapEmblem is the bone that the first test mirrors and hides.
        return Avatar<PlayerAvatarAnimation>(new[]
        {
            Atlas("PlayerAvatarMob", PlayerAvatarAnimation.GetAtlasPath(PlayerAvatarAnimation.HelmetColor.Blue), PlayerTextures),
            Atlas("PlayerAvatarGame", null, "front_helmet", "back_helmet", "front_helmet_red", "back_helmet_red"),
        }, "CapEmblem");
    }

    private static string Cap(BaseAvatarAnimation avatar, string texture)
    {
        // Returns what the Cap bone shows in place of the given mob-atlas texture, as
        // "atlas/texture", for example PlayerAvatarGame/front_helmet once a helmet is worn.
        return avatar.boneAnimation.GetBoneTexture("Cap", "PlayerAvatarMob", texture);
    }

    [Fact]
    public void PlayerAvatarRendersItsPartsAndWearsItsCapHelmetAndColour()
    {
        PlayerAvatarAnimation player = Player();
        // _boneOffset is private, so it is set through reflection. (0, 4, 0) is the position the
        // Stand check below expects and the offset Swing skips.
        typeof(BaseAvatarAnimation).GetField("_boneOffset", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, new Vector3(0f, 4f, 0f));
        player.color = new Color(1f, 0f, 0f);
        bool done = false;
        // SetUp finishes through its callback, so the test waits on done. The frame checks below
        // expect head and back-cap textures named after avatarId 1 and capId 70001.
        player.SetUp(new PlayerAvatarAnimationData { avatarId = 1, capId = 70001, emblemId = 110001 }, () => done = true);
        TestHost.Until(() => done);

        // Each part at its cell of the atlas, drawn into a texture of the atlas texture's size.
        string frame = _rendered.Last();
        Assert.Contains("_renderPanel at (-16, 16, 0)", frame);
        Assert.Contains("_uiTexturePrefab texture front_head_001 16x8 size 16x8", frame);
        // back_cap is index 7, in column 1 and row 3, and each cell is 16x8 pixels, so it is
        // expected at (1 × 16, -3 × 8) = (16, -24).
        Assert.Contains("at (16, -24, 0) texture back_cap_70001 16x8", frame);
        // One line for each entry of PlayerTextures: all eight parts are drawn, and none of them
        // twice.
        Assert.Equal(8, frame.Split('\n').Count(l => l.Contains("16x8")));
        BoneAnimation ba = player.boneAnimation;
        // The texture the camera rendered into becomes the avatar's material texture, at the
        // 32-pixel width of the atlas texture.
        Assert.Same(_targets.Last(), ba.materials[0].mainTexture);
        Assert.Equal(32, ba.materials[0].mainTexture.width);
        Assert.Equal("", _errors.ToString());

        // A game cap hides the hair top and shows the emblem; the colour is on the mesh from the start.
        Assert.True(ba.IsBoneHidden("HairTop"));
        Assert.False(ba.IsBoneHidden("CapEmblem"));
        Assert.Equal(new Color(1f, 0f, 0f), ba.meshColor);
        player.wearHelmet = true;
        // Wearing a helmet sends the cap cells to the game atlas and hides the emblem. The red
        // colour then picks the _red cells, for back and front alike.
        Assert.Equal("PlayerAvatarGame/front_helmet", Cap(player, "front_cap"));
        Assert.True(ba.IsBoneHidden("CapEmblem"));
        player.helmetColor = PlayerAvatarAnimation.HelmetColor.Red;
        Assert.Equal("PlayerAvatarGame/back_helmet_red", Cap(player, "back_cap"));

        // Facing left mirrors the figure but not the emblem; swings skip the bone offset.
        player.Play(PlayerAvatarAnimation.AnimationName.Swing, BaseAvatarAnimation.Direction.Left);
        Assert.Equal("Swing", ba.clipName);
        // The figure's x scale becomes -1 and the emblem's own scale is -1 too, so on screen the
        // emblem is -1 × -1 = 1, not mirrored.
        Assert.Equal(-1f, ba.transform.localScale.x);
        Assert.Equal(-1f, ba.GetBoneTransform("CapEmblem").localScale.x);
        Assert.Equal(Vector3.zero, ba.transform.localPosition);
        player.Play(PlayerAvatarAnimation.AnimationName.Stand, BaseAvatarAnimation.Direction.Right);
        Assert.Equal(new Vector3(0f, 4f, 0f), ba.transform.localPosition);
        Assert.Equal(1f, ba.GetBoneTransform("CapEmblem").localScale.x);
        Assert.Equal("PlayerAvatarGame/front_helmet_red", Cap(player, "front_cap"));
        // Zero comes last so the loop also shows that the clip goes back to Stand after a stamina
        // clip.
        foreach (var stamina in new[] { Tuple.Create(1, "Faint"), Tuple.Create(2, "Exhausted"), Tuple.Create(3, "Tired"), Tuple.Create(0, "Stand") })
        {
            player.PlayStaminaAnimation(stamina.Item1);
            Assert.Equal(stamina.Item2, ba.clipName);
        }

        // Release: the cap and the atlas's own material come back, the rendered texture is destroyed.
        Texture rendered = ba.materials[0].mainTexture;
        player.Release();
        FrameDriver.RunFrame();
        Assert.Equal("PlayerAvatarMob/front_cap", Cap(player, "front_cap"));
        Assert.Same(ba.textureAtlases[0].material, ba.materials[0]);
        // Unity's overloaded == reports a destroyed object as null while the reference is still
        // set, so Assert.Null could not see the destruction.
        Assert.True(rendered == null);
        Assert.Null(player.data);
    }

    [Fact]
    public void PlayerAvatarWithoutDataLoadsTheMobAtlasOfItsHelmetColourAndPausesOnRequest()
    {
        PlayerAvatarAnimation player = Player();
        player.helmetColor = PlayerAvatarAnimation.HelmetColor.Red;
        bool done = false;
        player.SetUp(null, () => done = true);
        TestHost.Until(() => done);
        Assert.Equal("PlayerAvatarMobRed", player.boneAnimation.materials[0].mainTexture.name);
        // Record added nothing, so no off-screen render took place without data.
        Assert.Empty(_targets);

        player.PlayThenPause(PlayerAvatarAnimation.AnimationName.Joy);
        // Three frames let the requested clip start and then pause.
        FrameDriver.RunFrames(3);
        Assert.Equal("Joy", player.boneAnimation.clipName);
        Assert.False(player.boneAnimation.isPlaying);

        // Asked while inactive, the mob atlas still loads, and the pause is done with Stand once the avatar starts.
        PlayerAvatarAnimation idle = Player();
        idle.gameObject.SetActive(false);
        idle.helmetColor = PlayerAvatarAnimation.HelmetColor.Red;
        done = false;
        idle.SetUp(null, () => done = true);
        TestHost.Until(() => done);
        Assert.Equal("PlayerAvatarMobRed", idle.boneAnimation.materials[0].mainTexture.name);
        idle.PlayThenPause(PlayerAvatarAnimation.AnimationName.Swing);
        FrameDriver.RunFrames(3);
        // While the avatar is inactive, no clip has started at all.
        Assert.Null(idle.boneAnimation.clipName);
        idle.gameObject.SetActive(true);
        FrameDriver.RunFrames(4);
        Assert.Equal("Stand", idle.boneAnimation.clipName);
        Assert.False(idle.boneAnimation.isPlaying);
    }

    [Fact]
    public void CutieAvatarLoadsItsAtlasKeepsItsColourAndBlinksWithANormalFace()
    {
        // Five names fill rows 0 to 2. front_face_09 has no cell here, yet reading it below still
        // gives a name, CutieAvatar/front_face_09, while the eyes are open.
        var cutie = Avatar<CutieAvatarAnimation>(new[] { Atlas("CutieAvatar", null, "front_face_01", "front_face_02", "front_face_03", "front_face_17", "front_face_18") });
        cutie.color = new Color(0f, 0f, 1f);
        bool done = false;
        cutie.SetUp(new CutieAvatarAnimationData { cutieId = 1 }, () => done = true);
        TestHost.Until(() => done);
        BoneAnimation ba = cutie.boneAnimation;
        // cutieId 1 gives the texture name cutieavatar_001.
        Assert.Equal("cutieavatar_001", ba.materials[0].mainTexture.name);

        // Two clip changes in a row: the colour set before SetUp must still be on the mesh
        // afterwards, with updateColors on.
        cutie.Play(CutieAvatarAnimation.AnimationName.Stand);
        cutie.Play(CutieAvatarAnimation.AnimationName.Run);
        Assert.Equal(new Color(0f, 0f, 1f), ba.meshColor);
        Assert.True(ba.updateColors);

        Func<string> eyes = () => ba.GetBoneTexture("Face", "CutieAvatar", "front_face_01");
        var seen = new HashSet<string>();
        // 600 frames, sampled after each one, are taken as enough to see a blink. The set keeps
        // each distinct pair of eye and second face texture.
        for (int i = 0; i < 600; i++)
        {
            FrameDriver.RunFrame();
            seen.Add(eyes() + " " + ba.GetBoneTexture("Face", "CutieAvatar", "front_face_09"));
        }
        // Exactly two states are expected: eyes open, with both textures unswapped, and a blink,
        // where front_face_01 shows front_face_02 and front_face_09 shows front_face_18.
        Assert.Equal(new[] { "CutieAvatar/front_face_01 CutieAvatar/front_face_09", "CutieAvatar/front_face_02 CutieAvatar/front_face_18" }, seen.OrderBy(s => s));

        cutie.face = BaseAvatarAnimation.Face.Joy;
        seen.Clear();
        for (int i = 0; i < 600; i++)
        {
            FrameDriver.RunFrame();
            seen.Add(eyes());
        }
        // With the Joy face, only front_face_03 appears in all 600 frames, so the avatar does not
        // blink.
        Assert.Equal(new[] { "CutieAvatar/front_face_03" }, seen);

        // No data: the callback runs at once.
        done = false;
        // SetUp with null calls back before it returns, so this case needs no wait.
        cutie.SetUp(null, () => done = true);
        Assert.True(done);
    }

    [Fact]
    public void NpcAvatarLoadsItsCostumeAtlasAndTellsItsAnimationAndBack()
    {
        // hasBack set in the data is expected on the avatar, and npcId 1 gives the texture name
        // npc_001.
        var npc = Avatar<NpcAvatarAnimation>(new[] { Atlas("NpcAvatar", null, "front_face_01", "front_face_02") });
        bool done = false;
        npc.SetUp(new NpcAvatarAnimationData { npcId = 1, hasBack = true }, () => done = true);
        TestHost.Until(() => done);
        Assert.Equal("npc_001", npc.boneAnimation.materials[0].mainTexture.name);
        Assert.True(npc.hasBack);

        done = false;
        // SchoolUniform switches to the npc_school_ texture. hasBack stays at its default here,
        // and the avatar follows it to false.
        npc.SetUp(new NpcAvatarAnimationData { npcId = 1, costumeType = NpcAvatarAnimationData.CostumeType.SchoolUniform }, () => done = true);
        TestHost.Until(() => done);
        Assert.Equal("npc_school_001", npc.boneAnimation.materials[0].mainTexture.name);
        Assert.False(npc.hasBack);

        npc.Play(NpcAvatarAnimation.AnimationName.Stand);
        npc.Play(NpcAvatarAnimation.AnimationName.Run, BaseAvatarAnimation.Direction.Left);
        // currentAnimation is expected to stay Stand even though the clip playing is Run.
        Assert.Equal(NpcAvatarAnimation.AnimationName.Stand, npc.currentAnimation);
        Assert.Equal("Run", npc.boneAnimation.clipName);
    }

    [Fact]
    public void MobAvatarDoesNotBlinkAndShowsHiddenBonesAgainOnRelease()
    {
        // Built without SetUp; CatcherWait plays straight from the prefab atlas.
        var mob = Avatar<MobAvatarAnimation>(new[] { Atlas("MobAvatar", null, "front_face_01", "front_face_02") });
        mob.Play(MobAvatarAnimation.AnimationName.CatcherWait);
        mob.HideBone("Mask");
        // The same bone is hidden twice, and a single Release below still shows it again.
        mob.HideBone("Mask");
        for (int i = 0; i < 600; i++)
        {
            FrameDriver.RunFrame();
            // The face keeps front_face_01 on every frame, so the mob never swaps to a blink
            // texture.
            Assert.Equal("MobAvatar/front_face_01", mob.boneAnimation.GetBoneTexture("Face", "MobAvatar", "front_face_01"));
        }
        Assert.True(mob.boneAnimation.IsBoneHidden("Mask"));
        mob.Release();
        Assert.False(mob.boneAnimation.IsBoneHidden("Mask"));
    }

    [Fact]
    public void TriggerEventTagsCompareWithoutCase()
    {
        // Tags are compared with the enum name, ignoring case: hit equals Hit, HIT2 starts with
        // it, Hit2 does not equal it and Catch does not start with it.
        Assert.True(new UserTriggerEvent { tag = "hit" }.IsEquals(BaseAvatarAnimation.EventTag.Hit));
        Assert.False(new UserTriggerEvent { tag = "Hit2" }.IsEquals(BaseAvatarAnimation.EventTag.Hit));
        Assert.True(new UserTriggerEvent { tag = "HIT2" }.IsStartsWith(BaseAvatarAnimation.EventTag.Hit));
        Assert.False(new UserTriggerEvent { tag = "Catch" }.IsStartsWith(BaseAvatarAnimation.EventTag.Hit));
    }

    [Fact]
    public void RenderAvatarsSkipsAndLogsBadTexturesAndDestroysWhatAnAbortedRenderMade()
    {
        TextureAtlas atlas = Atlas("Parts", PlayerAvatarAnimation.GetAtlasPath(PlayerAvatarAnimation.HelmetColor.Blue), "front_head", "front_cap", "front_face_01");
        // The head cell is narrowed to 0.25 of the 32-pixel width, 8 pixels, while its texture is
        // 16x8. The render is expected to log a size error and skip the head.
        atlas.uvs[0] = new Rect(0f, 0.75f, 0.25f, 0.25f);
        // A function, so that each of the three renders gets its own dictionary and its own
        // loading items.
        Func<Dictionary<string, CommonLoadingItem<Texture2D>>> items = () => new Dictionary<string, CommonLoadingItem<Texture2D>>
        {
            { "front_head", CommonLoadingItem<Texture2D>.FromResourcesPath(PlayerRoot + "front/head/001/front_head_001") },
            { "front_cap", CommonLoadingItem<Texture2D>.FromResourcesPath(PlayerRoot + "front/cap/front_cap_70001") },
            { "front_face_01", CommonLoadingItem<Texture2D>.FromResourcesPath(PlayerRoot + "front/head/002/front_face_002_1") },
        };
        RenderTexture result = null;
        _manager.RenderAvatars(t => result = t, items(), atlas);
        TestHost.Until(() => result != null);
        Assert.Same(_targets.Last(), result);
        string frame = _rendered.Last();
        // front_cap is index 1, in column 1 and row 0, hence (16, 0).
        Assert.Contains("at (16, 0, 0) texture front_cap_70001 16x8", frame);
        Assert.DoesNotContain("front_head", frame);
        Assert.Contains("invalid texture size for front_head", _errors.ToString());
        Assert.Contains("no texture for front_face_01", _errors.ToString());

        // Paused while rendering: no callback, and the texture is destroyed; the next render calls back.
        result = null;
        _manager.RenderAvatars(t => result = t, items(), atlas);
        // Paused and resumed at once while the second render runs. The test expects no callback, a
        // second distinct target, and that target destroyed (checked with Unity's ==).
        FrameDriver.SendApplicationPause(true);
        FrameDriver.SendApplicationPause(false);
        FrameDriver.RunFrames(10);
        Assert.Null(result);
        Assert.Equal(2, _targets.Distinct().Count());
        Assert.True(_targets.Last() == null);
        // A render after the aborted one calls back as usual.
        _manager.RenderAvatars(t => result = t, items(), atlas);
        TestHost.Until(() => result != null);
    }

    private static PlayerAvatarAnimationData Face(int avatarId, int capId = 70000)
    {
        // capId defaults to 70000, which the no-cap case below uses; the emblem and glasses ids
        // are fixed.
        return new PlayerAvatarAnimationData { avatarId = avatarId, capId = capId, emblemId = 110001, glassesId = 80001 };
    }

    [Fact]
    public void RenderAvatarFacesSizesTheAtlasNamesItsSpritesAndGivesUpPast400Parts()
    {
        UIAtlas atlas = null;
        // 201 faces, ids 1 to 201, go past the atlas size limit: an error is logged and the
        // callback never runs.
        _manager.RenderAvatarFaces(a => atlas = a, Enumerable.Range(1, 201).Select(id => Face(id)).ToList());
        FrameDriver.RunFrames(5);
        Assert.Contains("atlas size limit", _errors.ToString());
        Assert.Null(atlas);

        // Two equal faces give a single set of sprites: six names, with no duplicates.
        _manager.RenderAvatarFaces(a => atlas = a, new List<PlayerAvatarAnimationData> { Face(1, 70001), Face(1, 70001) });
        TestHost.Until(() => atlas != null);
        // The layout below fills 200 by 200 pixels, and the texture is 256 on each side.
        Assert.Equal(256, atlas.spriteMaterial.mainTexture.width);
        Assert.Equal(256, atlas.spriteMaterial.mainTexture.height);
        // The 100-pixel head is at (0, 0), the four 50-pixel face sprites fill x 100 to 200 in two
        // columns of two, and the cap starts the next row at y 100, below the head.
        Assert.Equal(
            new[] { "head_1_cap 0,0 100", "face_1_80001_1 100,0 50", "face_1_80001_3 100,50 50", "face_1_80001_4 150,0 50", "face_1_80001_5 150,50 50", "cap_70001_110001 0,100 100" },
            atlas.spriteList.Select(s => s.name + " " + s.x + "," + s.y + " " + s.width));
        Assert.Contains("at (32, -117, 0) texture (none) size 25x25", _rendered.Last());

        // Without a cap the front hair (no art here) is drawn over the head.
        _manager.RenderAvatarFaces(a => atlas = a, new List<PlayerAvatarAnimationData> { Face(1) });
        // Waiting only until the camera turns active inspects the panel while the render is under
        // way.
        TestHost.Until(() => _camera.gameObject.activeSelf);
        Transform panel = _manager.transform.Find("_renderPanel");
        // Only the active cells at the panel origin are taken: the head and what is drawn with it.
        var cell = Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).GetComponent<UITexture>()).Where(t => t.gameObject.activeSelf && t.transform.localPosition == Vector3.zero).ToList();
        // A higher depth draws on top, so the untextured hair cell must sit above the head.
        Assert.True(cell.Single(t => t.mainTexture == null).depth > cell.Single(t => t.mainTexture != null && t.mainTexture.name == "front_head_001").depth);
    }

    [Fact]
    public void APauseDropsTheFaceAtlasWhichIsRebuiltOnResumeAndTexturesWaitForARunningRender()
    {
        UIAtlas atlas = null;
        var faces = new List<PlayerAvatarAnimationData> { Face(1) };
        _manager.RenderAvatarFaces(a => atlas = a, faces);
        TestHost.Until(() => atlas != null);
        Texture first = atlas.spriteMaterial.mainTexture;

        FrameDriver.SendApplicationPause(true);
        FrameDriver.RunFrame();
        // One frame after the pause, the atlas has no texture and the first texture is destroyed.
        Assert.Null(atlas.spriteMaterial.mainTexture);
        Assert.True(first == null);
        FrameDriver.SendApplicationPause(false);
        // The resume starts a rebuild task at once; the test then waits until it has finished.
        Assert.True(ApplicationManager.Instance.isWorkingResumeTask);
        TestHost.Until(() => !ApplicationManager.Instance.isWorkingResumeTask);
        Texture second = atlas.spriteMaterial.mainTexture;
        Assert.Equal(256, second.width);

        // Paused during a render: the atlas texture is destroyed only once the render ends, and that render never calls back.
        bool called = false;
        _manager.RenderAvatarFaces(a => called = true, faces);
        FrameDriver.SendApplicationPause(true);
        FrameDriver.RunFrame();
        // One frame into the pause the texture is not yet destroyed, because a render is still
        // running.
        Assert.False(second == null);
        TestHost.Until(() => second == null);
        FrameDriver.RunFrames(3);
        // The paused render never calls back, even after it has ended.
        Assert.False(called);
        Assert.Null(atlas.spriteMaterial.mainTexture);
        FrameDriver.SendApplicationPause(false);
        TestHost.Until(() => !ApplicationManager.Instance.isWorkingResumeTask);
        // After the resume, the atlas gets a 256-pixel texture again.
        Assert.Equal(256, atlas.spriteMaterial.mainTexture.width);
    }
}
