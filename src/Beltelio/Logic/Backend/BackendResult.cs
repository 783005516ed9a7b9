/*
 * One request's outcome: error kind, HTTP status, message, raw text and, once parsed, the
 * envelope.
 */
namespace Beltelio.Logic.Backend
{
	/// <summary>
	/// リクエストの結果
	/// </summary>
	public class BackendResult
	{
		public enum Error
		{
			/// <summary>
			/// None is the default, so a result built with new counts as a success until a code is
			/// set.
			/// </summary>
			None,
			/// <summary>時間内に応答がない</summary>
			Timeout,
			/// <summary>接続できない</summary>
			NetworkError,
			/// <summary>HTTP ステータスがエラー</summary>
			HttpError,
			/// <summary>レスポンスが JSON として読めない</summary>
			InvalidJson,
			/// <summary>レスポンスに content がない</summary>
			RequiredIsNull,
			/// <summary>サーバーがエラーコードを返した</summary>
			ApplicationError,
		}

		/// <summary>
		/// Any code set later, parsing errors included, makes this true.
		/// </summary>
		public bool hasError { get { return errorCode != Error.None; } }

		public Error errorCode;

		public int statusCode;

		public string errorMessage;

		public string responseText;

		public JsonNetBackendResponse responseObject;

		public static BackendResult CreateError(Error error, int statusCode)
		{
			return new BackendResult { errorCode = error, statusCode = statusCode };
		}
	}
}
