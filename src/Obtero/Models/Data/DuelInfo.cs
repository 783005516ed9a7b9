using System;
using Obtero.Common;
using Obtero.Const;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Result of one duel: the mini-game played, the rival before and after it, the team's duel points
	/// (null when the team has none) with this play's additions, and the match-day ranking.
	/// </summary>
	[Serializable]
	public class DuelInfo
	{
		public int eventId;
		public MinigameType miniGameType;
		public UserRivalData beforeUserRival;
		public UserRivalData afterUserRival;
		public TeamEventDuelPointData teamEventDuelPoint;
		public long additionalBattingPoint;
		public long additionalPitchingPoint;
		public EventUserRankingLargeData rankingBefore;
		public EventUserRankingLargeData rankingAfter;

		public string GetLastOpenTermName()
		{
			return MasterDataManager.GetLastOpenEventTerm(eventId).name;
		}
	}
}
