/*
 * Extends the suite preference contract with separate Android and iOS settings: app id, salt,
 * server url, analytics app key, open url and a debug flag for each, plus a reengage open url on
 * Android alone.
 */
namespace Beltelio.Build
{
    public interface FoxPreference : ISuitePreference
    {
        string foxAndroidAppId { get; set; }

        string foxAndroidAppSalt { get; set; }

        string foxAndroidServerUrl { get; set; }

        string foxAndroidAnalyticsAppKey { get; set; }

        string foxAndroidOpenUrl { get; set; }

        string foxAndroidOpenUrlForReengage { get; set; }

        bool foxAndroidDebug { get; set; }

        string foxiOSAppId { get; set; }

        string foxiOSAppSalt { get; set; }

        string foxiOSServerUrl { get; set; }

        string foxiOSAnalyticsAppKey { get; set; }

        string foxiOSOpenUrl { get; set; }

        bool foxiOSDebug { get; set; }
    }
}
