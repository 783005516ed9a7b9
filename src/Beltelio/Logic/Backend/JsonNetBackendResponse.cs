using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Beltelio.Logic.Backend
{
	/// <summary>
	/// The server's reply envelope: an error code (0 when none), how the client should act on it,
	/// a message, the server's time and the content.
	/// </summary>
	[Serializable]
	public class JsonNetBackendResponse
	{
		[JsonProperty("error")]
		public int error;

		[JsonProperty("action_type")]
		public int actionType;

		[JsonProperty("message")]
		public string message;

		[JsonProperty("server_time")]
		public string serverTime;

		[JsonProperty("content")]
		public JToken content;

		/// <summary>
		/// The content read as T; null when the reply has no content.
		/// </summary>
		public T GetContent<T>()
		{
			return (content == null || content.Type == JTokenType.Null) ? default(T) : content.ToObject<T>();
		}
	}
}
