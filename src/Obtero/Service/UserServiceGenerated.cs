/*
 * Login and user-info calls. On success, each hands the typed reply to a virtual hook, OnLogin or
 * OnUserinfo, before calling onSuccess, so the caller already sees the stored data. The hooks are
 * empty here and overridden in UserService. On failure, only onFailure runs.
 */
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	/// <summary>
	/// User API. UserService keeps what the replies say.
	/// </summary>
	public class UserServiceGenerated : AbstractService
	{
		public delegate void OnSuccessLogin();

		public delegate void OnSuccessUserinfo(Metadata metadata);

		public static UserService New()
		{
			return new UserService();
		}

		/// <summary>
		/// Logs in with this device's UUID.
		/// </summary>
		public virtual void Login(OnSuccessLogin onSuccess, OnFailure onFailure)
		{
			UserLoginRequest request = new UserLoginRequest();
			// GetUuid makes and saves a UUID on first use, so later logins reuse it.
			request.parameters.Add("uuid", RegisterService.New().GetUuid());
			ApplicationLogic.Instance.Execute(request, (Metadata metadata) =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				OnLogin(metadata.backendResult.responseObject.GetContent<LoginResponse>());
				onSuccess();
			});
		}

		public virtual void Userinfo(OnSuccessUserinfo onSuccess, OnFailure onFailure)
		{
			ApplicationLogic.Instance.Execute(new UserUserinfoRequest(), (Metadata metadata) =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				OnUserinfo(metadata.backendResult.responseObject.GetContent<UserUserinfoResponse>());
				onSuccess(metadata);
			});
		}

		protected virtual void OnLogin(LoginResponse response)
		{
		}

		protected virtual void OnUserinfo(UserUserinfoResponse response)
		{
		}
	}
}
