using System;

namespace Obtero.Models.Data
{
	/// <summary>
	/// コレクションタスクの報酬
	/// </summary>
	[Serializable]
	public class CollectionTaskIncentiveData : AbstractEntity
	{
	}
}
