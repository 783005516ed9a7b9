using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obtero.Common;
using Obtero.Const;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class PracticeDerbyInfoResponse : AbstractEntity
	{
		/// <summary>
		/// Derby: this play's home runs, the best before and after it, the derby points so far and the
		/// home-run ranking before and after.
		/// </summary>
		[JsonProperty("event_id")]
		public int eventId;

		[JsonProperty("homerun_count")]
		public int homerunCount;

		[JsonProperty("homerun_count_max_before")]
		public int homerunCountMaxBefore;

		[JsonProperty("homerun_count_max")]
		public int homerunCountMax;

		[JsonProperty("derby_point")]
		public long derbyPoint;

		[JsonProperty("user_homerun_ranking_before")]
		public EventUserRankingLargeData userHomerunRankingBefore;

		[JsonProperty("user_homerun_ranking_after")]
		public EventUserRankingLargeData userHomerunRankingAfter;

		public List<EventPointIncentiveSectionData> GetDerbyPointIncentiveList()
		{
			return MasterDataManager.GetEventPointIncentiveSections(eventId, EventPointType.Derby);
		}

		/// <summary>
		/// The first reward not yet reached; null once all are.
		/// </summary>
		public EventPointIncentiveSectionData GetNextDerbyPointIncentive()
		{
			return GetDerbyPointIncentiveList().Find(section => section.point > derbyPoint);
		}
	}
}
