using System;

namespace Beltelio.Util
{
	public static class DateTimeUtil
	{
		/// <summary>
		/// 日時なし (an unset date; also the unbounded end of a term)
		/// </summary>
		public static readonly DateTime Null = DateTime.MinValue;

		private static TimeSpan _serverOffset = TimeSpan.Zero;

		/// <summary>
		/// 現在日時 (the server's clock once synced)
		/// </summary>
		public static DateTime Now
		{
			get { return DateTime.Now + _serverOffset; }
		}

		/// <summary>
		/// サーバー時間に同期する
		/// </summary>
		public static void SetServerTime(DateTime serverNow)
		{
			_serverOffset = serverNow - DateTime.Now;
		}
	}
}
