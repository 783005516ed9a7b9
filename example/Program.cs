// The host's part: what Unity does when the app starts. It drives frames, builds the boot object as a
// prefab would be loaded, and prints what the game reached. The game server stand-in must be running.
using System;
using Obtero.Models.Data;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        PrefabBuilder.Build<ApplicationManager>();
        bool reached = FrameDriver.RunUntil(() => MyUserData.Instance.id != 0 || SystemMessageManager.Instance.dialogs.Count > 0, 60f);
        ScreenDump.Print(ApplicationManager.Instance.gameObject);
        foreach (SystemMessageManager.Dialog dialog in SystemMessageManager.Instance.dialogs)
        {
            Console.WriteLine("Open dialog: " + dialog.title + ": " + dialog.message);
        }
        Console.WriteLine(reached && MyUserData.Instance.id != 0
            ? "Reached: logged in as user " + MyUserData.Instance.id + " (gold " + MyUserData.Instance.gold + ", coin " + MyUserData.Instance.coin + ")"
            : "Did not log in");
        return MyUserData.Instance.id != 0 ? 0 : 1;
    }
}
