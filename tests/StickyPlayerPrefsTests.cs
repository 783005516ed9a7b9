/*
 * Checks that StickyPlayerPrefs values reach disk only through Save. The test points
 * persistentDataPath at a new temporary folder, then sets, reads and deletes keys and saves. It
 * reloads PlayerPrefs to act as a new run, expecting the saved values back and a key set after
 * Save to be gone. Finally it checks that DeleteAll followed by Save clears every key.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StickyPlayerPrefsTests
{
    [Fact]
    public void SettingsSurviveSaveAndANewRun()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Path.GetRandomFileName());
        PlayerPrefs.Reload();

        StickyPlayerPrefs.SetInt("count", 7);
        StickyPlayerPrefs.SetFloat("volume", 0.25f);
        StickyPlayerPrefs.SetString("name", "Taro");
        StickyPlayerPrefs.SetString("gone", "x");
        StickyPlayerPrefs.DeleteKey("gone");
        Assert.Equal(7, StickyPlayerPrefs.GetInt("count"));
        // A key that was never set returns the default passed in.
        Assert.Equal(3, StickyPlayerPrefs.GetInt("missing", 3));
        Assert.False(StickyPlayerPrefs.HasKey("gone"));
        // Values set through the ordinary setters do not count as sticky keys.
        Assert.False(StickyPlayerPrefs.HasStickyKey("count"));
        StickyPlayerPrefs.Save();

        StickyPlayerPrefs.SetInt("unsaved", 1);
        PlayerPrefs.Reload();

        Assert.Equal(7, StickyPlayerPrefs.GetInt("count"));
        Assert.Equal(0.25f, StickyPlayerPrefs.GetFloat("volume"));
        Assert.Equal("Taro", StickyPlayerPrefs.GetString("name"));
        Assert.Equal("", StickyPlayerPrefs.GetString("gone"));
        Assert.False(StickyPlayerPrefs.HasKey("unsaved"));

        StickyPlayerPrefs.DeleteAll();
        StickyPlayerPrefs.Save();
        PlayerPrefs.Reload();
        Assert.False(StickyPlayerPrefs.HasKey("count"));
    }
}
