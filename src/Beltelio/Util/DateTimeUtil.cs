using System;

namespace Beltelio.Util
{
	public static class DateTimeUtil
	{
		/// <summary>
		/// An unset date; also the open end of a term
		/// </summary>
		public static readonly DateTime Null = DateTime.MinValue;

		private static TimeSpan _serverOffset = TimeSpan.Zero;

		/// <summary>
		/// Now, by the server's clock once synced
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
