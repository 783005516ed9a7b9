/*
 * Item master deriving from ItemBase that declares a Category enum with no members.
 */
using System;

namespace Obtero.Models.Data
{
	[Serializable]
	public class ItemData : ItemBase
	{
		public enum Category
		{
		}
	}
}
