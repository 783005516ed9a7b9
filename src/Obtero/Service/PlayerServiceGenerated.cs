/*
 * Checks player names. New returns the PlayerService subclass. CheckName sends the name as the
 * "name" parameter and calls onSuccess only when the server reports success; otherwise it calls
 * onFailure with the metadata.
 */
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;

namespace Obtero.Service
{
	/// <summary>
	/// 選手 API
	/// </summary>
	public class PlayerServiceGenerated : AbstractService
	{
		public delegate void OnSuccessCheckName();

		public static PlayerService New()
		{
			return new PlayerService();
		}

		/// <summary>
		/// サーバーが名前を使えると認めたら onSuccess
		/// </summary>
		public virtual void CheckName(string name, OnSuccessCheckName onSuccess, OnFailure onFailure)
		{
			PlayerCheckNameRequest request = new PlayerCheckNameRequest();
			request.parameters.Add("name", name);
			ApplicationLogic.Instance.Execute(request, (Metadata metadata) =>
			{
				if (metadata.isSuccess)
				{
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
