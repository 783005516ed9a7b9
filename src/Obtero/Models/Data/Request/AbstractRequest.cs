using System;
using System.Collections.Generic;
using System.Linq;
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	/// <summary>
	/// Base of API requests: the endpoint, its method, its parameters and what it needs sent with it.
	/// </summary>
	public abstract class AbstractRequest
	{
		private static readonly string[] COMMON_PARAMETER_NAMES = { "session", "connection_id", "client_data_version" };

		private readonly string _path;

		protected AbstractRequest(string path, BackendRequest.Method requestMethod)
		{
			_path = path;
			this.requestMethod = requestMethod;
		}

		public BackendRequest.Method requestMethod { get; private set; }

		/// <summary>
		/// Config.API_URL, the path, then the URL parameters as a query.
		/// </summary>
		public string url
		{
			get
			{
				string query = string.Join("&", urlParameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
				return Config.API_URL + _path + (query.Length == 0 ? string.Empty : "?" + query);
			}
		}

		public Dictionary<string, object> parameters = new Dictionary<string, object>();

		public Dictionary<string, string> urlParameters = new Dictionary<string, string>();

		/// <summary>
		/// Where a successful reply is also kept, or null.
		/// </summary>
		public virtual string cachePath
		{
			get { return null; }
		}

		public virtual bool isSessionRequired
		{
			get { return true; }
		}

		public virtual bool isConnectionIdRequired
		{
			get { return false; }
		}

		public virtual bool isSignatureRequired
		{
			get { return false; }
		}

		/// <summary>
		/// The names this endpoint takes, besides session, connection_id and client_data_version.
		/// </summary>
		protected virtual string[] parameterNames
		{
			get { return new string[0]; }
		}

		public int autoRetriedCount { get; private set; }

		public void IncrementAutoRetriedCount()
		{
			autoRetriedCount++;
		}

		public void ResetAutoRetriedCount()
		{
			autoRetriedCount = 0;
		}

		/// <summary>
		/// The invalid parameter names: each name this endpoint does not take, and session or
		/// connection_id when required but missing.
		/// </summary>
		public List<string> Validate(Dictionary<string, object> sendingParameters)
		{
			List<string> invalidNames = sendingParameters.Keys.Where(name => !parameterNames.Contains(name) && !COMMON_PARAMETER_NAMES.Contains(name)).ToList();
			if (isSessionRequired && (!sendingParameters.ContainsKey("session") || string.IsNullOrEmpty(sendingParameters["session"] as string)))
			{
				invalidNames.Add("session");
			}
			if (isConnectionIdRequired && !sendingParameters.ContainsKey("connection_id"))
			{
				invalidNames.Add("connection_id");
			}
			return invalidNames;
		}
	}
}
