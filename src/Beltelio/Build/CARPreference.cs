/*
 * Extends the suite preference contract with settable title, button, colour, key, media and
 * loading-message strings, while the user key and offer wall url are get-only.
 */
namespace Beltelio.Build
{
    public interface CARPreference : ISuitePreference
    {
        string carTitle { get; set; }

        string carBackButton { get; set; }

        string carBackgroundColor { get; set; }

        string carButtonGravity { get; set; }

        string carApiKey { get; set; }

        string carAppKey { get; set; }

        string carUserKey { get; }

        string carMediaId { get; set; }

        string carMediaOwnerId { get; set; }

        string carLoadingMessage { get; set; }

        string carOfferWallUrl { get; }
    }
}
