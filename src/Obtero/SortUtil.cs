/*
 * Comparers for Comparison-style sorts. Descending swaps the arguments, and any order other than
 * Ascending counts as descending. For example, CompareInt(3, 5, Descending) is 5.CompareTo(3),
 * which is positive, so 5 comes first.
 */
using System;

namespace Obtero
{
	/// <summary>
	/// Ascending puts a before b when a is smaller; Descending the reverse.
	/// </summary>
	public static class SortUtil
	{
		public static int CompareInt(int a, int b, Const.SortOrder order)
		{
			return (order == Const.SortOrder.Ascending) ? a.CompareTo(b) : b.CompareTo(a);
		}

		public static int CompareLong(long a, long b, Const.SortOrder order)
		{
			return (order == Const.SortOrder.Ascending) ? a.CompareTo(b) : b.CompareTo(a);
		}

		public static int CompareString(string a, string b, Const.SortOrder order)
		{
			// Ordinal: strings compare by char code, not by culture.
			return (order == Const.SortOrder.Ascending) ? string.CompareOrdinal(a, b) : string.CompareOrdinal(b, a);
		}

		public static int CompareDate(DateTime a, DateTime b, Const.SortOrder order)
		{
			return (order == Const.SortOrder.Ascending) ? a.CompareTo(b) : b.CompareTo(a);
		}
	}
}
