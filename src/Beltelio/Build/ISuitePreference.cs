namespace Beltelio.Build
{
    /// <summary>
    /// Common base of the build settings of each SDK suite.
    /// </summary>
    public interface ISuitePreference
    {
    }
}
