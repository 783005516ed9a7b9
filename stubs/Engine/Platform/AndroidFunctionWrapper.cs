// Stand-in for the game's Android plugin wrapper: an app counts as installed only when it is among the Android bridge
// stand-in's installed packages (AndroidJavaObject.installedPackages), which a run or a test fills.
using UnityEngine;

public static class AndroidFunctionWrapper
{
    public static bool applicationInstalled(string packageName)
    {
        return AndroidJavaObject.installedPackages.ContainsKey(packageName);
    }
}
