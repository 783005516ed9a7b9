/*
 * Builds an HttpRequestMessage from a BackendRequest, sends it with one shared HttpClient and
 * turns the reply or the failure into a BackendResult for the callback. The client's own timeout
 * is off; a CancellationTokenSource for each request covers both the send and the reading of the
 * body, so a slow body also ends as Timeout.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace Beltelio.Logic.Backend
{
	/// <summary>
	/// Sends requests over HTTP, each with its own timeout; reports on a pool thread.
	/// </summary>
	public class HttpBackendSender : IBackendSender
	{
		private static readonly HttpClient _client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

		public void Send(BackendRequest request, BackendOption[] options, Action<BackendResult> onComplete)
		{
			// The callback runs on the thread the continuation gets, not the caller's thread.
			SendAsync(request).ContinueWith(task => onComplete(task.Result));
		}

		private static async System.Threading.Tasks.Task<BackendResult> SendAsync(BackendRequest request)
		{
			using (CancellationTokenSource cancel = new CancellationTokenSource(TimeSpan.FromSeconds(request.timeout)))
			{
				try
				{
					Dictionary<string, string> parameters = request.GetParameterStrings();
					HttpRequestMessage message;
					if (request.method == BackendRequest.Method.Get)
					{
						// Form-encodes the parameters, e.g. a=1 and b="x y" become a=1&b=x+y; the
						// URL is left as is when there are none, and joined with & when it already
						// has a query.
						string query = new FormUrlEncodedContent(parameters).ReadAsStringAsync().Result;
						string url = request.uri.ToString();
						message = new HttpRequestMessage(HttpMethod.Get, query.Length == 0 ? url : url + (url.Contains("?") ? "&" : "?") + query);
					}
					else
					{
						message = new HttpRequestMessage(HttpMethod.Post, request.uri) { Content = new FormUrlEncodedContent(parameters) };
					}
					foreach (KeyValuePair<string, string> header in request.GetHeaders())
					{
						message.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
					HttpResponseMessage response = await _client.SendAsync(message, cancel.Token);
					string text = await response.Content.ReadAsStringAsync(cancel.Token);
					// A failing status still keeps its body text and status code, marked
					// HttpError.
					BackendResult result = response.IsSuccessStatusCode
						? new BackendResult()
						: BackendResult.CreateError(BackendResult.Error.HttpError, (int)response.StatusCode);
					result.statusCode = (int)response.StatusCode;
					result.responseText = text;
					return result;
				}
				catch (OperationCanceledException)
				{
					BackendResult result = BackendResult.CreateError(BackendResult.Error.Timeout, 0);
					result.errorMessage = "timeout after " + request.timeout + " s";
					return result;
				}
				catch (HttpRequestException e)
				{
					BackendResult result = BackendResult.CreateError(BackendResult.Error.NetworkError, 0);
					result.errorMessage = e.Message;
					return result;
				}
			}
		}
	}
}
