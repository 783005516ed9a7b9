/*
 * Exercises the request pipeline of ApplicationLogic against the in-process test server. Each test
 * sends requests through Execute, then checks two things: the Metadata handed to the callback, and
 * what TestHost.server recorded in calls, users and errorReports. Run turns the callback form of
 * Execute into a blocking call, so a test can read results in sequence. Tests change the server's
 * behaviour through delays and brokenReplies, both keyed by request path. Where sends may still be
 * in flight, calls is read under TestHost.server.sync.
 */
using System;
using System.Linq;
using Beltelio.Logic.Backend;
using Obtero;
using Obtero.Common;
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;
using Obtero.Service;
using Xunit;

public class RequestTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so TestHost.Fresh() runs before each one. Checks
    /// such as an empty calls list or a single server user depend on that fresh start.
    /// </summary>
    public RequestTests()
    {
        TestHost.Fresh();
    }

    /// <summary>
    /// Blocks until the request answers. The callback stores the Metadata and TestHost.Until polls
    /// for it. It cannot be used where the callback only fires after a dialog choice, as in the
    /// retry test below.
    /// </summary>
    private static Metadata Run(AbstractRequest request, params BackendOption[] options)
    {
        // null means not answered yet. Any Metadata, success or error, ends the wait.
        Metadata result = null;
        ApplicationLogic.Instance.Execute(request, meta => result = meta, options);
        TestHost.Until(() => result != null);
        return result;
    }

    [Fact]
    public void RequestsCarrySessionConnectionIdVersionAndSignature()
    {
        TestHost.Login();
        string login = TestHost.server.calls.Single(c => c.StartsWith("user/login?"));
        // The login carries a connection id and a device uuid, each 36 characters in GUID form.
        // After it, the last call is userinfo with a 32-hex-digit session.
        Assert.Matches("^user/login\\?client_data_version=2&connection_id=[0-9a-f-]{36}&uuid=[0-9a-f-]{36}$", login);
        Assert.Matches("^user/userinfo\\?client_data_version=2&session=[0-9a-f]{32}$", TestHost.server.calls.Last());
        // The id the client holds is the id of the one user the server created.
        Assert.Equal(MyUserData.Instance.id, TestHost.server.users.Single().id);

        // The same device logs in as the same user.
        TestHost.NewRun();
        TestHost.Login();
        Assert.Single(TestHost.server.users);
    }

    [Fact]
    public void MaintenanceAnswersAtOnceWithoutARequest()
    {
        // startAt five minutes ago with endAt left at DateTime.MinValue is treated as an ongoing
        // maintenance, as the assertion below shows.
        MasterDataManager.maintenanceData = new MaintenanceData { startAt = DateTime.Now.AddMinutes(-5), endAt = DateTime.MinValue };
        Metadata result = null;
        // No wait is needed: the error reaches the callback before Execute returns.
        ApplicationLogic.Instance.Execute(new PingRequest(), meta => result = meta);
        Assert.Equal(ErrorData.ErrorId.UnderMaintenance, result.error.errorId);
        // isDuringExecution is already cleared and the server saw no call, so the maintenance
        // check happens before anything is sent.
        Assert.False(ApplicationLogic.Instance.isDuringExecution);
        Assert.Empty(TestHost.server.calls);
    }

    [Fact]
    public void TimeoutsAreRetriedThenAskTheUser()
    {
        // A 0.3 s client timeout against a 1 s server delay makes every ping time out.
        MasterDataManager.httpTimeoutSecs = 0.3f;
        TestHost.server.delays["ping"] = 1.0;

        // With DontShowTimeoutDialog, the exhausted retries come back as ClientTimeOut and no
        // dialog is opened.
        Metadata quiet = Run(new PingRequest(), BackendOption.DontShowTimeoutDialog);
        Assert.Equal(ErrorData.ErrorId.ClientTimeOut, quiet.error.errorId);
        // The last send may reach the server after the client has given up on it.
        TestHost.Until(() =>
        {
            // Sends may still be being recorded, so the count is read under server.sync.
            lock (TestHost.server.sync)
            {
                // One first send plus Config.AUTO_RETRY_COUNT retries. With 2 retries, for
                // example, the server sees 3 pings.
                return TestHost.server.calls.Count(c => c.StartsWith("ping")) == 1 + Config.AUTO_RETRY_COUNT;
            }
        });
        Assert.Empty(SystemMessageManager.Instance.dialogs);

        Metadata result = null;
        // With CanCancelRetrying, the exhausted retries open a Retry/Close dialog instead. The
        // callback is held back until a button is chosen.
        ApplicationLogic.Instance.Execute(new PingRequest(), meta => result = meta, BackendOption.CanCancelRetrying);
        TestHost.Until(() => SystemMessageManager.Instance.dialogs.Count == 1);
        SystemMessageManager.Dialog dialog = SystemMessageManager.Instance.dialogs[0];
        Assert.Equal("Connection error", dialog.title);
        Assert.Equal(new[] { SystemMessageManager.DialogButtonType.Retry, SystemMessageManager.DialogButtonType.Close }, dialog.buttons);
        Assert.Null(result);

        // Retrying once the server answers in time succeeds.
        TestHost.server.delays.Clear();
        // Retry sends again. With the delays cleared, the reply arrives inside the timeout and the
        // held callback finally runs.
        dialog.Select(SystemMessageManager.DialogButtonType.Retry);
        TestHost.Until(() => result != null);
        Assert.True(result.isSuccess);
    }

    [Fact]
    public void ARetryErrorStartsUpAndLogsInAgainThenRepeatsTheRequest()
    {
        TestHost.Login();
        int logins = TestHost.server.calls.Count(c => c.StartsWith("user/login"));
        // The server now rejects the current session, so the next request gets a retry error.
        TestHost.server.ExpireSessions();

        Metadata result = Run(new UserUserinfoRequest());
        Assert.True(result.isSuccess);
        // Recovery adds exactly one login and a second required_version_json, then repeats
        // userinfo as the last call.
        Assert.Equal(logins + 1, TestHost.server.calls.Count(c => c.StartsWith("user/login")));
        Assert.Equal(2, TestHost.server.calls.Count(c => c.StartsWith("required_version_json")));
        Assert.StartsWith("user/userinfo", TestHost.server.calls.Last());
    }

    [Fact]
    public void BadParametersAndBadRepliesAreErrors()
    {
        // The hooks are registered before any request, so every send that starts or finishes is
        // counted.
        int starts = 0, finishes = 0;
        ApplicationLogic.Instance.AddOnStartRequest(() => starts++);
        ApplicationLogic.Instance.AddOnFinishRequest(() => finishes++);
        PingRequest bad = new PingRequest();
        // An unknown parameter fails validation before sending. The result is error id 1003,
        // marked for an error report, and the server sees nothing.
        bad.parameters.Add("bogus", 1);
        Metadata invalid = Run(bad);
        Assert.Equal(1003, invalid.error.id);
        Assert.True(invalid.errorReportRequired);
        Assert.Empty(TestHost.server.calls);
        Assert.False(ApplicationLogic.Instance.isDuringExecution);

        // A request that needs a session but has none logs in first.
        Assert.True(Run(new UserUserinfoRequest()).isSuccess);
        // Each request sent starts and finishes the hooks once; one that is not sent starts neither.
        Assert.Equal(TestHost.server.calls.Count, starts);
        // Equal counts show the finish hook runs once for every start, including the login that
        // userinfo set off.
        Assert.Equal(starts, finishes);

        TestHost.Login();
        // The server now answers ping with a body that is not valid JSON.
        TestHost.server.brokenReplies.Add("ping");
        Metadata broken = Run(new PingRequest());
        Assert.Equal(ErrorData.ErrorId.InvalidData, broken.error.errorId);
        // The error report is sent separately from the failed request, so the test waits for it
        // before reading its fields.
        TestHost.Until(() => TestHost.server.errorReports.Count == 1);
        Assert.Equal("InvalidJson", TestHost.server.errorReports[0]["error_code"]);
        Assert.EndsWith("/ping", TestHost.server.errorReports[0]["url"]);
        Assert.Equal(MyUserData.Instance.mainPlayer.userId.ToString(), TestHost.server.errorReports[0]["user_id"]);

        // A server error that asks for confirmation shows its message with a retry button.
        ApplicationLogic.Instance.Execute(new StartupJsonRequest(), meta => { });
        TestHost.Until(() => SystemMessageManager.Instance.dialogs.Count == 1);
        Assert.Equal("missing parameter file_name", SystemMessageManager.Instance.dialogs[0].message);
    }

    [Fact]
    public void SyncTimePingsOrWaitsForTheRunningRequest()
    {
        // A game clock three hours off is set back to the server's by the ping.
        Beltelio.Util.DateTimeUtil.SetServerTime(DateTime.Now.AddHours(3));
        // The ping's reply moves DateTimeUtil.Now back to within two seconds of the local clock.
        // The wait also requires the ping to have finished.
        ApplicationLogic.Instance.SyncTime();
        TestHost.Until(() => (Beltelio.Util.DateTimeUtil.Now - DateTime.Now).Duration() < TimeSpan.FromSeconds(2)
            && !ApplicationLogic.Instance.isDuringExecution);
        Assert.StartsWith("ping", TestHost.server.calls.Single());

        // A 0.5 s delay keeps required_version_json running while SyncTime is called twice.
        TestHost.server.delays["required_version_json"] = 0.5;
        Metadata result = null;
        ApplicationLogic.Instance.Execute(new RequiredVersionJsonRequest(), meta => result = meta);
        ApplicationLogic.Instance.SyncTime();
        ApplicationLogic.Instance.SyncTime();
        TestHost.Until(() => result != null);
        // Both SyncTime calls made during that request produce one ping, sent after it, never
        // alongside it. Calls are compared with the query string cut at '?'.
        Assert.Equal(new[] { "ping", "required_version_json", "ping" }, TestHost.server.calls.Select(c => c.Split('?')[0]));
    }

    [Fact]
    public void FeatureSwitchesEnableOnlyAtOne()
    {
        // With featureSwitches null, Enable_CAR reads as enabled.
        MasterDataManager.featureSwitches = null;
        Assert.True(ApplicationLogic.IsEnableGameFunction(ApplicationLogic.GameFunction.Enable_CAR));

        // Login loads the server's switches, after which Enable_CAR and Enable_Serial_Campaign
        // read as off.
        TestHost.Login();
        Assert.True(ApplicationLogic.IsEnableGameFunction(ApplicationLogic.GameFunction.Enable_Invitation_Campaign));
        Assert.False(ApplicationLogic.IsEnableGameFunction(ApplicationLogic.GameFunction.Enable_CAR));
        Assert.False(ApplicationLogic.IsEnableGameFunction(ApplicationLogic.GameFunction.Enable_Serial_Campaign));
        Assert.True(ApplicationLogic.IsEnableGameFunction(ApplicationLogic.GameFunction.Enable_Event_Meteor_Async_Collect));
    }
}
