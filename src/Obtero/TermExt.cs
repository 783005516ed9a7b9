/*
 * Checks whether DateTimeUtil.Now lies within a term. DateTime.MinValue at either end leaves that
 * end unbounded, and both bounds are inclusive.
 */
using Beltelio.Util;
using Obtero.Models.Data;
using System;

namespace Obtero
{
	public static class TermExt
	{
		public static bool IsOpen(this TermEntity term)
		{
			return IsOpen(term.startAt, term.endAt);
		}

		public static bool IsOpen(DateTime startAt, DateTime endAt)
		{
			DateTime now = DateTimeUtil.Now;
			return ((startAt == DateTime.MinValue) || (startAt <= now)) && 
				   ((endAt == DateTime.MinValue) || (now <= endAt));
		}
	}
}
