using System.Collections.Generic;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;

namespace Obtero.Models.State
{
	/// <summary>
	/// The Koshien shown: its season and league, and the tournament once read.
	/// </summary>
	public class KoshienData
	{
		public long seasonId;
		public long leagueId;
		public SeasonLargeData season;
		public List<KoshienGameDetailData> koshienGames;
		public List<KoshienEntryTeamDetailData> koshienEntryTeams;

		public void SetContent(KoshienTournamentResponse content)
		{
			season = content.season;
			koshienGames = content.koshienGames;
			koshienEntryTeams = content.koshienEntryTeams;
		}
	}
}
