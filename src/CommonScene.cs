/*
 * Lays the shared frame under every page: the header title, the global navigation tabs with a back
 * button, the footer and the patterned background. It also routes the user into the right game
 * screen. A single static instance is set in Awake. Pages shape the frame through SetHeader,
 * SetupNavi, SetupFooter and SetupBackground. When a scene change starts, onStartChangeScene
 * resets those choices to None; when it finishes, onFinishChangeScene gives defaults (tabs, empty
 * footer, brown background) to whatever the new page left unset. Update polls footer info from the
 * server on an interval and refreshes the navigation widgets. PlayGameScene chooses which game
 * screen to open from the game's status, its start time and how far the user has already watched.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Beltelio;
using Beltelio.Scene;
using Beltelio.Util;
using Localize;
using Obtero.Models.Data;
using Obtero.Models.State;
using Obtero.Service;
using Obtero.Common;
using Obtero.Logic;

/// <summary>
/// 各ページ毎に必ず敷かれる共通画面.
///  現在設置しているコンポーネント
///  ・ヘッダー
///  ・ナビゲーション(親と同列)
///  ・背景とふち
///  ・フッター
/// </summary>
public class CommonScene : SceneRoot
{
    /// <summary>
    /// ヘッダータイプ
    /// タイトル
    /// 背景付きタイトル
    /// </summary>
    public enum HeaderType
    {
        /// <summary>
        /// Title turns on the practice header and turns off its background object.
        /// TitleWithBackground only turns the background object on and leaves the header object as
        /// it is.
        /// </summary>
        Title,
        TitleWithBackground,
    }

    /// <summary>
    /// ナビゲーションタブ
    /// なしはナビゲーション自体がない or ナビゲーションはあるが表示していない、どちらも表す
    /// マイページ
    /// 練習場
    /// 街
    /// </summary>
    public enum NaviTab
    {
        /// <summary>
        /// None is -1 so that MyPage, Practice and Town get the values 0, 1 and 2. These match the
        /// int tab indices used by menuTabController.ChangeTabView and OnMenuItemClick.
        /// </summary>
        None = -1,
        MyPage,
        Practice,
        Town,
    }

    /// <summary>
    /// ナビゲーションタイプ
    /// なし
    /// 空
    /// ナビゲーション
    /// ナビゲーションと戻る
    /// </summary>
    public enum NaviType
    {
        /// <summary>
        /// None leaves the navigation untouched, and SetupNavi returns without recording it; after
        /// a scene change starts it means "not chosen yet" and becomes Navi. OnlyBack keeps the
        /// global navi object but hides the tabs and shows the back button.
        /// </summary>
        None,
        Empty,
        Navi,
        NaviWithBack,
        OnlyBack,
    }


    /// <summary>
    /// フッタータイプ
    /// なし
    /// 空
    /// 最低限(フッターを追加する)
    /// 中くらい(フッターを追加する)
    /// 縦に大きい(フッターを追加する)
    /// 背景なし.最低限(フッターを追加する)
    /// 背景なし.中くらい(フッターを追加する)
    /// 背景なし.縦に大きい(フッターを追加する)
    /// </summary>
    public enum FooterType
    {
        /// <summary>
        /// None hides the footer; every other value shows it and is handed to CommonFooter.Setup. A
        /// None left at the end of a scene change is replaced by Empty.
        /// </summary>
        None,
        Empty,
        Low,
        Medium,
        High,
        LowWithoutBackground,
        MediumWithoutBackground,
        HighWithoutBackground,
    }

    /// <summary>
    /// 背景タイプ
    /// なし
    /// 空
    /// 背景青(ふち付き)
    /// 背景茶(ふち付き)
    /// 背景濃い茶(ふち付き)
    /// 背景緑(ふち付き)
    /// 背景水色(ふち付き)
    /// </summary>
    public enum BackgroundType
    {
        /// <summary>
        /// None leaves the background untouched and Empty hides both sprites. Each colour value
        /// picks a sprite named bg_ptn_ followed by the enum name run through
        /// StringUtil.CamelToSnake.
        /// </summary>
        None,
        Empty,
        Blue,
        Brown,
        DarkBrown,
        Green,
        LightBlue,
    }

    /// <summary>
    /// Seconds of real time between the UpdateTimer calls made from Update.
    /// </summary>
    private const float DELAY_TIMER_UPDATE = 1f;

    /// <summary>
    /// Tab bar whose onSelectTab is bound to OnMenuItemClick in Awake; its indices are the NaviTab
    /// values.
    /// </summary>
    [SerializeField]
    private TabController menuTabController;
    [SerializeField]
    private GameObject pageTitle;
    [SerializeField]
    private UILabel pageTitleLabel;
    [SerializeField]
    private GameObject pageSubTitle;
    [SerializeField]
    private UILabel pageSubTitleLabel;
    /// <summary>
    /// Practice header objects switched by SetHeader according to HeaderType.
    /// </summary>
    [SerializeField]
    private GameObject _practiceHeaderObj;
    [SerializeField]
    private GameObject _practiceHeaderBackgroundObj;
    /// <summary>
    /// Parent of the navigation; it is hidden only by NaviType.Empty.
    /// </summary>
    [SerializeField]
    private GameObject _globalNaviObj;
    /// <summary>
    /// Per-tab widgets refreshed from Update and UpdateTimer (badge, physical, notifications,
    /// stamina, game state).
    /// </summary>
    [SerializeField]
    private GlobalNaviMyPage _myPageNavi;
    [SerializeField]
    private GlobalNaviPractice _practiceNavi;
    [SerializeField]
    private GlobalNaviTown _townNavi;
    /// <summary>
    /// Forwards clicks to the current main scene's OnGlobalNaviBack through OnBackClick.
    /// </summary>
    [SerializeField]
    private Button _backButton;
    [SerializeField]
    private CommonFooter _footer;
    /// <summary>
    /// Pattern sprite and the optional border, set by SetupBackground.
    /// </summary>
    [SerializeField]
    private UISprite _backgroundSprite;
    [SerializeField]
    private UISprite _backgroundBorderSprite;

    /// <summary>
    /// Set by SetHeader and cleared when a scene change starts. If it is still false when the
    /// change finishes, the title is hidden, so the previous page's title does not carry over.
    /// </summary>
    private bool _willEnableHeader = false;
    /// <summary>
    /// Team id seen at the last footer request. If the current team id differs, the footer is
    /// refreshed at once instead of waiting for the interval.
    /// </summary>
    private int _savedTeamId;

    public delegate void CompleteDelegate();
    /// <summary>
    /// Raised only after a successful footer info request, never on failure.
    /// </summary>
    public event CompleteDelegate onFooterInfoUpdated;
    /// <summary>
    /// Static switch for footer polling. Init sets it true and Format sets it false. It is also
    /// false while a request is in flight, so only one request runs at a time; both callbacks set
    /// it back to true.
    /// </summary>
    public static bool isCountTimer;
    /// <summary>
    /// Last value passed to SetupNavi. It is reset to None when a scene change starts so that
    /// onFinishChangeScene can tell whether the new page chose one.
    /// </summary>
    public NaviType naviType { get; private set; }
    /// <summary>
    /// Unlike naviType, this is not reset when a scene change starts, so IsDisplayNavi keeps
    /// reporting what is actually on screen.
    /// </summary>
    public NaviType displayedNaviType { get; private set; }
    /// <summary>
    /// Footer and background choices, reset to None when a scene change starts, in the same way as
    /// naviType.
    /// </summary>
    private FooterType _footerType = FooterType.None;
    private BackgroundType _backgroundType = BackgroundType.None;

    /// <summary>
    /// Deadlines on Time.realtimeSinceStartup, so they keep running whatever Time.timeScale is.
    /// </summary>
    private float nextTimerUpdate = 0f;
    private float nextFooterInfoUpdate = 0f;
    private static CommonScene _instance = null;

    /// <summary>
    /// Guard state for IsValidPlayGame. It is cleared by ResetValidPlayGameTempVars when every
    /// scene change finishes and when a game request fails.
    /// </summary>
    string _prevStackTraceStr;
    private bool _isPlayedGameScene = false;

    /// <summary>
    /// Null before Awake runs and again after OnDestroy.
    /// </summary>
    public static CommonScene Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// 共通画面が有効で、ナビゲーションが表示されていれば true
    /// </summary>
    public static bool IsDisplayNavi()
    {
        // Only Navi and NaviWithBack count as showing navigation; OnlyBack shows just the back
        // button, so it returns false.
        if (_instance == null || !_instance.gameObject.activeInHierarchy)
        {
            return false;
        }
        
        if (_instance.displayedNaviType == NaviType.Navi || _instance.displayedNaviType == NaviType.NaviWithBack)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Registers the scene-change hooks that OnDestroy removes, and binds the tab and back-button
    /// handlers.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        // 一意なインスタンスを設定
        _instance = this;

        // ページタイトルをデフォルトで非表示にする
        EnablePageTitle(false);

        // The start hook clears the choices and the finish hook fills in defaults. Setup calls
        // made in between, while the new page loads, decide the frame.
        SceneManager.Instance.AddOnStartChangeScene(onStartChangeScene);
        SceneManager.Instance.AddOnFinishChangeScene(onFinishChangeScene);

        // タブと戻るボタンの押下を受ける
        menuTabController.onSelectTab = OnMenuItemClick;
        _backButton.onClick = OnBackClick;
    }

    public override void OnDestroy()
    {
        SceneManager.Instance.RemoveOnStartChangeScene(onStartChangeScene);
        SceneManager.Instance.RemoveOnFinishChangeScene(onFinishChangeScene);

        // Cleared so that Instance and IsDisplayNavi do not report a destroyed frame.
        _instance = null;
        
        base.OnDestroy();
    }

    private void onStartChangeScene()
    {
        // デフォルト値の設定
        _willEnableHeader = false;
        naviType = NaviType.None;
        _footerType = FooterType.None;
        _backgroundType = BackgroundType.None;
    }

    private void onFinishChangeScene()
    {
        // Runs before the cancel check, so the PlayGameScene guard is released even when loading
        // was cancelled.
        ResetValidPlayGameTempVars();
        // 読み込みキャンセル時
        if (SceneManager.Instance.isCanceledLoading)
        {
            return;
        }
        
        // ヘッダーが立っていなければ非表示にする
        if (!_willEnableHeader)
        {
            EnablePageTitle(false);
        }
        
        // デフォルト
        // ナビゲーション
        if (naviType == NaviType.None)
        {
            // A page that never called SetupNavi gets tabs without a back button.
            SetupNavi(NaviType.Navi);
        }

        // フッター
        if (_footerType == FooterType.None)
        {
            SetupFooter(FooterType.Empty);
        }

        // 背景
        if (_backgroundType == BackgroundType.None)
        {
            SetupBackground(BackgroundType.Brown);
        }
    }

    public override void Init()
    {
        // The first UpdateTimer from Update comes one second after Init. The first footer poll
        // comes after MyUserData.pollingTimeInterval seconds; for example, with an interval of 30
        // and Init at t=10, it comes at t=40.
        base.Init();
        this.nextTimerUpdate = Time.realtimeSinceStartup + DELAY_TIMER_UPDATE;
        this.nextFooterInfoUpdate = Time.realtimeSinceStartup + MyUserData.Instance.pollingTimeInterval;

        this.UpdateTimer();

        CommonScene.isCountTimer = true;
    }

    /// <summary>
    /// Requests the game list and completes base initialisation on success and on failure alike, so
    /// a failed request does not stall the scene; the failure meta is ignored.
    /// </summary>
    public override void InitAsync(Action onComplete)
    {
        GameServiceGenerated.New().List(
            // success
            () =>
            {
                base.InitAsync(onComplete);
                return;
            },
            // failure
            meta =>
            {
                base.InitAsync(onComplete);
                return;
            }
        );
    }

    public override void Format()
    {
        // Stops footer polling while the frame is torn down.
        CommonScene.isCountTimer = false;
        base.Format();
    }

    public void SetHeader(string text, HeaderType headerType, bool isShowHeaderView = true, bool isShowSubHeader = false, string subHeaderText = "")
    {
        // Marks the header as wanted so onFinishChangeScene does not hide it, then applies the
        // title, the sub-title visibility and the sub-title text.
        this.pageTitleLabel.text = text;

        switch (headerType)
        {
            case HeaderType.Title:
                _practiceHeaderObj.SetActive(true);
                _practiceHeaderBackgroundObj.SetActive(false);
                break;
            case HeaderType.TitleWithBackground:
                _practiceHeaderBackgroundObj.SetActive(true);
                break;
        }
        _willEnableHeader = true;
        EnablePageTitle(true);
        EnablePageSubTitle(isShowSubHeader);
        SetUpPageSubTitle(subHeaderText);
    }

    public void EnablePageTitle(bool isEnable)
    {
        this.pageTitle.SetActive(isEnable);
    }

    public void SetUpPageSubTitle(string text)
    {
        this.pageSubTitleLabel.text = text;
    }

    public void EnablePageSubTitle(bool isEnable)
    {
        this.pageSubTitle.SetActive(isEnable);
    }

    /// <summary>
    /// Per-frame refresh. During the first tutorial or the FirstTimeGame phase, the widgets are
    /// refreshed every frame, the time balloon is hidden, and timer updates and footer polling are
    /// skipped.
    /// </summary>
    private void Update()
    {
        // チュートリアル専用
        if (MyUserData.Instance.IsInFirstTutorial() || 
            MyUserData.Instance.IsInTutorialPhase(TutorialPhaseLargeData.PhaseClass.FirstTimeGame))
        {
            this._myPageNavi.UpdateBadge();
            this._practiceNavi.UpdatePhysical();
            this._practiceNavi.UpdateNotifications();
            this._townNavi.UpdateStamina();
            this._townNavi.HideTimeBalloon();
            return;
        }

        // Throttles UpdateTimer to once per DELAY_TIMER_UPDATE seconds.
        if (Time.realtimeSinceStartup > this.nextTimerUpdate)
        {
            this.UpdateTimer();
            this.nextTimerUpdate = Time.realtimeSinceStartup + DELAY_TIMER_UPDATE;
        }

        // Polls only while polling is enabled, this object is active and ApplicationLogic is not
        // executing.
        if (isCountTimer && this.gameObject.activeSelf && !ApplicationLogic.Instance.isDuringExecution)
        {
            if (Time.realtimeSinceStartup > this.nextFooterInfoUpdate || this._savedTeamId != MyUserData.Instance.teamId)
            {
                // Cleared before the request so later frames do not start another one until a
                // callback answers.
                isCountTimer = false;
                this._savedTeamId = MyUserData.Instance.teamId;
                FooterServiceGenerated.New().FooterInfo(
                    () =>
                    {
                        // hide, destroyされていたら中止
                        if (this == null)
                        {
                            return;
                        }
                        // The next deadline counts from when the response arrives. With an
                        // interval of 30 and a reply at t=100, the next poll is after t=130.
                        this.nextFooterInfoUpdate = Time.realtimeSinceStartup + MyUserData.Instance.pollingTimeInterval;
                        isCountTimer = true;
                        if (null != onFooterInfoUpdated)
                        {
                            onFooterInfoUpdated();
                        }
                    },
                    meta =>
                    {
                        // hide, destroyされていたら中止
                        if (this == null)
                        {
                            return;
                        }
                        // Failure also restores polling, but after the same interval, and
                        // onFooterInfoUpdated is not raised.
                        this.nextFooterInfoUpdate = Time.realtimeSinceStartup + MyUserData.Instance.pollingTimeInterval;
                        isCountTimer = true;
                    }
                );
            }
        }
       
        // Outside the tutorial, the badge and stamina still refresh every frame, whether or not a
        // poll happened.
        this._myPageNavi.UpdateBadge();
        this._townNavi.UpdateStamina();
    }

    /// <summary>
    /// Called from Init and once a second from Update; it refreshes only when this object is active
    /// itself.
    /// </summary>
    public void UpdateTimer()
    {
        // scene destroy後にコールされないように
        if (this.gameObject != null && this.gameObject.activeSelf)
        {
            this._practiceNavi.UpdatePhysical();
            this._practiceNavi.UpdateNotifications();
            this._townNavi.UpdateGameState();
        }
    }

    private void OnMenuItemClick(int tab)
    {
        // Maps tab indices to the navigation handlers; any other index is ignored.
        switch (tab)
        {
            case (int)NaviTab.MyPage:
                this.OnHomeClick();
                break;
            case (int)NaviTab.Practice:
                this.OnPracticeClick();
                break;
            case (int)NaviTab.Town:
                this.OnTownClick();
                break;
        }
    }

    /// <summary>
    /// シーン開始後に呼ばれる
    /// </summary>
    public override void StartScene()
    {
        // RefreshMenuView then runs after every finished scene change until Remove unregisters it,
        // and it runs once immediately.
        base.StartScene();

        SceneManager.Instance.AddOnFinishChangeScene(RefreshMenuView);
        this.RefreshMenuView();
    }

    /// <summary>
    /// シーンから離れるときに呼ばれる
    /// </summary>
    /// <param name="isChangeScene">シーン遷移なら true,データのみのクリアなら false.</param>
    public override void Remove(bool isChangeScene)
    {
        SceneManager.Instance.RemoveOnFinishChangeScene(RefreshMenuView);
        base.Remove(isChangeScene);
    }

    /// <summary>
    /// メニューViewを更新する
    /// </summary>
    private void RefreshMenuView()
    {
        // Asks the current main scene which tab it belongs to and highlights it. None keeps the
        // current selection, and the town navigation buttons are re-enabled in every case.
        var scene = SceneManager.Instance.GetScene(SceneManager.Instance.currentMainScene) as SceneRoot;

        if (scene != null)
        {
            NaviTab tab = scene.GetNaviTab();

            if (tab != NaviTab.None)
            {
                this.menuTabController.ChangeTabView((int)tab, true);
            }
        }

        // 町のナビゲーションをリセット
        _townNavi.UpdateButtonEnabled(true);
    }

    /// <summary>
    /// ナビゲーション：ホーム
    /// </summary>
    private void OnHomeClick()
    {
        // Analytics送信
        GoogleAnalyticsManager.Instance.analytics.TrackScreenview("Home");

        // Sends analytics even when MyPageScene is already showing, but then does nothing more.
        // Otherwise it highlights the tab, plays the sound, shows the short loading screen,
        // registers the one-shot hook that hides it, clears the state manager and changes scene.
        if (SceneManager.Instance.currentMainScene != typeof(MyPageScene))
        {
            this.menuTabController.ChangeTabView((int)NaviTab.MyPage, true);
            SoundManager.Instance.PlaySE(SeId.GlobalMenu);
            LoadingManager.Instance.DisplayShortTransitionLoading();
            SceneManager.Instance.AddOnFinishChangeScene(OnFinishChangeScene);

            Obtero.Models.Data.StateManager.Instance.Clear();

            SceneManager.Instance.ChangeScene<MyPageScene>();
        }
    }

    /// <summary>
    /// ナビゲーション：練習
    /// </summary>
    private void OnPracticeClick()
    {
        // Analytics送信
        GoogleAnalyticsManager.Instance.analytics.TrackScreenview("Practice");

        // During the first tutorial, practice opens PracticeScene through StartTransition after
        // the tutorial service's PracticePrepairStart. It clears the spotlight and layer, plays
        // the practice BGM, and shows no short loading screen.
        if (MyUserData.Instance.IsInFirstTutorial())
        {
            this.menuTabController.ChangeTabView((int)NaviTab.Practice, true);

            TutorialManager.Instance.spotlight.Hide(null);
            TutorialManager.Instance.RevertLayer();

            // 前のリソースは前のシーンの時にCleanされてるのでもう要らないが念のため
            SceneManager.Instance.CleanResources();

            var service = TutorialServiceGenerated.New();
            service.PracticePrepairStart();
            this.StartTransition(typeof(PracticeScene));

            SoundManager.Instance.PlayBGM(BgmId.Practice);
            SoundManager.Instance.PlaySE(SeId.GlobalMenu);
            return;
        }

        // Outside the tutorial, the practice tab leads to PracticeSelectScene; nothing happens if
        // it is already current.
        if (SceneManager.Instance.currentMainScene != typeof (PracticeSelectScene))
        {
            this.menuTabController.ChangeTabView((int)NaviTab.Practice, true);
            SoundManager.Instance.PlaySE(SeId.GlobalMenu);
            
            Obtero.Models.Data.StateManager.Instance.Clear();
            LoadingManager.Instance.DisplayShortTransitionLoading();
            SceneManager.Instance.AddOnFinishChangeScene(OnFinishChangeScene);

            SceneManager.Instance.ChangeScene<PracticeSelectScene>();
        }
    }

    /// <summary>
    /// ナビゲーション：町
    /// </summary>
    private void OnTownClick()
    {
        // Analytics送信
        GoogleAnalyticsManager.Instance.analytics.TrackScreenview("Town");

        // Same steps as the other tabs for TownScene, except that the state manager is not
        // cleared.
        if (SceneManager.Instance.currentMainScene != typeof(TownScene))
        {
            this.menuTabController.ChangeTabView((int)NaviTab.Town, true);
            SoundManager.Instance.PlaySE(SeId.GlobalMenu);
            LoadingManager.Instance.DisplayShortTransitionLoading();
            SceneManager.Instance.AddOnFinishChangeScene(OnFinishChangeScene);

            SceneManager.Instance.ChangeScene<TownScene>();
        }
    }

    
    /// <summary>
    /// FinishChangeScene
    /// </summary>
    private void OnFinishChangeScene()
    {
        // One-shot hook added by the tab handlers. It hides the short loading screen and removes
        // itself, so it runs once per navigation. It is distinct from the lower-case
        // onFinishChangeScene.
        LoadingManager.Instance.HideShortTransitionLoading();

        SceneManager.Instance.RemoveOnFinishChangeScene(OnFinishChangeScene);
    }

    
    /// <summary>
    /// 戻るボタン押下
    /// </summary>
    private void OnBackClick()
    {
        // Does nothing when the current main scene is not a SceneRoot.
        var scene = SceneManager.Instance.GetCurrentMainScene() as SceneRoot;

        if (scene != null)
        {
            // ハードウェア戻るボタンのイベントと同等の処理を呼ぶ
            scene.OnGlobalNaviBack();
        }
    }

    public void GoGameScene()
    {
        // The GameState is taken before the list request and read inside the success callback. The
        // destination defaults to GameTopScene.
        GameState gameState = GameServiceGenerated.New().GetState();

        GameServiceGenerated.New().List(
            // success
            () =>
	        {
                var goScene = typeof(GameTopScene);
                // An in-session game that has been matched, has already been shown, and is waiting
                // for or playing an inning or waiting for deployment opens directly. GameTopScene
                // is pushed into the history and used as the start scene. Every other case falls
                // through to the default destination.
                GameData data = gameState.GetInSessionGameCheckTime();
                if (data != null)
                {
                    switch (gameState.scheduleStatus)
                    {
                        case GameData.ScheduleStatus.AfterMatching:
                            if (MyUserData.Instance.gameReadData.IsShownGame(data)
                                    && (
                                        (data.gameStatus == GameMinimumData.GameStatus.WaitingInning)
                                        || (data.gameStatus == GameMinimumData.GameStatus.PlayInning)
                                        || (data.gameStatus == GameMinimumData.GameStatus.WaitingDeploy)
                                    )
                               )
                            {
                                // 履歴をつける
                                SceneManager.Instance.AddLastHistory(typeof(GameTopScene));
                                
                                PlayGameScene(data, null, typeof(GameTopScene));
                                return;
                            }
                            break;
                        case GameData.ScheduleStatus.BeforeMatching:
                            break;
                    }
                }
                else
                {
                    // With no in-session game and Koshien open, the season and league ids are
                    // written into koshienData and the destination becomes KoshienBlockScene.
                    var seasonData = MasterDataManager.currentSeason;
                    if (seasonData.isKoshienOpen)
                    {
                        var koshienData = gameState.koshienData;
                        koshienData.seasonId = seasonData.id;
                        koshienData.leagueId = MyUserData.Instance.league.id;

                        // 甲子園
                        goScene = typeof(KoshienBlockScene);
                    }
                    // 本日試合はない
                }
                // Changes scene only when the destination is not already the main scene.
                var currentMainScene = SceneManager.Instance.currentMainScene;
                if (currentMainScene != goScene)
                {
                    SceneManager.Instance.ChangeScene(goScene);
                }
	        },
            // failure
			meta =>
			{
				SystemMessageManager.Instance.HandleError(meta);
			}
        );
    }

    /// <summary>
    /// PlayGameSceneの多重呼び出しを検出する
    /// 1回目はスタックトレースを保持して true、
    /// 2回目以降は1回目と今回のスタックトレースをエラー報告して false を返す
    /// </summary>
    private bool IsValidPlayGame()
    {
        // The flag stays set until ResetValidPlayGameTempVars, so every call after the first is
        // rejected until then. For example, two taps before a scene change finishes: the second
        // returns false and reports both stack traces, with the user id when a main player exists.
        // The report's callbacks do nothing.
        if (!_isPlayedGameScene)
        {
            _isPlayedGameScene = true;
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
            _prevStackTraceStr = st.ToString();
            return true;
        }
        else
        {
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
            string traceStr = st.ToString();
            
            long? userID = null;
            if (MyUserData.Instance.mainPlayer != null)
            {
                userID = MyUserData.Instance.mainPlayer.userId;
            }
            var message = string.Format(
                    "1回目: " + _prevStackTraceStr  + "\n" +
                    "2回目: " + traceStr);

            ErrorServiceGenerated.New().Report(
                    "CommonScene.PlayGameScene", null, message, null, null, userID,
                    () => 
                {
                    return;
                },
            meta =>
                {
                    return;
                }
                );
            return false;
        }
    }

    /// <summary>
    /// PlayGameSceneの多重呼び出し検出用の状態をリセットする
    /// </summary>
    private void ResetValidPlayGameTempVars()
    {
        _isPlayedGameScene = false;
        _prevStackTraceStr = null;
    }

    /// <summary>
    /// ゲームシーン遷移
    /// </summary>
    public void PlayGameScene(GameData  item, int? playEndInning = null, Type playStartScene = null, 
        bool isDecideMemberOnly = false, bool isReplay = false, bool isBackScene = false)
    {
        // A rejected call returns before touching any game state.
        if (!IsValidPlayGame())
        {
            return;
        }

        Debug.Log("■[" + Time.time + "]PlayGameScene");
		
        GameState state = GameServiceGenerated.New().GetState();

        GameState.GameDetailData detail = state.GetShownGame(item);

        detail = state.SelectGame(item);


        // The start scene is overridden only when a caller passes one.
        if (null != playStartScene)
        {
            detail.playStartScene = playStartScene;
        }

        detail.playDecideMemberOnly = isDecideMemberOnly;

        //（ローカルDBに保存した）既に見たゲームか
        long shown = MyUserData.Instance.gameReadData.GetShowen(item.id);

        // 対戦相手発表済みのゲーム(本日発表)か
        bool isMemberDecideShowen = shown >= -1;

        // 試合開始後か
        bool isBattingOrderShowen = shown >= 0;

        // The shown value read above works as thresholds: -1 or more sets isMemberDecideShowen and
        // 0 or more sets isBattingOrderShowen. For example, -2 leaves both false and -1 sets only
        // the first. Later, shown is compared with playEndInning as the last inning seen.
        GameServiceGenerated.New().Detail(detail.data.id, detail.playStartInning - 1, // NOTE:0始まりで送られる
         // success
         () =>
         {
             Type resultScene = detail.GetResultScene();

             // A game with inning type Nope shows an error dialog whose Ok button goes home
             // through OnHomeClick.
             if (detail.identityGameInningType == IdentityGameInningType.Nope)
             {
                 SystemMessageManager.Instance.OpenDialog(
                 Localization.instance.Get("game_start_error_team_not_found_title"),
                 Localization.instance.Get("game_start_error_team_not_found_message"),
                 SystemMessageManager.DialogButtonType.Ok,
                 () =>
                 {
                     OnHomeClick();
                 }
                 );
                 return;
             }

             // Without an explicit end inning, playback runs to the game's current inning.
             if (playEndInning != null)
             {
                 detail.playEndInning = playEndInning.Value;
             }
             else
             {
                 detail.playEndInning = detail.data.currentInning;
             }

             Debug.Log("GAMESTATUS:" + detail.data.gameStatus + "PS:" + detail.playStartInning + " PE:" + detail.playEndInning);

             // Member-only mode goes to GameStartingMemberScene if the member announcement was
             // already seen; otherwise it opens GameMainScene on the DecideMember view.
             if (detail.playDecideMemberOnly)
             {
                 if (isMemberDecideShowen) {
                     SceneManager.Instance.ChangeScene<GameStartingMemberScene>();
                 }
                 else
                 {
                     state.mainSceneView = GameMainScene.SceneView.DecideMember;
                     if (SceneManager.Instance.currentMainScene != typeof(GameMainScene))
                     {
                         this.ChangeWithLoadingScene(typeof(GameMainScene));
                     }
                 }
                 return;
             }

             // リプレイ
             if (isReplay)
             {
                 // Replays always open GameMainScene on the Summary view.
                 state.mainSceneView = GameMainScene.SceneView.Summary;
                 if (SceneManager.Instance.currentMainScene != typeof(GameMainScene))
                 {
                     this.ChangeWithLoadingScene(typeof(GameMainScene));
                 }
                 return;
             }
             
             // The batting order is played only when the game start has not been seen before.
             detail.isPlayBattingOrder = !isBattingOrderShowen;

             switch (detail.data.gameStatus)
             {
                 case GameMinimumData.GameStatus.BeforeDecideStartingMember:
                     // Before playAt, this follows the same choice as member-only mode; once
                     // playAt has passed, GameMainScene opens on Timeline. The next status behaves
                     // the same way.
                     if (DateTimeUtil.Now < detail.data.playAt)
                     {
                         if (isMemberDecideShowen)
                         {
                             SceneManager.Instance.ChangeScene<GameStartingMemberScene>();
                         }
                         else
                         {
                             state.mainSceneView = GameMainScene.SceneView.DecideMember;
                             if (SceneManager.Instance.currentMainScene != typeof(GameMainScene))
                             {
                                 this.ChangeWithLoadingScene(typeof(GameMainScene));
                             }
                         }
                     }
                     else
                     {
                         state.mainSceneView = GameMainScene.SceneView.Timeline;
                         if (SceneManager.Instance.currentMainScene != typeof(GameMainScene))
                         {
                             this.ChangeWithLoadingScene(typeof(GameMainScene));
                         }
                     }
                     break;
                 case GameMinimumData.GameStatus.AfterDecideStartingMember:
                     if (DateTimeUtil.Now < detail.data.playAt)
                     {
                         if (isMemberDecideShowen)
                         {
                             SceneManager.Instance.ChangeScene<GameStartingMemberScene>();
                         }
                         else
                         {
                             state.mainSceneView = GameMainScene.SceneView.DecideMember;
                             if (SceneManager.Instance.currentMainScene != typeof(GameMainScene))
                             {
                                 this.ChangeWithLoadingScene(typeof(GameMainScene));
                             }
                         }
                     }
                     else
                     {
                         state.mainSceneView = GameMainScene.SceneView.Timeline;
                         if (SceneManager.Instance.currentMainScene != typeof(GameMainScene))
                         {
                             this.ChangeWithLoadingScene(typeof(GameMainScene));
                         }
                     }
                     break;
                 case GameMinimumData.GameStatus.WaitingInning:
                 case GameMinimumData.GameStatus.PlayInning:
                 case GameMinimumData.GameStatus.WaitingDeploy:
                 case GameMinimumData.GameStatus.EndGame:
                     // Running or finished games show Summary when nothing has been played yet and
                     // the start is unseen, or when fewer innings were seen than the end inning.
                     // For example, shown 3 with playEndInning 5 gives Summary; shown 5 goes on to
                     // the award check.
                     if (detail.data.currentInning == 0 && !isBattingOrderShowen)
                     {
                         state.mainSceneView = GameMainScene.SceneView.Summary;
                     }
                     else
                     {
                         if (shown < detail.playEndInning)
                         {
                             state.mainSceneView = GameMainScene.SceneView.Summary;
                         }
                         else
                         {
                             // Relies on the enum order: any status at or after AfterAwardGained
                             // goes to the result scene instead of the Timeline.
                             if (detail.data.gameStatus >= GameMinimumData.GameStatus.AfterAwardGained)
                             {
                                 if (SceneManager.Instance.currentMainScene != resultScene)
                                 {
                                     // A Koshien game of the current season first loads the
                                     // tournament into koshienData. On failure, the guard is
                                     // released so the user can retry.
                                     if (detail.data.koshienGame != null
                                         && detail.data.koshienGame.seasonId == MasterDataManager.currentSeason.id)
                                     {
                                         KoshienServiceGenerated.New().KoshienTournament(
                                             detail.data.seasonId,
                                             detail.data.leagueId,
                                             content =>
                                         {
                                             state.koshienData.seasonId = detail.data.seasonId;
                                             state.koshienData.leagueId = detail.data.leagueId;
                                             state.koshienData.SetContent(content);
                                             if (isBackScene)
                                             {
                                                 SceneManager.Instance.RemoveLastHistory();
                                             }
                                             SceneManager.Instance.ChangeScene(resultScene);
                                         },
                                         meta =>
                                         {
                                             ResetValidPlayGameTempVars();
                                             SystemMessageManager.Instance.HandleError(meta);
                                         }
                                         );
                                     }
                                     else
                                     {
                                         // Without that request, KoshienResultScene still gets the
                                         // season and league ids it reads.
                                         if (resultScene == typeof(KoshienResultScene))
                                         {
                                             state.koshienData.seasonId = detail.data.seasonId;
                                             state.koshienData.leagueId = detail.data.leagueId;
                                         }

                                         // When returning through BackToPlayGameScene, one more
                                         // history entry is dropped before showing the result.
                                         if (isBackScene)
                                         {
                                             SceneManager.Instance.RemoveLastHistory();
                                         }

                                         SceneManager.Instance.ChangeScene(resultScene);
                                     }
                                 }
                                 // Returns even when the result scene is already current, so
                                 // GameMainScene is not opened.
                                 return;
                             }
                             state.mainSceneView = GameMainScene.SceneView.Timeline;
                         }
                     }

                     // Summary and Timeline both end in GameMainScene, loaded with
                     // ChangeWithLoadingScene unless it is already current. Statuses not listed in
                     // the switch leave the scene unchanged.
                     if (SceneManager.Instance.currentMainScene != typeof(GameMainScene))
                     {
                         this.ChangeWithLoadingScene(typeof(GameMainScene));
                     }
                     break;
             }
         },
         // failure
		meta =>
		{
            // Releases the guard so that PlayGameScene can be called again after the error.
            ResetValidPlayGameTempVars();
			SystemMessageManager.Instance.HandleError(meta);
		}
         );
    }

    /// <summary>
    /// ナビ設定
    /// </summary>
    public void SetupNavi(NaviType naviType)
    {
        // None returns before anything is recorded. Empty hides the navigation parent and the back
        // button but leaves the tab bar's own active state alone.
        switch (naviType)
        {
            // なし
            case NaviType.None:
                return;
            // 空
            case NaviType.Empty:
                _globalNaviObj.gameObject.SetActive(false);
                _backButton.gameObject.SetActive(false);
                break;
            // ナビ & 戻るなし
            case NaviType.Navi:
                _globalNaviObj.SetActive(true);
                menuTabController.gameObject.SetActive(true);
                _backButton.gameObject.SetActive(false);
                break;
            // ナビ & 戻るあり
            case NaviType.NaviWithBack:
                _globalNaviObj.SetActive(true);
                menuTabController.gameObject.SetActive(true);
                _backButton.gameObject.SetActive(true);
                break;
            // ナビなし & 戻るあり
            case NaviType.OnlyBack:
                _globalNaviObj.SetActive(true);
                menuTabController.gameObject.SetActive(false);
                _backButton.gameObject.SetActive(true);
                break;
        }
        // Both values are stored, but only naviType is cleared when a scene change starts.
        this.naviType = naviType;

        // 表示しているナビをステートで覚えておく
        displayedNaviType = naviType;
    }

    /// <summary>
    /// フッター設定
    /// </summary>
    public void SetupFooter(FooterType footerType = FooterType.None, bool useScroll = false, params object[] args)
    {
        // Convenience overload that always draws the footer line; with no arguments it hides the
        // footer.
        SetupFooter(footerType, useScroll, true, args);
    }
        
    public void SetupFooter(FooterType footerType, bool useScroll, bool useLine, params object[] args)
    {
        // None hides the footer without recording the type, so a None set during a scene change is
        // replaced by the Empty default when the change finishes.
        switch (footerType)
        {
            // なし
            case FooterType.None:
                _footer.gameObject.SetActive(false);
                return;
            // 空
            case FooterType.Empty:
            // 最低限
            case FooterType.Low:
            // 中くらい
            case FooterType.Medium:
            // 縦に大きい
            case FooterType.High:
            // 背景なし.最低限
            case FooterType.LowWithoutBackground:
            // 背景なし.中くらい
            case FooterType.MediumWithoutBackground:
            // 背景なし.縦に大きい
            case FooterType.HighWithoutBackground:
                _footer.gameObject.SetActive(true);
                _footerType = footerType;
                _footer.Setup(footerType, useScroll, useLine, args);
                break;
        }
    }
    /// <summary>
    /// Pass-throughs to the footer's button at the given index.
    /// </summary>
    public void UpdateOnlyButtonLabel(int index, string spriteName)
    {
        _footer.UpdateOnlyButtonLabel(index, spriteName);
    }
    public void UpdateButtonEnabled(int index, bool enabled)
    {
        _footer.UpdateButtonEnabled(index, enabled);
    }
    public void UpdateButtonColorEnabled(int index, bool enabled)
    {
        _footer.UpdateButtonColorEnabled(index, enabled);
    }
    

    /// <summary>
    /// 背景設定
    /// </summary>
    public void SetupBackground(BackgroundType backgroundType, bool useBorder = false, float borderY = 0f)
    {   
        // None returns without recording, like SetupNavi. Empty hides both sprites, and a colour
        // shows the pattern sprite.
        switch (backgroundType)
        {
            // なし
            case BackgroundType.None:
                return;
            // 空
            case BackgroundType.Empty:
                _backgroundSprite.gameObject.SetActive(false);
                _backgroundBorderSprite.gameObject.SetActive(false);
                break;
            // 背景青(ふち付き)
            case BackgroundType.Blue:
            // 背景茶(ふち付き)
            case BackgroundType.Brown:
            // 背景濃い茶(ふち付き)
            case BackgroundType.DarkBrown:
            // 背景緑(ふち付き)
            case BackgroundType.Green:
            // 背景水色(ふち付き)
            case BackgroundType.LightBlue:
                
                _backgroundSprite.gameObject.SetActive(true);
                string spriteName = StringUtil.CamelToSnake(backgroundType.ToString());
                _backgroundSprite.spriteName = string.Format("bg_ptn_{0}", spriteName);
                
                // The border is shown only with useBorder and is placed at local (0, borderY, 0);
                // borderY 120 gives (0, 120, 0).
                _backgroundBorderSprite.gameObject.SetActive(useBorder);
                if (useBorder)
                {
                    _backgroundBorderSprite.transform.localPosition = Vector3.up * borderY;
                }
                break;
        }
        _backgroundType = backgroundType;
    }

    /// <summary>
    /// Toggles the back button directly without changing naviType or displayedNaviType.
    /// </summary>
    public void SetBackButtonActive(bool active)
    {
        _backButton.gameObject.SetActive(active);
    }

    /// <summary>
    /// dataクリア考慮したPlayGameSceneのwrap遷移
    /// </summary>
    /// <param name="gameData"></param>
    public static void BackToPlayGameScene(GameData  gameData)
    {
        // Finds the frame through SceneManager rather than Instance, and does nothing when none is
        // registered. It drops one history entry here, and PlayGameScene drops another before a
        // result scene.
        CommonScene commonScene = SceneManager.Instance.GetScene<CommonScene>();
        if (commonScene != null)
        {
            SceneManager.Instance.RemoveLastHistory();
            
            commonScene.PlayGameScene(gameData, isBackScene:true);
        }
    }
}
