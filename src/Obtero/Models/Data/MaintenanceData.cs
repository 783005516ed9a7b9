/*
 * Maintenance window whose start and end times are parsed by DateTimeConverter, so a JSON null for
 * either gives DateTime.MinValue.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// メンテナンス期間
	/// </summary>
	[Serializable]
	public class MaintenanceData : AbstractEntity, TermEntity
	{
		[JsonProperty("start_at"), JsonConverter(typeof(DateTimeConverter))]
		public DateTime startAt { get; set; }

		[JsonProperty("end_at"), JsonConverter(typeof(DateTimeConverter))]
		public DateTime endAt { get; set; }
	}
}
