/*
 * Drives the game's start-up against the test server. The constructor resets everything to a first
 * run on a new device. Boot then imitates a later start of the same device: it drops in-memory
 * state, calls PrepareBootstrap and then Bootstrap, and runs frames until both the cache-status
 * callback and a result have arrived. Files and server settings carry over from one Boot call to
 * the next, so each step of a test depends on what the step before left on disk and on the server
 * fields set just before it.
 */
using System;
using System.IO;
using System.Linq;
using Beltelio.Logic.Backend;
using Obtero.Common;
using Obtero.Logic;
using Obtero.Models.Data;
using UnityEngine;
using Xunit;

public class StartupTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so every test begins with a reset server, empty
    /// settings, an empty cache folder and master data loaded from resources.
    /// </summary>
    public StartupTests()
    {
        TestHost.Fresh();
    }

    /// <summary>
    /// These are the two client-data cache files. The tests check them together: both exist after a
    /// fetch, and both are gone after a stale cache or ClearCache.
    /// </summary>
    private static string VersionCache { get { return BackendLogic.CacheFilePath("client_data_version.dat"); } }
    private static string DataCache { get { return BackendLogic.CacheFilePath("client_data.dat"); } }

    /// <summary>A new run's start-up: master data, the loading thread, then the bootstrap.</summary>
    private static Metadata Boot(out ApplicationLogic.ClientDataCacheStatus? cacheStatus)
    {
        // NewRun is used here instead of Fresh, so the files, settings and server state left by
        // earlier Boot calls survive, as they would on a restart.
        TestHost.NewRun();
        ApplicationLogic.ClientDataCacheStatus? status = null;
        Metadata result = null;
        // Boot waits for the status callback as well as the result, so the out value has been set
        // before Boot returns.
        ApplicationLogic.Instance.PrepareBootstrap(TestHost.MasterDataJson, () => { }, s => status = s);
        // On success the result is a new success Metadata. On failure it is the metadata passed
        // back, which carries the error id that the tests check.
        ApplicationLogic.Instance.Bootstrap(() => result = Metadata.CreateSuccess(), meta => result = meta);
        TestHost.Until(() => result != null && status != null);
        cacheStatus = status;
        return result;
    }

    [Fact]
    public void TheGameStartsAndLogsIn()
    {
        // Building the prefab runs the whole start sequence by itself; the test only waits for
        // login to fill in the user id.
        PrefabBuilder.Build<ApplicationManager>();
        TestHost.Until(() => MyUserData.Instance.id != 0);

        Assert.Equal(TestHost.server.users.Single().id, MyUserData.Instance.id);
        Assert.Equal(100, MyUserData.Instance.gold);
        Assert.Equal(2, MasterDataManager.clientDataVersion);
        Assert.Equal(3, MasterDataManager.collections.Count);
        Assert.Equal(10f, MasterDataManager.httpTimeoutSecs);
        Assert.Equal(1, PushNotification.registerCount);
        Assert.Empty(SystemMessageManager.Instance.dialogs);
        Assert.True(MyUserData.Instance.IsInFirstTutorial());

        // Once the server has moved the user on, the next start on this device is past the first tutorial.
        TestHost.SetTutorialPhase(1);
        // The second start keeps the device's files and settings and differs from the first only
        // by the tutorial phase changed on the server.
        TestHost.NewRun();
        PrefabBuilder.Build<ApplicationManager>();
        TestHost.Until(() => MyUserData.Instance.id != 0);
        Assert.False(MyUserData.Instance.IsInFirstTutorial());
    }

    [Fact]
    public void ClientDataIsFetchedCachedReusedAndDroppedWhenStale()
    {
        ApplicationLogic.ClientDataCacheStatus? status;
        // After Fresh the first boot finds no cache, so the status is NotUse and one
        // client_data_json request is made with version 2.
        Assert.True(Boot(out status).isSuccess);
        Assert.Equal(ApplicationLogic.ClientDataCacheStatus.NotUse, status);
        Assert.True(File.Exists(VersionCache) && File.Exists(DataCache));
        Assert.Equal(1, TestHost.server.calls.Count(c => c == "client_data_json?client_data_version=2"));

        // The next start reads the cache instead of asking the server.
        Assert.True(Boot(out status).isSuccess);
        Assert.Equal(ApplicationLogic.ClientDataCacheStatus.Use, status);
        // There is still only one request in total, because the cached copy served this boot.
        Assert.Equal(1, TestHost.server.calls.Count(c => c.StartsWith("client_data_json")));
        Assert.Equal(2, MasterDataManager.clientDataVersion);
        Assert.Equal(3, MasterDataManager.collections.Count);
        // Two boots leave a single push registration.
        Assert.Equal(1, PushNotification.registerCount);

        // A cached body older than the required version is deleted and reported.
        File.WriteAllText(DataCache, File.ReadAllText(DataCache).Replace("\"client_data_version\":2", "\"client_data_version\":1"));
        // This boot's result is not asserted; only the reported status and the removal of both
        // files are checked.
        Boot(out status);
        Assert.Equal(ApplicationLogic.ClientDataCacheStatus.FailedToUse, status);
        Assert.False(File.Exists(VersionCache) || File.Exists(DataCache));

        // A newer version on the server is fetched again.
        TestHost.server.clientDataVersion = 3;
        Assert.True(Boot(out status).isSuccess);
        Assert.Equal(ApplicationLogic.ClientDataCacheStatus.NotUse, status);
        Assert.Equal(3, MasterDataManager.clientDataVersion);

        ApplicationLogic.ClearCache();
        Assert.False(File.Exists(VersionCache) || File.Exists(DataCache));
    }

    [Fact]
    public void StartUpStopsForAnOldClientARedirectAndMaintenance()
    {
        ApplicationLogic.ClientDataCacheStatus? status;
        // 1.10 comes after the client's 1.5.
        TestHost.server.requiredVersion = "1.10";
        // Start-up fails, but the status callback still fires, reporting NotUse.
        Assert.Equal(ErrorData.ErrorId.ClientAppVersionError, Boot(out status).error.errorId);
        Assert.Equal(ApplicationLogic.ClientDataCacheStatus.NotUse, status);

        TestHost.server.requiredVersion = "1.0";
        TestHost.server.redirectUrl = "https://example.com/moved";
        // When the server sends a redirect address, start-up fails with ClientCantStart and the
        // address is kept in MasterDataManager.
        Assert.Equal(ErrorData.ErrorId.ClientCantStart, Boot(out status).error.errorId);
        Assert.Equal("https://example.com/moved", MasterDataManager.redirectUrl);

        TestHost.server.redirectUrl = null;
        // A window from an hour ago to an hour from now covers the present time; the logged
        // startup_json call shows that the check went through the server.
        TestHost.server.maintenanceStart = DateTime.Now.AddHours(-1);
        TestHost.server.maintenanceEnd = DateTime.Now.AddHours(1);
        Metadata maintenance = Boot(out status);
        Assert.Equal(ErrorData.ErrorId.UnderMaintenance, maintenance.error.errorId);
        Assert.Contains(TestHost.server.calls, c => c.StartsWith("startup_json?"));

        // Once the window has ended a minute ago, the same boot succeeds.
        TestHost.server.maintenanceEnd = DateTime.Now.AddMinutes(-1);
        Assert.True(Boot(out status).isSuccess);
    }
}
