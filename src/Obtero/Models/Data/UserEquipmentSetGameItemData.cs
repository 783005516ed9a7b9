using System;

namespace Obtero.Models.Data
{
	/// <summary>
	/// 装備セットに入っているゲームアイテム
	/// </summary>
	[Serializable]
	public class UserEquipmentSetGameItemData : AbstractEntity
	{
	}
}
