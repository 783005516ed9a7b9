using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using Obtero.Common;
using Obtero.Logic;
using Obtero.Models.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// One game server stand-in for the test run, on a free loopback port that the game is pointed at
/// through its setting, and a fresh start of the game for each test.
/// </summary>
public static class TestHost
{
    public static GameServer.Server server;

    [ModuleInitializer]
    internal static void StartServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new GameServer.Server(port);
        server.Start();
        Environment.SetEnvironmentVariable("PROGRAM_API_URL", server.baseUrl);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
    }

    private class FreshLogic : ApplicationLogic
    {
        public static void Drop()
        {
            _instance = null;
        }
    }

    /// <summary>A first run of the game on a new device against a server in its starting state:
    /// no caches, no settings, master data from src/Resources.</summary>
    public static void Fresh()
    {
        server.Reset();
        PushNotification.Reset();
        PlayerPrefs.DeleteAll();
        foreach (string file in Directory.GetFiles(Application.persistentDataPath))
        {
            File.Delete(file);
        }
        NewRun();
        MasterDataManager.LoadResources(MasterDataJson);
    }

    /// <summary>The game started again on the same device: no objects, no singletons, no state in
    /// memory; files, settings and the server are kept.</summary>
    public static void NewRun()
    {
        FrameDriver.Reset();
        FreshLogic.Drop();
        typeof(MyUserData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        StateManager.Instance.Clear();
    }

    public static string MasterDataJson
    {
        get { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "master_data.json")); }
    }

    /// <summary>Runs frames until the condition holds; fails the test on a timeout.</summary>
    public static void Until(Func<bool> condition, float seconds = 20f)
    {
        Assert.True(FrameDriver.RunUntil(condition, seconds), "timed out");
    }

    /// <summary>The server moves its one user to that tutorial phase.</summary>
    public static void SetTutorialPhase(int phase)
    {
        lock (server.sync)
        {
            server.users.Single().tutorialPhaseId = phase;
        }
    }

    /// <summary>Bootstraps and logs in as the game's start does, and waits for the user info.</summary>
    public static void Login()
    {
        bool done = false;
        Metadata failure = null;
        ApplicationLogic.Instance.PrepareBootstrap(MasterDataJson, () => { }, status => { });
        ApplicationLogic.Instance.Bootstrap(() =>
            Obtero.Service.UserServiceGenerated.New().Login(() =>
                Obtero.Service.UserServiceGenerated.New().Userinfo(meta => done = true, meta => failure = meta),
                meta => failure = meta),
            meta => failure = meta);
        Until(() => done || failure != null);
        Assert.Null(failure);
    }
}
