/*
 * Sets up a player avatar on top of BaseAvatarAnimation: builds the player's texture set from
 * PlayerAvatarAnimationData, tints the mesh, and swaps the cap bone's texture for helmets and
 * protectors. SetUp stores the data, resets helmet state and calls UpdateAtlas, whose wrapped
 * callback runs SetUpCap. SetUpCap runs again after each successful ChangeBoneAnimation and
 * whenever helmet settings change, so the cap stays consistent across clip changes. With data,
 * useRenderTexture reports true and GetAssetsLoadingItems lists per-part textures; without data,
 * CoLoadAtlasTexture loads a prebuilt mob atlas picked by helmet color. Release clears the shared
 * helmet, data and pause state.
 */
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;
using Obtero.Assets;
using Obtero.Models.Data;

public class PlayerAvatarAnimation : BaseAvatarAnimation
{
    /// <summary>
    /// Play passes these member names to the base Play as clip names through ToString, so each name
    /// must match a clip name exactly and renaming a member changes which clip is requested.
    /// </summary>
    public enum AnimationName
    {
        ActiveSkill = 0,
        ActiveSkillCharge,
        BallThrow,
        BanzaiJump,
        Barbell,
        BaseCover,
        BaseCoverCatch,
        BatClean,
        BatCleanAttentionR,
        BatterPose,
        BattingFormStay_2Attention,
        BattingOverAction,
        BattingOverActionAfter,
        BattingOverLook,
        BattingReadyOverAction,
        BatterRoutine,
        BattingStay,
        BattingSummaryReady,
        BattingSummaryHitPose,
        BattingSummary,
        BattingSummaryAfter,
        BatterItemEquip,
        Bounce,
        Bow,
        BowEnd,
        CalledShot,
        CatchOverAction,
        CatchCatcher,
        Cheer,
        Continue,
        Crouth,
        CrouchCatcher,
        GutsPoseWin,
        DashLeftGlove,
        DefenceStand,
        Delight,
        DelightRun,
        DivingCatchPose,
        Entry,
        Exhausted,
        Faint,
        FallOut,
        FeelDown,
        FishingAttack,
        FishingSit,
        FishingStand,
        FishingThrow,
        FishingHit,
        FishingHitLoop,
        FishingFishBefore,
        FishingFish,
        FishingFishOverAction,
        FlyCatch,
        FlyCatchPose,
        FlyCatchCatcher,
        FlyCatchCatched,
        GachaJumpReady,
        GachaJump,
        GachaJumpCatch,
        GachaMove,
        GachaRotation,
        GloveClean,
        GloveCleanAttentionL,
        GloveCleanAttentionR,
        GoroCatchPose,
        GoroCatch,
        GutsPoseArms,
        GroundPitchingAfter,
        GroundCatchingWait,
        GroundCatching,
        GroundCatchingJump,
        GroundKnockerBallRight,
        GroundRun,
        HappyBouncing,
        HeadSlidingHighAngle,
        HeadSlidingPose,
        HighJump,
        HighFiveRun,
        HighFiveTarget,
        HighFiveTo,
        ItemEquip,
        ItemExchange,
        ItemExchangeJump,
        ItemExchangeStand,
        ItemExchangeStay,
        ItemHold,
        ItemReceive,
        ItemReceiveReadyShy,
        InFieldCatch,
        Joy,
        JoySingle,
        JumpSeat,
        JumpCatch,
        KnockJump,
        PitchingReady,
        PitchingReadyUp,
        PitchingReadyDown,
        PitchingReadyLeftArm,
        PitchingReadyWait,
        PitcherRoutine,
        PitchingWait,
        PitchingWaitLeftArm,
        Pitching,
        PitchingSummary,
        PitchingSummaryLeftArm,
        PitchingSummaryCatcher,
        PitcherItemEquip,
        PitchingOverAction,
        PitchingOverActionShort,
        PitchingOverActionReadyShort,
        Pull,
        Run,
        RunCatcher,
        RunGloveLeftPose,
        RunGlove,
        RunnerStay,
        RunnerItemEquip,
        RunOverLook,
        SetPosition,
        ShoutWin,
        Sigh,
        Skip,
        SkillUp,
        SkillUpBatter,
        SkillUpRunner,
        SkillUpCatcher,
        Sliding,
        SoilCollect,
        SquatHide,
        Stand,
        StandGlove,
        StretchArm,
        StretchArmAttentionL,
        StretchArmAttentionR,
        StretchHelper,
        StretchHelperAttention,
        StretchLeg,
        StretchLegAttentionL,
        StretchLegAttentionR,
        StretchPair,
        StretchPairAttention,
        SwingAfter,
        SwingReady,
        SwingReadyRightArm,
        SwingRightArmAfter,
        SwingWait,
        SwingWaitRightArm,
        Swing,
        Tired,
        TiredRun,
        Toss,
        ThunderPose,
        Yell,
        YellJoy,
        YellStay,
        BattingPickupHeroPose,
        PitchingPickupHeroPose,
        TeamShowdownStand,
        RareSchoolRun,
        CoverEye,
        Fear,
        CyclingDamage,
        CyclingJump,
        CyclingStay,
        CyclingTalk1,
        CyclingTalk2,
        CyclingTalkStay
    }
    
