using System;
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Beltelio.Logic.Backend
{
	/// <summary>
	/// Sends requests through its sender and hands each result to its callback on the frame thread.
	/// </summary>
	public class BackendLogic : Singleton<BackendLogic>
	{
		private IBackendSender _sender = new HttpBackendSender();

		public IBackendSender sender
		{
			get { return _sender; }
		}

		/// <summary>
		/// キャッシュファイルのパス
		/// </summary>
		public static string CacheFilePath(string name)
		{
			return Path.Combine(Application.persistentDataPath, name);
		}

		public void Send(BackendRequest request, Action<BackendResult> callback, params BackendOption[] options)
		{
			StartCoroutine(CoSend(request, callback, options));
		}

		private IEnumerator CoSend(BackendRequest request, Action<BackendResult> callback, BackendOption[] options)
		{
			BackendResult result = null;
			_sender.Send(request, options, r => result = r);
			while (System.Threading.Volatile.Read(ref result) == null)
			{
				yield return null;
			}
			if (!result.hasError && Array.IndexOf(options, BackendOption.NotParse) < 0)
			{
				Parse(result);
			}
			if (!result.hasError && request.cachePath != null)
			{
				File.WriteAllText(request.cachePath, result.responseText);
			}
			callback(result);
		}

		/// <summary>
		/// Reads the reply envelope: unreadable text is InvalidJson, a server error code is
		/// ApplicationError, a reply without content is RequiredIsNull.
		/// </summary>
		private static void Parse(BackendResult result)
		{
			try
			{
				result.responseObject = JsonConvert.DeserializeObject<JsonNetBackendResponse>(result.responseText);
			}
			catch (JsonException e)
			{
				result.errorCode = BackendResult.Error.InvalidJson;
				result.errorMessage = e.Message;
				return;
			}
			if (result.responseObject == null)
			{
				result.errorCode = BackendResult.Error.InvalidJson;
			}
			else if (result.responseObject.error != 0)
			{
				result.errorCode = BackendResult.Error.ApplicationError;
				result.errorMessage = result.responseObject.message;
			}
			else if (result.responseObject.content == null)
			{
				result.errorCode = BackendResult.Error.RequiredIsNull;
				result.errorMessage = "content is null";
			}
		}
	}
}
