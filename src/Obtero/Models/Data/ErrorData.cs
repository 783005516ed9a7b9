using Beltelio.Logic.Backend;

namespace Obtero.Models.Data
{
	/// <summary>
	/// id is the server's error code (0 for errors found by the client); errorId is that code as an
	/// ErrorId, or the client's own error.
	/// </summary>
	public class ErrorData
	{
		public enum ErrorId
		{
			Unknown = 0,
			ClientTimeOut = -1,
			ClientNetworkError = -2,
			ClientCantStart = -3,
			ClientAppVersionError = -4,
			InvalidData = -5,
			UnderMaintenance = 1000,
		}

		/// <summary>
		/// What the client does about the error; the server says which.
		/// </summary>
		public enum ActionType
		{
			ReturnTop = 0,
			Retry = 1,
			DialogConfirm = 2,
		}

		public int id;

		public ErrorId errorId;

		public ActionType actionType;

		public string message;

		public static ErrorData Create(ErrorId errorId)
		{
			return new ErrorData { errorId = errorId, actionType = ActionType.ReturnTop, message = Localization.instance.Get("error_" + errorId) };
		}

		public static ErrorData Create(BackendResult result)
		{
			switch (result.errorCode)
			{
			case BackendResult.Error.Timeout:
				return new ErrorData { errorId = ErrorId.ClientTimeOut, actionType = ActionType.DialogConfirm, message = Localization.instance.Get("connection_error_message") };
			case BackendResult.Error.NetworkError:
			case BackendResult.Error.HttpError:
				return new ErrorData { errorId = ErrorId.ClientNetworkError, actionType = ActionType.DialogConfirm, message = Localization.instance.Get("connection_error_message") };
			case BackendResult.Error.ApplicationError:
				JsonNetBackendResponse response = result.responseObject;
				return new ErrorData { id = response.error, errorId = (ErrorId)response.error, actionType = (ActionType)response.actionType, message = response.message };
			}
			return Create(ErrorId.InvalidData);
		}
	}
}
