// The host's part: what Unity does when the app starts. It drives frames, builds the boot object as a
// prefab would be loaded, and prints the screens the game reaches. The game server stand-in must be running.
using System;
using Beltelio;
using Obtero.Models.Data;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        PrefabBuilder.Build<ApplicationManager>();
        bool reached = FrameDriver.RunUntil(() => MyUserData.Instance.id != 0 || SystemMessageManager.Instance.dialogs.Count > 0, 60f);
        ScreenDump.Print(ApplicationManager.Instance.gameObject);
        Console.WriteLine(reached && MyUserData.Instance.id != 0
            ? "Reached: logged in as user " + MyUserData.Instance.id + " (gold " + MyUserData.Instance.gold + ", coin " + MyUserData.Instance.coin + ")"
            : "Did not log in");

        if (MyUserData.Instance.id != 0)
        {
            reached = FrameDriver.RunUntil(() => SceneManager.Instance.GetCurrentMainScene() != null && !SceneManager.Instance.isLoading || SystemMessageManager.Instance.dialogs.Count > 0, 60f);
            SceneRoot main = SceneManager.Instance.GetCurrentMainScene();
            if (reached && main != null)
            {
                ScreenDump.Print(CommonScene.Instance.gameObject);
                ScreenDump.Print(main.gameObject);
                Console.WriteLine("Reached: the common screen with " + main.GetType().Name);

                // The common screen polls the footer info and updates its navigation once a second.
                bool footerUpdated = false;
                CommonScene.Instance.onFooterInfoUpdated += () => footerUpdated = true;
                if (FrameDriver.RunUntil(() => footerUpdated, 60f))
                {
                    FrameDriver.AdvanceTime(1.1f);
                    ScreenDump.Print(CommonScene.Instance.gameObject);
                    Console.WriteLine("Reached: footer info received (physical, unread count), navigation updated");
                }
            }
        }
        foreach (SystemMessageManager.Dialog dialog in SystemMessageManager.Instance.dialogs)
        {
            Console.WriteLine("Open dialog: " + dialog.title + ": " + dialog.message);
        }
        return SceneManager.Instance.GetCurrentMainScene() is MyPageScene ? 0 : 1;
    }
}
