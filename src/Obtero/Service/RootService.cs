using System;
using System.Security.Cryptography;
using System.Text;
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	public class RootService : RootServiceGenerated
	{
		/// <summary>
		/// サーバーからチャレンジを受け取る
		/// </summary>
		public void RequestChallenge(OnSuccessRequestChallenge onSuccess, OnFailure onFailure)
		{
			ApplicationLogic.Instance.Execute(new ChallengeRequest(), metadata =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				onSuccess(metadata, metadata.backendResult.responseObject.GetContent<ChallengeResponse>().challenge);
			});
		}

		/// <summary>
		/// Response to the challenge: HMAC-SHA256 of it keyed by the key the server shares, as lower-case
		/// hex.
		/// </summary>
		public string GenerateResponse(string challenge)
		{
			using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Config.API_CHALLENGE_KEY)))
			{
				return Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(challenge))).ToLowerInvariant();
			}
		}
	}
}
