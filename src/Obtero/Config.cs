using System;

namespace Obtero
{
	/// <summary>
	/// The API's base URL comes from PROGRAM_API_URL (environment), by default the game server
	/// stand-in on this machine.
	/// </summary>
	public static class Config
	{
		public static readonly string API_URL = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROGRAM_API_URL"))
			? "http://127.0.0.1:18080/api/"
			: Environment.GetEnvironmentVariable("PROGRAM_API_URL");

		/// <summary>
		/// タイムアウト時に自動でリトライする回数
		/// </summary>
		public const int AUTO_RETRY_COUNT = 2;

		/// <summary>
		/// 秒
		/// </summary>
		public const float TIME_OUT_SECONDS = 30f;

		public const string API_REQUEST_HEADER_KEY_VERSION = "X-App-Version";

		/// <summary>
		/// Key of the version header's encryption (the server has the same)
		/// </summary>
		public const string API_VERSION_KEY = "kwt-version-key";

		public const string API_SIGNATURE_HEADER_KEY = "X-Signature";
		public const string API_SIGNATURE_SECRET = "kwt-signature-secret";
		public const string API_SIGNATURE_SALT = "kwt-salt";
		public const string API_SIGNATURE_MASK = "mask";

		/// <summary>
		/// Key of the challenge's response (the server has the same)
		/// </summary>
		public const string API_CHALLENGE_KEY = "kwt-challenge-key";

		public const string PUSH_NOTIFICATION_APIKEY = "kwt-push-api-key";
	}
}