    public enum EventName
    {
        COMPLETE = 0,
        HIT = 1,
        CATCH = 2
    }

    /// <summary>
    /// Chooses the mob atlas in GetAtlasPath and whether SetUpCap adds the "_red" suffix to helmet
    /// and protector sprite names.
    /// </summary>
    public enum HelmetColor
    {
        Blue = 0,
        Red = 1
    }

    /// <summary>
    /// The two mob atlas names are only used by GetAtlasPath, for avatars without data.
    /// </summary>
    private const string _blueMobAtlasName = "PlayerAvatarMob";
    private const string _redMobAtlasName = "PlayerAvatarMobRed";
    /// <summary>
    /// Atlas that SetUpCap takes the front and back helmet sprites from.
    /// </summary>
    private const string _gameAtlasName = "PlayerAvatarGame";
    /// <summary>
    /// If an atlas with this name is among the bone animation's atlases, SetUpCap swaps its back
    /// cap sprite to the colored variant.
    /// </summary>
    private const string _protectorAtlasName = "PlayerAvatarProtector";

    /// <summary>
    /// Tint that ApplyColor sends to the mesh; setting color alone does not recolor anything until
    /// ApplyColor runs.
    /// </summary>
    [SerializeField] Color _color = Color.white;
    /// <summary>
    /// Set by PlayThenPause and cleared when CoPlayThenPause finishes or on Release; if it is still
    /// set when Init runs, Init starts a Stand-then-pause.
    /// </summary>
    private bool _needPauseAvatar;
    private bool _wearHelmet;
    private HelmetColor _helmetColor;
    protected PlayerAvatarAnimationData _data;
    private CommonLoadingItem<Texture2D> _loadItem;
    /// <summary>
    /// Clip names returned by ignoringBoneOffsetAnimations; several are not AnimationName members,
    /// so they only match when played by string.
    /// </summary>
    private List<string> _ignoringPlayerBoneOffsetAnimations = new List<string>(
        new string[] {
        "BattingStay", "HeadSlidingPose",
        "Swing", "SwingReady", "SwingWait", "SwingAfter", "SwingPose", "SwingReadyPose", "SwingWaitRightArm", "SwingSlow", "SwingSlowPose", "SwingSlowAfter", "SwingSlowAfterPose",
        "StandingKneeBat"
    });

    /// <summary>
    /// Appended to the base class's swappable bone list by textureSwappableBoneNames.
    /// </summary>
    private List<string> _textureSwappableBoneNames = new List<string>(
        new string[] { "Cap" }
    );

    private List<string> _playerNonreversibleBoneNames = new List<string>(
        new string[] { "CapEmblem", "BodyEmblem" }
    );

    protected override List<string> ignoringBoneOffsetAnimations
    { 
        get { return _ignoringPlayerBoneOffsetAnimations; }
    }
    
    public override List<string> textureSwappableBoneNames
    { 
        get 
        {
            // Appends "Cap" to whatever list the base getter returns and returns that same list.
            var names = base.textureSwappableBoneNames;
            foreach (var boneName in _textureSwappableBoneNames)
            {
                names.Add(boneName);
            }
            return names;
        }
    }

    protected override List<string> nonreversibleBoneNames
    {
        get { return _playerNonreversibleBoneNames; }
    }

