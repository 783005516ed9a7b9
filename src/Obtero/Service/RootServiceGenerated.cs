/*
 * Start-up calls to the backend, each run through ApplicationLogic.Execute. On a failed reply,
 * each call passes the metadata to onFailure and returns. On success it stores what the reply says
 * and then calls onSuccess. Ping sets the server clock, RequiredVersionJson hands the version
 * fields to the caller, and ClientDataJson and StartupJson load MasterDataManager.
 * ClientDataJsonFromCache and DeleteClientDataCache work on files under
 * BackendLogic.CacheFilePath.
 */
using System;
using System.IO;
using Beltelio.Logic.Backend;
using Beltelio.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obtero.Common;
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	/// <summary>
	/// 起動まわりの API
	/// </summary>
	public class RootServiceGenerated : AbstractService
	{
		public delegate void OnSuccessPing();

		public delegate void OnSuccessRequiredVersionJson(string requiredVersion, string latestVersion, string appleGuardVersion, int clientDataVersion, string redirectUrl, string startupJsonFileName);

		public delegate void OnSuccessClientDataJson();

		public delegate void OnSuccessStartupJson();

		public delegate void OnSuccessRequestChallenge(Metadata metadata, string challenge);

		/// <summary>
		/// File names given to BackendLogic.CacheFilePath. ClientDataJson writes the version file,
		/// and DeleteClientDataCache removes both files.
		/// </summary>
		private static readonly string CLIENT_DATA_VERSION_CACHE = "client_data_version.dat";
		private static readonly string CLIENT_DATA_CACHE = "client_data.dat";

		public static RootService New()
		{
			return new RootService();
		}

		/// <summary>
		/// サーバー時間の同期
		/// </summary>
		public virtual void Ping(OnSuccessPing onSuccess, OnFailure onFailure)
		{
			ApplicationLogic.Instance.Execute(new PingRequest(), metadata =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				// The server time is parsed with the invariant culture, so the device's locale
				// does not change how the date text is read.
				DateTimeUtil.SetServerTime(DateTime.Parse(metadata.backendResult.responseObject.serverTime, System.Globalization.CultureInfo.InvariantCulture));
				onSuccess();
			});
		}

		/// <summary>
		/// Passes the reply's six fields to onSuccess in the delegate's order; options are passed
		/// on to Execute.
		/// </summary>
		public virtual void RequiredVersionJson(OnSuccessRequiredVersionJson onSuccess, OnFailure onFailure, params BackendOption[] options)
		{
			ApplicationLogic.Instance.Execute(new RequiredVersionJsonRequest(), metadata =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				RequiredVersionJsonResponse response = metadata.backendResult.responseObject.GetContent<RequiredVersionJsonResponse>();
				onSuccess(response.requiredVersion, response.latestVersion, response.appleGuardVersion, response.clientDataVersion, response.redirectUrl, response.startupJsonFileName);
			}, options);
		}

		/// <summary>
		/// Fetches that version of the client data, keeps it and its version in the cache files,
		/// and loads it.
		/// </summary>
		public virtual void ClientDataJson(int version, OnSuccessClientDataJson onSuccess, OnFailure onFailure, params BackendOption[] options)
		{
			ClientDataJsonRequest request = new ClientDataJsonRequest();
			request.parameters.Add("client_data_version", version);
			ApplicationLogic.Instance.Execute(request, metadata =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				ClientDataJsonResponse response = metadata.backendResult.responseObject.GetContent<ClientDataJsonResponse>();
				// The data is loaded before the version file is written. The file holds only the
				// version, wrapped as a JsonNetBackendResponse, so ClientDataJsonFromCache can
				// read it back with T = ClientDataVersionData. onSuccess is reached only after
				// both steps.
				MasterDataManager.LoadClientData(response);
				JsonNetBackendResponse versionCache = new JsonNetBackendResponse { content = JObject.FromObject(new ClientDataVersionData { clientDataVersion = response.clientDataVersion }) };
				File.WriteAllText(BackendLogic.CacheFilePath(CLIENT_DATA_VERSION_CACHE), JsonConvert.SerializeObject(versionCache));
				onSuccess();
			}, options);
		}

		/// <summary>
		/// Loads a cache file written by ClientDataJson: the version (ClientDataVersionData) or
		/// the client data itself (ClientDataJsonResponse). False when it can't be read.
		/// </summary>
		public virtual bool ClientDataJsonFromCache<T>(string path) where T : AbstractEntity
		{
			T content;
			try
			{
				// Any exception while reading, parsing or unwrapping the file, a missing file
				// included, is logged as a warning and gives false.
				content = JsonConvert.DeserializeObject<JsonNetBackendResponse>(File.ReadAllText(path)).GetContent<T>();
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogWarning("client data cache unreadable: " + e.Message);
				return false;
			}
			// The type of the content decides where it goes: a version sets
			// MasterDataManager.clientDataVersion, and client data is loaded in full. Any other T
			// is not stored.
			if (content is ClientDataVersionData)
			{
				MasterDataManager.clientDataVersion = (content as ClientDataVersionData).clientDataVersion;
			}
			else if (content is ClientDataJsonResponse)
			{
				MasterDataManager.LoadClientData(content as ClientDataJsonResponse);
			}
			// A file that parses to null content gives false and leaves MasterDataManager as it
			// was.
			return content != null;
		}

		/// <summary>
		/// Loads the start-up data (maintenance, feature switches, timeout) from that file.
		/// </summary>
		public virtual void StartupJson(string fileName, OnSuccessStartupJson onSuccess, OnFailure onFailure, params BackendOption[] options)
		{
			StartupJsonRequest request = new StartupJsonRequest();
			// A null fileName is sent as an empty string in the URL parameters.
			request.urlParameters.Add("file_name", fileName ?? string.Empty);
			ApplicationLogic.Instance.Execute(request, metadata =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				// The reply content goes to LoadTables as a plain JObject, with no typed response
				// class.
				MasterDataManager.LoadTables(metadata.backendResult.responseObject.GetContent<JObject>());
				onSuccess();
			}, options);
		}

		public virtual void DeleteClientDataCache()
		{
			// A file that does not exist is not an error for File.Delete.
			File.Delete(BackendLogic.CacheFilePath(CLIENT_DATA_VERSION_CACHE));
			File.Delete(BackendLogic.CacheFilePath(CLIENT_DATA_CACHE));
		}
	}
}
