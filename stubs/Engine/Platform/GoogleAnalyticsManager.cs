// Stand-in for the analytics plugin: records each hit it is given, as "kind: values".
using System.Collections.Generic;

public class GoogleAnalyticsManager
{
    private static GoogleAnalyticsManager _instance;

    public static GoogleAnalyticsManager Instance
    {
        get { return _instance ?? (_instance = new GoogleAnalyticsManager()); }
    }

    public readonly GoogleAnalyticsTracker analytics = new GoogleAnalyticsTracker();
}

public class GoogleAnalyticsTracker
{
    /// <summary>
    /// Hits are only kept in this list and none is sent to Google Analytics, unlike the plugin.
    /// </summary>
    public readonly List<string> hits = new List<string>();

    public void TrackTiming(string category, string variable, string label)
    {
        hits.Add("timing: " + category + "/" + variable + "/" + label);
    }

    public void TrackEvent(string category, string action, string label, long value)
    {
        hits.Add("event: " + category + "/" + action + "/" + label + "/" + value);
    }

    public void TrackScreenview(string screen)
    {
        hits.Add("screen: " + screen);
    }
}
