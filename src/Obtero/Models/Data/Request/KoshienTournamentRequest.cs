/*
 * Session-bound GET to koshien/tournament. Besides the common names, Validate accepts season_id
 * and league_id.
 */
using Beltelio.Logic.Backend;

namespace Obtero.Models.Data.Request
{
	public class KoshienTournamentRequest : AbstractRequest
	{
		public KoshienTournamentRequest() : base("koshien/tournament", BackendRequest.Method.Get)
		{
		}

		protected override string[] parameterNames
		{
			get { return new[] { "season_id", "league_id" }; }
		}
	}
}
