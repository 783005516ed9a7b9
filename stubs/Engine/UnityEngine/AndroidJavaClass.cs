// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass; no Android device here): plays the device
// for the calls the game makes: UnityPlayer.currentActivity, the activity's package manager, a package's launch intent,
// an Intent with its action and data, Uri.parse, and startActivity, which is recorded. Host-side (not Unity API): the
// apps installed on the device, none until a run or a test marks one so, and the activities started.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Host-side: the installed packages, each with whether it has a launch intent.</summary>
        public static readonly Dictionary<string, bool> installedPackages = new Dictionary<string, bool>();

        /// <summary>Host-side: each intent started, as "action data".</summary>
        public static readonly List<string> startedActivities = new List<string>();

        private readonly string _className;
        private string _action;
        private string _data;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Invoke(fieldName, new object[0]);
        }

        public void Dispose()
        {
        }

        private object Invoke(string member, object[] args)
        {
            switch (_className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getLaunchIntentForPackage":
                    bool launchable;
                    return installedPackages.TryGetValue((string)args[0], out launchable) && launchable ? new AndroidJavaObject("android.content.Intent") : null;
                case "android.net.Uri.parse":
                    return new AndroidJavaObject("android.net.Uri") { _data = (string)args[0] };
                case "android.content.Intent.setAction":
                    _action = (string)args[0];
                    return this;
                case "android.content.Intent.setData":
                    _data = ((AndroidJavaObject)args[0])._data;
                    return this;
                case "android.app.Activity.startActivity":
                    AndroidJavaObject intent = (AndroidJavaObject)args[0];
                    startedActivities.Add(intent._action + " " + intent._data);
                    return null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + _className + "." + member);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }
}
