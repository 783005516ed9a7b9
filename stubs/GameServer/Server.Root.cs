// Game server stand-in: start-up endpoints (required version, client data, start-up data), ping and error report.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        public string requiredVersion;
        public string latestVersion;
        public string appleGuardVersion;
        /// <summary>When set, the client may not start and goes here.</summary>
        public string redirectUrl;
        /// <summary>The client data version the server has (data/client_data.json's unless changed).</summary>
        public int clientDataVersion;
        public string startupFileName;
        /// <summary>When set, the start-up data announces this maintenance term.</summary>
        public DateTime? maintenanceStart;
        public DateTime? maintenanceEnd;
        /// <summary>Each error report received, by parameter name.</summary>
        public readonly List<Dictionary<string, string>> errorReports = new List<Dictionary<string, string>>();
        private int _tick;

        private void ResetRoot()
        {
            requiredVersion = "1.0";
            latestVersion = "1.5";
            appleGuardVersion = "1.5";
            redirectUrl = null;
            clientDataVersion = (int)ReadData("client_data.json")["client_data_version"];
            startupFileName = "startup.json";
            maintenanceStart = null;
            maintenanceEnd = null;
            errorReports.Clear();
            _tick = 0;
        }

        [Endpoint("required_version_json")]
        private object RequiredVersionJson(Call call)
        {
            return new JObject
            {
                ["required_version"] = requiredVersion,
                ["latest_version"] = latestVersion,
                ["apple_guard_version"] = appleGuardVersion,
                ["client_data_version"] = clientDataVersion,
                ["redirect_url"] = redirectUrl,
                ["startup_json_file_name"] = startupFileName,
            };
        }

        [Endpoint("client_data_json")]
        private object ClientDataJson(Call call)
        {
            JObject clientData = ReadData("client_data.json");
            clientData["client_data_version"] = clientDataVersion;
            return clientData;
        }

        [Endpoint("startup_json")]
        private object StartupJson(Call call)
        {
            string fileName = Path.GetFileName(call.Text("file_name"));
            if (!File.Exists(Path.Combine(DataDirectory, fileName)))
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "no start-up data " + fileName);
            }
            JObject startup = ReadData(fileName);
            if (maintenanceStart != null)
            {
                startup["maintenance"] = new JObject
                {
                    ["start_at"] = maintenanceStart.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    ["end_at"] = maintenanceEnd.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                };
            }
            return startup;
        }

        [Endpoint("ping")]
        private object Ping(Call call)
        {
            return new JObject { ["tick"] = ++_tick };
        }

        [Endpoint("error/report")]
        private object ErrorReport(Call call)
        {
            errorReports.Add(new Dictionary<string, string>(call.parameters));
            return new JObject();
        }
    }
}
