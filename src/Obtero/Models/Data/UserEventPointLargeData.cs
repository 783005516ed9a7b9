/*
 * One event point total read from JSON, identified by its point type and term number, and held as
 * a long.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class UserEventPointLargeData : AbstractEntity
	{
		/// <summary>
		/// 期ごと・種類ごとのイベントポイント
		/// </summary>
		[JsonProperty("event_point_type")]
		public Obtero.Const.EventPointType eventPointType;

		[JsonProperty("term_number")]
		public int termNumber;

		[JsonProperty("point")]
		public long point;
	}
}
