using Beltelio.Logic.Backend;

namespace Obtero.Models.Data
{
	/// <summary>
	/// A request's result: success, or the error with what to do about it.
	/// </summary>
	public class Metadata
	{
		public bool isSuccess
		{
			get { return error == null; }
		}

		/// <summary>
		/// Null on success.
		/// </summary>
		public ErrorData error;

		/// <summary>
		/// The reply this was made from, or null.
		/// </summary>
		public BackendResult backendResult;

		/// <summary>
		/// サーバーにエラー報告すべきかどうか
		/// </summary>
		public bool errorReportRequired = true;

		public static Metadata CreateSuccess()
		{
			return new Metadata();
		}

		public static Metadata CreateError()
		{
			return CreateError(ErrorData.ErrorId.Unknown);
		}

		public static Metadata CreateError(ErrorData.ErrorId errorId)
		{
			return new Metadata { error = ErrorData.Create(errorId) };
		}

		public static Metadata CreateError(BackendResult result)
		{
			return new Metadata { error = ErrorData.Create(result), backendResult = result };
		}

		public static Metadata CreateFromBackendResult(BackendResult result)
		{
			return result.hasError ? CreateError(result) : new Metadata { backendResult = result };
		}
	}
}
