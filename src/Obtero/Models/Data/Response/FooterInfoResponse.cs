using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// フッター(グローバルナビ)に表示する情報
	/// </summary>
	[Serializable]
	public class FooterInfoResponse : AbstractEntity
	{
		/// <summary>
		/// マイページのバッジ: 未読の数
		/// </summary>
		[JsonProperty("unread_count")]
		public int unreadCount;

		/// <summary>
		/// 練習の体力
		/// </summary>
		[JsonProperty("physical")]
		public int physical;

		/// <summary>
		/// 練習のお知らせの数
		/// </summary>
		[JsonProperty("practice_notification_count")]
		public int practiceNotificationCount;

		/// <summary>
		/// 次に問い合わせるまでの秒数
		/// </summary>
		[JsonProperty("polling_time_interval")]
		public float pollingTimeInterval;
	}
}
