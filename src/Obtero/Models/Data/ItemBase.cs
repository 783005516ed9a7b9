using System;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Master data shared by every kind of item.
	/// </summary>
	[Serializable]
	public class ItemBase : AbstractEntity
	{
		public enum ItemType
		{
			Bat,
			Glove,
			Spike,
			Uniform,
			Cap,
			Face,
			Belt,
			Emblem,
		}
	}
}
