/*
 * Offers a static PlayerPrefs-style API whose int, float, string, key and save methods forward
 * directly to Unity's PlayerPrefs. Values therefore share PlayerPrefs storage and persist to disk
 * under PlayerPrefs rules, such as on Save or at application quit.
 */
using UnityEngine;
using System.Text;

public class StickyPlayerPrefs
{
    private static byte[] bytesof(string key)
    {
        return System.Text.Encoding.UTF8.GetBytes(key);
    }
    
    private static string stringof(byte[] data)
    {
        Debug.Log("stringof: " + data.Length);
        return System.Text.Encoding.UTF8.GetString(data);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
    /// <summary>
    /// Returns defaultValue, which is 0 unless given, when the key is absent.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
    public static float GetFloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
    public static bool HasStickyKey(string key)
    {
        return false;
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    
    /// <summary>
    /// Erases every PlayerPrefs key of the app, not only keys written through this class.
    /// </summary>
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Writes pending changes to disk immediately.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.Save();
    }
    
    public static string ShowStickyAll()
    {
        return string.Empty;
    }
}
