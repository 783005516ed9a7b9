// Stand-in for the push notification plugin: registering succeeds at once and reports a new device token.
using System;
using System.Collections.Generic;

public static class PushNotification
{
    private static readonly List<Action<string>> _onRegister = new List<Action<string>>();

    public static bool isRegisted { get; private set; }

    /// <summary>How many times Register was called.</summary>
    public static int registerCount { get; private set; }

    public static void AddOnRegisterListener(Action<string> listener)
    {
        _onRegister.Add(listener);
    }

    public static void Register(string apiKey)
    {
        registerCount++;
        isRegisted = true;
        string token = "push-" + Guid.NewGuid().ToString("N");
        Action<string>[] listeners = _onRegister.ToArray();
        _onRegister.Clear();
        foreach (Action<string> listener in listeners)
        {
            listener(token);
        }
    }

    /// <summary>Back to a device that never registered.</summary>
    public static void Reset()
    {
        _onRegister.Clear();
        isRegisted = false;
        registerCount = 0;
    }
}