    /// <summary>
    /// The setter always calls SetUpCap, so a change shows at once when a bone animation and data
    /// are present.
    /// </summary>
    public bool wearHelmet
    {
        get { return _wearHelmet; }
        set
        {
            _wearHelmet = value;
            SetUpCap();
        }
    }

    /// <summary>
    /// The setter reapplies the cap only while a helmet is worn; otherwise the new color is used
    /// the next time SetUpCap runs.
    /// </summary>
    public HelmetColor helmetColor
    {
        get { return _helmetColor; }
        set
        {
            _helmetColor = value;
            if (wearHelmet)
            {
                SetUpCap();
            }
        }
    }

    public PlayerAvatarAnimationData data
    {
        get { return _data; }
    }

    public Color color 
    { 
        get { return _color; }
        set { _color = value; }
    }

    /// <summary>
    /// Applies the tint after base setup; a pending pause plays Stand, not the clip that was
    /// originally passed to PlayThenPause.
    /// </summary>
    public override void Init()
    {
        base.Init();
        ApplyColor();
        if (_needPauseAvatar)
        {
            StartCoroutine(CoPlayThenPause(AnimationName.Stand));
        }
    }

    /// <summary>
    /// Resets the mesh to white and the color field to white before base formatting, so a later
    /// Init applies white unless color is set again.
    /// </summary>
    public override void Format()
    {
        RestoreColor();
        color = Color.white;
        base.Format();
    }

    private void RestoreColor()
    {
        RestoreColor(boneAnimation);
    }

    /// <summary>
    /// Does nothing for a null bone animation; otherwise turns off updateColors and sets the mesh
    /// color to white.
    /// </summary>
    private void RestoreColor(BoneAnimation ba)
    {
        if (ba != null)
        {
            ba.updateColors = false;
            ba.SetMeshColor(Color.white);
        }
    }

    /// <summary>
    /// Must be called after changing color for the new tint to show; does nothing when there is no
    /// bone animation.
    /// </summary>
    public void ApplyColor()
    {
        if (boneAnimation != null)
        {
            boneAnimation.updateColors = true;
            boneAnimation.SetMeshColor(color);
        }
    }

