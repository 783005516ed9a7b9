/*
 * Extends the suite preference contract with a settable site id, site key and media id.
 */
namespace Beltelio.Build
{
    public interface AppDriverPreference : ISuitePreference
    {
        int appDriverSiteId { get; set; }

        string appDriverSiteKey { get; set; }

        int appDriverMediaId { get; set; }
    }
}
