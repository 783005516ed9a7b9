using System;
using System.Collections.Generic;
using Obtero.Common;
using Obtero.Const;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Result of one event mini-game play: the user's event points before, after and gained, the
	/// ranking before and after, the term the play began in and the points by term.
	/// </summary>
	[Serializable]
	public class MiniGameData
	{
		public int eventId;
		public EventMinigameType eventMinigameType;
		public long initUserPoint;
		public long totalUserPoint;
		public long gotUserPoint;
		public int initTermNumber;
		public EventUserRankingLargeData rankingBefore;
		public EventUserRankingLargeData rankingAfter;
		public List<UserEventPointLargeData> userEventPoints = new List<UserEventPointLargeData>();

		/// <summary>
		/// The event's BP rewards, by point.
		/// </summary>
		public List<EventPointIncentiveSectionData> GetIncentiveList()
		{
			return MasterDataManager.GetEventPointIncentiveSections(eventId, EventPointType.BP);
		}

		/// <summary>
		/// The first BP reward the total has not reached; null once all are.
		/// </summary>
		public EventPointIncentiveSectionData GetNextIncentive()
		{
			return GetIncentiveList().Find(section => section.point > totalUserPoint);
		}

		public EventTermLargeData GetLastOpenTermData()
		{
			return MasterDataManager.GetLastOpenEventTerm(eventId);
		}

		/// <summary>
		/// The user's points of that type in that term.
		/// </summary>
		public long GetTermTotalPoint(EventPointType pointType, int termNumber)
		{
			long total = 0;
			foreach (UserEventPointLargeData point in userEventPoints)
			{
				if (point.eventPointType == pointType && point.termNumber == termNumber)
				{
					total += point.point;
				}
			}
			return total;
		}
	}
}
