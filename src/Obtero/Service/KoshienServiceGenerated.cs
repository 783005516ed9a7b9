/*
 * Requests the Koshien tournament for a given season and league and passes the parsed reply
 * straight to the caller. Unlike the game service, it stores nothing in state.
 */
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	/// <summary>
	/// 甲子園 API
	/// </summary>
	public class KoshienServiceGenerated : AbstractService
	{
		public delegate void OnSuccessKoshienTournament(KoshienTournamentResponse content);

		public static KoshienServiceGenerated New()
		{
			return new KoshienServiceGenerated();
		}

		/// <summary>
		/// そのシーズン・リーグの甲子園トーナメント
		/// </summary>
		public virtual void KoshienTournament(long seasonId, long leagueId, OnSuccessKoshienTournament onSuccess, OnFailure onFailure)
		{
			KoshienTournamentRequest request = new KoshienTournamentRequest();
			request.parameters.Add("season_id", seasonId);
			request.parameters.Add("league_id", leagueId);
			ApplicationLogic.Instance.Execute(request, (Metadata metadata) =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				// The content is passed on unchanged; a caller can keep it with
				// KoshienData.SetContent, which takes this same response type.
				onSuccess(metadata.backendResult.responseObject.GetContent<KoshienTournamentResponse>());
			});
		}
	}
}
