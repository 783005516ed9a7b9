/*
 * Sends an error report to the backend through ApplicationLogic and passes the result to either
 * the success or the failure callback.
 */
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;

namespace Obtero.Service
{
	/// <summary>
	/// エラー報告 API
	/// </summary>
	public class ErrorServiceGenerated : AbstractService
	{
		public delegate void OnSuccessReport();

		public static ErrorServiceGenerated New()
		{
			return new ErrorServiceGenerated();
		}

		public virtual void Report(string url, int? statusCode, string errorCode, string parameters, string errorMessage, long? userId, OnSuccessReport onSuccess, OnFailure onFailure)
		{
			ErrorReportRequest request = new ErrorReportRequest();
			// All six keys are added, including statusCode and userId, which may be null, whether
			// or not they hold a value.
			request.parameters.Add("url", url);
			request.parameters.Add("status_code", statusCode);
			request.parameters.Add("error_code", errorCode);
			request.parameters.Add("parameters", parameters);
			request.parameters.Add("error_message", errorMessage);
			request.parameters.Add("user_id", userId);
			ApplicationLogic.Instance.Execute(request, (Metadata metadata) =>
			{
				if (metadata.isSuccess)
				{
					// Nothing is read from the reply on success, so onSuccess takes no arguments.
					onSuccess();
				}
				else
				{
					onFailure(metadata);
				}
			});
		}
	}
}