    /// <summary>
    /// Returns null without data. Otherwise it maps each texture key to a relative path, then turns
    /// every path into a loading item under the PlayerAvatarAnimation texture folder. For example,
    /// complexionId 3 with {0:00} gives "back/forearm/back_forearm_l_03", and avatarId 7 with
    /// {0:000} gives "back/head/007/back_hair_back_007". Dictionary.Add throws on a repeated key,
    /// so each key may be added only once per call.
    /// </summary>
    protected override Dictionary<string, CommonLoadingItem<Texture2D>> GetAssetsLoadingItems()
    {
        if (_data == null)
        {
            return null;
        }

        Dictionary<string, string> names = new Dictionary<string, string>();
        //// 共通素材
        names.Add("_blank", "common/_blank");
        names.Add("back_crotch", "common/back_crotch");  // 股間
        names.Add("ball", "common/ball");  // ボール
        names.Add("front_crotch", "common/front_crotch");  // 股間
        names.Add("shadow", "common/shadow");  // 影
        names.Add("sweat", "common/sweat");  // 汗
        names.Add("swing_effect", "common/swing_effect");  // スイングエフェクト
        //// 前腕
        names.Add("back_forearm_l", string.Format("back/forearm/back_forearm_l_{0:00}", _data.complexionId));
        names.Add("back_forearm_r", string.Format("back/forearm/back_forearm_r_{0:00}", _data.complexionId));
        //// 頭部
        names.Add("back_hair_back", string.Format("back/head/{0:000}/back_hair_back_{0:000}", _data.avatarId));
        names.Add("back_hair_top", string.Format("back/head/{0:000}/back_hair_top_{0:000}", _data.avatarId));
        names.Add("back_head", string.Format("back/head/{0:000}/back_head_{0:000}", _data.avatarId));
        //// インナー
        names.Add("back_inner_l", string.Format("back/inner/back_inner_l_{0:00}", _data.innerId));
        names.Add("back_inner_r", string.Format("back/inner/back_inner_r_{0:00}", _data.innerId));
        //// 前腕
        names.Add("front_forearm_l", string.Format("front/forearm/front_forearm_l_{0:00}", _data.complexionId));
        names.Add("front_forearm_r", string.Format("front/forearm/front_forearm_r_{0:00}", _data.complexionId));
        //// 頭部
        names.Add("front_face_01", string.Format("front/head/{0:000}/front_face_{0:000}_1", _data.avatarId));
        names.Add("front_face_02", string.Format("front/head/{0:000}/front_face_{0:000}_2", _data.avatarId));
        names.Add("front_face_03", string.Format("front/head/{0:000}/front_face_{0:000}_3", _data.avatarId));
        names.Add("front_face_04", string.Format("front/head/{0:000}/front_face_{0:000}_4", _data.avatarId));
        names.Add("front_face_05", string.Format("front/head/{0:000}/front_face_{0:000}_5", _data.avatarId));
        names.Add("front_head", string.Format("front/head/{0:000}/front_head_{0:000}", _data.avatarId));
        names.Add("front_hair_back", string.Format("front/head/{0:000}/front_hair_back_{0:000}", _data.avatarId));
        names.Add("front_hair_top", string.Format("front/head/{0:000}/front_hair_top_{0:000}", _data.avatarId));
        //// インナー
        names.Add("front_inner_l", string.Format("front/inner/front_inner_l_{0:00}", _data.innerId));
        names.Add("front_inner_r", string.Format("front/inner/front_inner_r_{0:00}", _data.innerId));
        //// 装備
        names.Add("bat", string.Format("item/bat/bat_{0}", _data.batImageNumber));
        names.Add("glove_l", string.Format("item/glove/glove_l_{0}", _data.gloveImageNumber));
        names.Add("glove_r", string.Format("item/glove/glove_r_{0}", _data.gloveImageNumber));
        // School uniform paths use the fixed base item ids from DICT_BASE_AVATAR_ITEM_ID for cap,
        // emblem, glasses and belt instead of the player's own ids, and use gender in the path.
        // The body and legs add figure as two digits. This branch adds no "_stand" variants.
        if (_data.costumeType == PlayerAvatarAnimationData.CostumeType.SchoolUniform)
        {
            var capId = PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Cap];
            var emblem = PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Emblem];
            var glasses = PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Face];
            var belt = PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Belt];

            // バック側
            names.Add("back_spike_l", string.Format("back/school/back_spike_l_school_{0}", _data.gender));
            names.Add("back_spike_r", string.Format("back/school/back_spike_r_school_{0}", _data.gender));
            names.Add("back_sleeve_l", string.Format("back/school/back_sleeve_l_school_{0}", _data.gender));
            names.Add("back_sleeve_r", string.Format("back/school/back_sleeve_r_school_{0}", _data.gender));
            names.Add("back_body", string.Format("back/school/back_body_school_{0}_{1:00}", _data.gender, (int)figure));
            names.Add("back_leg_l", string.Format("back/school/back_leg_l_school_{0}_{1:00}", _data.gender, (int)figure));
            names.Add("back_leg_r", string.Format("back/school/back_leg_r_school_{0}_{1:00}", _data.gender, (int)figure));
            names.Add("back_cap", string.Format("back/cap/back_cap_{0}", capId));
            // 前面側
            names.Add("front_spike_l", string.Format("front/school/front_spike_l_school_{0}", _data.gender));
            names.Add("front_spike_r", string.Format("front/school/front_spike_r_school_{0}", _data.gender));
            names.Add("front_sleeve_l", string.Format("front/school/front_sleeve_l_school_{0}", _data.gender));
            names.Add("front_sleeve_r", string.Format("front/school/front_sleeve_r_school_{0}", _data.gender));
            names.Add("front_body", string.Format("front/school/front_body_school_{0}_{1:00}", _data.gender, (int)figure));
            names.Add("front_leg_l", string.Format("front/school/front_leg_l_school_{0}_{1:00}", _data.gender, (int)figure));
            names.Add("front_leg_r", string.Format("front/school/front_leg_r_school_{0}_{1:00}", _data.gender, (int)figure));
            names.Add("front_body_emblem", string.Format("front/emblem/front_body_emblem_{0}", emblem));
            // Only gender 1 gets a front_belt key, so other genders have no belt texture in the
            // school uniform set.
            if (_data.gender == 1)
            {
                names.Add("front_belt", string.Format("front/belt/front_belt_{0}", belt));
            }
            names.Add("front_cap", string.Format("front/cap/front_cap_{0}", capId));
            names.Add("front_cap_emblem", string.Format("front/emblem/front_cap_emblem_{0}", emblem));
            names.Add("front_glasses", string.Format("front/glasses/front_glasses_{0}", glasses));
        }
        else
        {
            // バック側
            names.Add("back_spike_l", string.Format("back/spike/back_spike_l_{0}", _data.spikeImageNumber));
            names.Add("back_spike_r", string.Format("back/spike/back_spike_r_{0}", _data.spikeImageNumber));
            names.Add("back_spike_r_stand", string.Format("back/spike/back_spike_r_stand_{0}", _data.spikeImageNumber));
            names.Add("back_sleeve_l", string.Format("back/uniform/back_sleeve_l_{0}", _data.uniformId));
            names.Add("back_sleeve_r", string.Format("back/uniform/back_sleeve_r_{0}", _data.uniformId));
            names.Add("back_body", string.Format("back/uniform/back_body_{0}_{1:00}", _data.uniformId, (int)figure));
            names.Add("back_leg_l", string.Format("back/uniform/back_leg_l_{0}_{1:00}", _data.uniformId, (int)figure));
            names.Add("back_leg_r", string.Format("back/uniform/back_leg_r_{0}_{1:00}", _data.uniformId, (int)figure));
            names.Add("back_leg_r_stand", string.Format("back/uniform/back_leg_r_stand_{0}_{1:00}", _data.uniformId, (int)figure));
            names.Add("back_cap", string.Format("back/cap/back_cap_{0}", _data.capId));
            // 前面側
            names.Add("front_spike_l", string.Format("front/spike/front_spike_l_{0}", _data.spikeImageNumber));
            names.Add("front_spike_l_stand", string.Format("front/spike/front_spike_l_stand_{0}", _data.spikeImageNumber));
            names.Add("front_spike_r", string.Format("front/spike/front_spike_r_{0}", _data.spikeImageNumber));
            names.Add("front_sleeve_l", string.Format("front/uniform/front_sleeve_l_{0}", _data.uniformId));
            names.Add("front_sleeve_r", string.Format("front/uniform/front_sleeve_r_{0}", _data.uniformId));
            names.Add("front_body", string.Format("front/uniform/front_body_{0}_{1:00}", _data.uniformId, (int)figure));
            names.Add("front_leg_l", string.Format("front/uniform/front_leg_l_{0}_{1:00}", _data.uniformId, (int)figure));
            names.Add("front_leg_l_stand", string.Format("front/uniform/front_leg_l_stand_{0}_{1:00}", _data.uniformId, (int)figure));
            names.Add("front_leg_r", string.Format("front/uniform/front_leg_r_{0}_{1:00}", _data.uniformId, (int)figure));
            names.Add("front_body_emblem", string.Format("front/emblem/front_body_emblem_{0}", _data.emblemId));
            names.Add("front_belt", string.Format("front/belt/front_belt_{0}", _data.beltId));
            names.Add("front_cap", string.Format("front/cap/front_cap_{0}", _data.capId));
            names.Add("front_cap_emblem", string.Format("front/emblem/front_cap_emblem_{0}", _data.emblemId));
            names.Add("front_glasses", string.Format("front/glasses/front_glasses_{0}", _data.glassesId));
        }

        Dictionary<string, CommonLoadingItem<Texture2D>> textureItems = new Dictionary<string, CommonLoadingItem<Texture2D>>();
        foreach (var name in names)
        {
            var path = "Textures/AvatarAnimation/PlayerAvatarAnimation/" + name.Value;
            // Creates loading items from Resources paths without starting a load here.
            var item = Obtero.Assets.CommonLoadingItem<Texture2D>.FromResourcesPath(path);
            textureItems.Add(name.Key, item);
        }
        return textureItems;
    }

    /// <summary>
    /// Sends the enum member's name as the clip name, together with the direction.
    /// </summary>
    public void Play(AnimationName animationName, Direction direction)
    {
        Play(animationName.ToString(), direction);
    }

    public void Play(AnimationName animationName)
    {
        Play(animationName.ToString());
    }

    /// <summary>
    /// Cap visibility and texture swaps are applied again only when the base reports that the clip
    /// actually changed.
    /// </summary>
    protected override bool ChangeBoneAnimation(string animationClipName)
    {
        bool isChanged = base.ChangeBoneAnimation(animationClipName);
        if (isChanged)
        {
            SetUpCap();
        }
        return isChanged;
    }

    /// <summary>
    /// Clears helmet, data and pause state before base release; helmet color is left as is, and
    /// SetUp resets it to Blue when data is given.
    /// </summary>
    public override void Release()
    {
        _wearHelmet = false;
        _data = null;
        _needPauseAvatar = false;
        base.Release();
    }

    /// <summary>
    /// Undoes any Cap texture swap made by SetUpCap before the base releases the bone animation.
    /// </summary>
    protected override void ReleaseBoneAnimationInternal(BoneAnimation ba)
    {
        ba.RestoreBoneTexture("Cap");
        base.ReleaseBoneAnimationInternal(ba);
    }

    /// <summary>
    /// Restores original materials and destroys created ones, which also unloads a loaded mob
    /// atlas, before storing the new data. Figure and the Blue helmet color are only set for
    /// non-null data. The helmet flag is cleared through the field, so SetUpCap does not run until
    /// the atlas callback.
    /// </summary>
    public void SetUp(PlayerAvatarAnimationData data, OnUpdateAtlasDelegate callback = null)
    {
        // destroy existed materials
        if (boneAnimation != null)
        {
            boneAnimation.RestoreOriginalMaterials();
        }
        DestroyCreatedMaterial();

        _data = data;
        if (data != null)
        {
            figure = data.figure;
        }
        _wearHelmet = false;
        if (data != null)
        {
            _helmetColor = HelmetColor.Blue;
        }
        UpdateAtlas(callback);
    }

    /// <summary>
    /// Wraps the caller's callback so the cap is set up after the atlas updates. The Unity null
    /// check skips SetUpCap if this component was destroyed in the meantime, but the caller's
    /// callback still runs.
    /// </summary>
    public override void UpdateAtlas(OnUpdateAtlasDelegate callback = null)
    {
        base.UpdateAtlas(() =>
            {
                if (this != null)
                {
                    SetUpCap();
                }
                if (callback != null)
                {
                    callback();
                }
            }
        );
    }

    /// <summary>
    /// Does nothing without a bone animation or data. useGameItem is true when the cap id differs
    /// from the base cap and the costume is not a school uniform. HideBone gets true for HairTop
    /// when a helmet is worn or useGameItem is set. It gets true for CapEmblem when a helmet is
    /// worn or useGameItem is false. So a base cap with no helmet gets false for HairTop and true
    /// for CapEmblem.
    /// </summary>
    void SetUpCap()
    {
        if (boneAnimation == null || _data == null) { return; }
        var useGameItem = _data.capId != PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Cap] && _data.costumeType != PlayerAvatarAnimationData.CostumeType.SchoolUniform;

        boneAnimation.HideBone("HairTop", wearHelmet || useGameItem);
        boneAnimation.HideBone("CapEmblem", wearHelmet || !useGameItem);
        // Blue gives an empty suffix, for example "front_helmet"; Red gives "front_helmet_red".
        string colorSuffix = helmetColor == HelmetColor.Blue ? string.Empty : "_red";

        if (wearHelmet)
        {
            // Replaces both front and back cap sprites of the current atlas with helmet sprites
            // from the game atlas.
            boneAnimation.SwapBoneTexture("Cap", textureAtlas.name, "front_cap", _gameAtlasName, "front_helmet" + colorSuffix);
            boneAnimation.SwapBoneTexture("Cap", textureAtlas.name, "back_cap", _gameAtlasName, "back_helmet" + colorSuffix);
        }
        else
        {
            // Without a helmet, any earlier Cap swap is undone.
            boneAnimation.RestoreBoneTexture("Cap");
            
        }
        // Check is protector
        var atlases = boneAnimation.textureAtlases;
        // Runs after the helmet swap or restore, whatever the helmet flag is, so a protector atlas
        // always gets its back cap swapped to the suffixed sprite. The loop stops at the first
        // match. With Blue the suffix is empty, so the source and target sprite names are the
        // same.
        foreach (var atlas in atlases)
        {
            if (atlas.name == _protectorAtlasName)
            {
                boneAnimation.SwapBoneTexture("Cap", _protectorAtlasName, "back_cap", _protectorAtlasName, "back_cap" + colorSuffix);
                break;
            }
        }
    }

    public void PlayStaminaAnimation(int staminaIconNumber)
    {
        // アイコン番号は0スタミナ無し、1～疲労困憊、2～疲労、3～ガス欠、4以上通常
        AnimationName staminaAnimationName = AnimationName.Stand;
        // Only 1, 2 and 3 pick a special clip; 0, negatives and anything above 3 play Stand.
        switch (staminaIconNumber)
        {
            case 1:
                staminaAnimationName = AnimationName.Faint;
                break;
            case 2:
                staminaAnimationName = AnimationName.Exhausted;
                break;
            case 3:
                staminaAnimationName = AnimationName.Tired;
                break;
            default:
                staminaAnimationName = AnimationName.Stand;
                break;
        }
        Play(staminaAnimationName);
    }

    public void StandThenPause()
    {
        PlayThenPause(AnimationName.Stand);
    }

    /// <summary>
    /// The flag is set first so that Init can start the pause later. StartCoroutine is only called
    /// while the object is active in the hierarchy. If it is inactive, Init later plays Stand,
    /// whatever clip was requested here.
    /// </summary>
    public void PlayThenPause(AnimationName animationName)
    {
        _needPauseAvatar = true;
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(CoPlayThenPause(animationName));
        }
    }

    /// <summary>
    /// Waits for the end of a frame before Play and again before Stop, so the clip has one frame to
    /// take effect. It then stops auto wink and clears the pending flag.
    /// </summary>
    IEnumerator CoPlayThenPause(AnimationName animationName)
    {
        yield return new WaitForEndOfFrame();
        Play(animationName);
        yield return new WaitForEndOfFrame();
        Stop();
        StopAutoWink();
        _needPauseAvatar = false;
    }

    /// <summary>
    /// True whenever data is set, which is also when GetAssetsLoadingItems returns textures instead
    /// of null.
    /// </summary>
    protected override bool useRenderTexture
    {
        get { return _data != null; }
    }

    /// <summary>
    /// Runs the load on the RenderManager singleton, so the coroutine does not depend on this
    /// object's own coroutine host being active.
    /// </summary>
    protected override void LoadAtlasTexture(OnCompleteLoadAtlasTexture callback)
    {
        Beltelio.Singleton<RenderManager>.Instance.StartCoroutine(CoLoadAtlasTexture(callback));
    }

    private IEnumerator CoLoadAtlasTexture(OnCompleteLoadAtlasTexture callback)
    {
        // With data set this ends without calling the callback; only avatars without data load a
        // mob atlas here.
        if (_data != null)
        {
            yield break;
        }
        var path = GetAtlasPath(helmetColor);
        Debug.Log("PATH:" + path);
        var loadItem = Obtero.Assets.CommonLoadingItem<Texture2D>.FromResourcesPath(path);
        // Loads only when the item has no result yet. It then passes the texture to the callback
        // and keeps the item so DestroyCreatedMaterial can unload it.
        if (loadItem.Result == null)
        {
            yield return Beltelio.Singleton<RenderManager>.Instance.StartCoroutine(loadItem.Load());
        }
        callback(loadItem.Result);
        _loadItem = loadItem;
    }

    /// <summary>
    /// Red gives textureRootPath + "PlayerAvatarAnimation/PlayerAvatarMobRed"; the format string
    /// has no placeholders, so string.Format returns it unchanged.
    /// </summary>
    public static string GetAtlasPath(HelmetColor helmetColor)
    {
        string atlasName = helmetColor == HelmetColor.Blue ? PlayerAvatarAnimation._blueMobAtlasName : PlayerAvatarAnimation._redMobAtlasName;
        return textureRootPath + string.Format("PlayerAvatarAnimation/" + atlasName);
    }

    /// <summary>
    /// Unloads the mob atlas item and nulls the field, so a second call does not unload it again,
    /// then lets the base destroy its materials.
    /// </summary>
    protected override void DestroyCreatedMaterial()
    {
        if (_loadItem != null)
        {
            _loadItem.Unload(false);
            _loadItem = null;
        }
        base.DestroyCreatedMaterial();
    }
}
