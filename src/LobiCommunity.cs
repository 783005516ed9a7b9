/*
 * Opens the community in its installed Android app, or in the web page through Application.OpenURL
 * when the app is missing or its launch intent can't be obtained. Both public Open overloads first
 * ask AndroidFunctionWrapper whether the package is installed. They then pass a web fallback URL
 * and an app-scheme URI to the three-argument OpenAndroid, which sends an ACTION_VIEW intent from
 * the current Unity activity. The group-id overload targets that group on both paths, while the
 * other uses the page URL and the category URI built from BuildPreference.
 */
using System;
using UnityEngine;

public class LobiCommunity
{
    private const string kLobiUrlScheme = "lobi://";
    private const string kLobiPackageName = "com.beltelio.nakamap";

    // {0} はコミュニティのカテゴリID
    private const string kLobiCommunityAppUrlBase = "lobi://public_groups_tree?category={0}";
    private const string kLobiCommunityPageUrlBase = "https://web.lobi.co/game/koshien_pocket";
    private const string kLobiCommunityAppGroupUrlBase = "lobi://group/";
    

    /// <summary>
    /// Read on each access from the shared BuildPreference instance, so the app URI reflects its
    /// current lobiCommunityId.
    /// </summary>
    private static string appCategoryId
    {
        get
        {
            return _preference.lobiCommunityId;
        }
    }
    private static BuildPreference _preference = new BuildPreference();
    private static string lobiCommunityAppUrl
    {
        get
        {
            return string.Format(kLobiCommunityAppUrlBase, appCategoryId);
        }
    }
    private static string lobiCommunityPageUrl
    {
        get
        {
            return kLobiCommunityPageUrlBase;
        }
    }

    private static string GetLobiCommunityAppUrlGroupUid(string groupUid)
    {
        return kLobiCommunityAppGroupUrlBase + groupUid;
    }
    private static string GetLobiCommunityPageUrlGroupUid(string groupUid)
    {
        // Appends /group/ and the id to the page URL; Open's browser path uses it, and OpenAndroid
        // uses it as the fallback when no launch intent is found.
        return lobiCommunityPageUrl + "/group/" + groupUid;
    }
    /// <summary>
    /// Lobiコミュニティを開く
    /// </summary>
    public static void Open(string groupUid)
    {
        if (LobiCommunityAvailable())
        {
            OpenAndroidGroup(groupUid);
        }
        else
        {
            Application.OpenURL(GetLobiCommunityPageUrlGroupUid(groupUid));
        }
    }
    /// <summary>
    /// Lobiコミュニティを開く
    /// </summary>
    public static void Open()
    {
        if (LobiCommunityAvailable())
        {
            OpenAndroid();
        }
        else
        {
            Application.OpenURL(lobiCommunityPageUrl);
        }
    }
    /// <summary>
    /// Lobiが使用可能か
    /// </summary>
    public static bool LobiCommunityAvailable()
    {
        return AndroidFunctionWrapper.applicationInstalled(kLobiPackageName);
    }

    private static void OpenAndroidGroup(string groupUid)
    {
        OpenAndroid(GetLobiCommunityPageUrlGroupUid(groupUid), GetLobiCommunityAppUrlGroupUid(groupUid));
    }
    private static void OpenAndroid()
    {
        OpenAndroid(lobiCommunityPageUrl, lobiCommunityAppUrl);
    }
    /// <summary>
    /// Falls back to communityPageUrl when the package manager returns no launch intent or the
    /// lookup throws. Otherwise it disposes the probe intent and starts a separate VIEW intent
    /// carrying communityAppUrl from the current activity.
    /// </summary>
    private static void OpenAndroid(string communityPageUrl, string communityAppUrl)
    {
        // The using blocks release the JNI proxies for UnityPlayer, the activity and the package
        // manager when the method leaves, including on the early fallback return.
        using(var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using(var packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
        {
            AndroidJavaObject launchIntent = null;
            try
            {
                launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", kLobiPackageName);    
            }
            catch (Exception)
            {
            }
            if (null == launchIntent)
            {
                Application.OpenURL(communityPageUrl);
                return;
            }
            else
            {
                launchIntent.Dispose();
            }
            using(var intentObject = new AndroidJavaObject("android.content.Intent"))
            using(var uriClass = new AndroidJavaClass("android.net.Uri"))
            {
                intentObject.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
                intentObject.Call<AndroidJavaObject>(
                    "setData",
                    uriClass.CallStatic<AndroidJavaObject>("parse", communityAppUrl));
                activity.Call("startActivity", intentObject);
            }
        }
    }
}
