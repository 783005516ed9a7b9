/*
 * Sorts SortPriorityEntity lists by sortPriority with the highest first, reading a null entity or
 * an unset priority as 0.
 */
using System;
using System.Collections.Generic;
using Obtero.Models.Data;

namespace Obtero
{
	public static class SortPriorityExt
	{
		public static void ExecuteSortByPriority<T>(this List<T> list) where T : SortPriorityEntity
		{
            // Subtracting a from b reverses the order: priorities 1, unset and 3 end as 3, 1,
            // unset.
            list.Sort
            (
				(T a, T b) => b.GetSortPriority() - a.GetSortPriority()
            );
		}
		
		public static int GetSortPriority(this SortPriorityEntity sortableEntity)
		{
			if ((null == sortableEntity) || !sortableEntity.sortPriority.HasValue)
			{
				return 0;
			}
			return sortableEntity.sortPriority.Value;
		}	
	}
}
