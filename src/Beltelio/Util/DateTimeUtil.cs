using System;

namespace Beltelio.Util
{
	public static class DateTimeUtil
	{
		/// <summary>
		/// 日時なし (an unset date; also the unbounded end of a term)
		/// </summary>
		public static readonly DateTime Null = DateTime.MinValue;

		/// <summary>
		/// 現在日時
		/// </summary>
		public static DateTime Now
		{
			get { return DateTime.Now; }
		}
	}
}
