// Stand-in for NGUI's Localization: key to text, read from the strings file Resources/Localization.txt
// (one "key,text" line each; a key with no text gives the key itself).
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
    private static Localization _instance;
    private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

    public static Localization instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Localization();
                TextAsset strings = Resources.Load<TextAsset>("Localization");
                foreach (string line in strings == null ? new string[0] : strings.text.Split('\n'))
                {
                    int comma = line.IndexOf(',');
                    if (comma > 0)
                    {
                        _instance._texts[line.Substring(0, comma)] = line.Substring(comma + 1).TrimEnd('\r').Replace("\\n", "\n");
                    }
                }
            }
            return _instance;
        }
    }

    public string Get(string key)
    {
        string text;
        return _texts.TryGetValue(key, out text) ? text : key;
    }
}
