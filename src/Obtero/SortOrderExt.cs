/*
 * Sorts SortOrderEntity lists ascending by sortOrder, reading a null entity or an unset sortOrder
 * as 0.
 */
using System;
using System.Collections.Generic;
using Obtero.Models.Data;

namespace Obtero
{
	public static class SortOrderExt
	{
		public static void ExecuteSortByOrder<T>(this List<T> list) where T : SortOrderEntity
		{
            // Subtraction comparer; List.Sort is unstable, so equal keys may be reordered.
            list.Sort
            (
				(T a, T b) => a.GetSortOrder() - b.GetSortOrder()
            );
		}
		
		public static int GetSortOrder(this SortOrderEntity sortableEntity)
		{
			if ((null == sortableEntity) || !sortableEntity.sortOrder.HasValue)
			{
				return 0;
			}
			return sortableEntity.sortOrder.Value;
		}	
	}
}
