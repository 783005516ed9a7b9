/*
 * Defines preference key strings, each starting with kwt_, for the login token, uuid and session,
 * sound settings, push update markers and a dialog checked id.
 */
namespace Obtero.Common
{
    public static class PlayerPrefsKey
    {
        public const string TOKEN = "kwt_token";
        public const string UUID = "kwt_uuid";
        public const string SESSION = "kwt_session";
        public const string GOOGLE_PLUS_AUTO_AUTHENTICATION = "kwt_google_plus_auto_authentication";
        public const string EARTH_ASO_PROCESS = "kwt_earth_aso_process";
        /// <summary>
        /// The stored text reads kwt_shown_koshien, not kwt_koshien, so the key cannot be rebuilt
        /// from the constant name.
        /// </summary>
        public const string KOSHIEN = "kwt_shown_koshien";
        public const string BGM_MUTE = "kwt_bgm_mute";
        public const string SE_MUTE = "kwt_se_mute";
        public const string BGM_VOLUME = "kwt_bgm_volume";
        public const string SE_VOLUME = "kwt_se_volume";
        public const string PUSH_LIBRARY_UPDATED = "kwt_push_library_updated";
        public const string LOCAL_PUSH_UPDATED_AT = "kwt_local_push_updated_at";
        public const string STATUS_MAX_DIALOG_CHECKED_ID = "kwt_status_max_dialog_checked_id";
    }
}
