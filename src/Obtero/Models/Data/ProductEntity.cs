namespace Obtero.Models.Data
{
	/// <summary>
	/// 報酬として手に入るもの (an item, gold, ...): its icon and how many.
	/// </summary>
	public interface ProductEntity
	{
		string GetThumbName();

		int GetAmount();
	}
}
