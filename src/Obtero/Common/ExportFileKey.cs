/*
 * Gathers the string keys for exported data as constants, so code can refer to one shared spelling
 * of each key.
 */
namespace Obtero.Common
{
    public static class ExportFileKey
    {
        /// <summary>
        /// Values are camelCase. Because these are const, the values are copied into calling code
        /// at compile time, so callers must be rebuilt to see a changed value.
        /// </summary>
        public const string MAIL_ITEM = "mailItem";
        public const string NEWS_READ = "newsRead";
        public const string GAME_DATA = "gameData";
        public const string READ_ITEM_DETAIL = "readItemDetail";
        /// <summary>
        /// Practice, minigame, fishing, team showdown, corps, duel and meteor each have a paired
        /// state key and initial key.
        /// </summary>
        public const string PRACTICE_STATE = "practiceState";
        public const string PRACTICE_INITIAL = "practiceInitial";
        public const string MINIGAME_STATE = "minigameState";
        public const string MINIGAME_INITIAL = "minigameInitial";
        public const string FISHING_STATE = "fishingState";
        public const string FISHING_INITIAL = "fishingInitial";
        public const string TEAM_SHOWDOWN_STATE = "teamShowdownState";
        public const string TEAM_SHOWDOWN_INITIAL = "teamShowdownInitial";
        public const string CORPS_STATE = "corpsState";
        public const string CORPS_INITIAL = "corpsInitial";
        public const string DUEL_STATE = "duelState";
        public const string DUEL_INITIAL = "duelInitial";
        public const string METEOR_STATE = "meteorState";
        public const string METEOR_INITIAL = "meteorInitial";
        public const string TUTORIAL_GAME = "tutorialGame";
        public const string EXPLANATION_BOARD = "explanationBoard";
        public const string GOT_ITEMS = "gotItems";
        /// <summary>
        /// The value spells myPage with a capital P, unlike the constant name, and it is the value
        /// that serves as the key text.
        /// </summary>
        public const string MYPAGE_NOTICE_READ_DATA = "myPageNoticeReadData";
        public const string EVENT_READ_DATA = "eventReadData";
        public const string MISSION_DATA = "missionData";
        public const string MISSION_COMPLETED_DATA = "missionCompletedData";
        public const string MISSION_NEIGHBOR_DATA = "missionNeighborData";
    }
}
