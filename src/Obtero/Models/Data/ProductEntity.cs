namespace Obtero.Models.Data
{
	/// <summary>
	/// What a reward gives (an item, gold, ...): its icon and how many.
	/// </summary>
	public interface ProductEntity
	{
		string GetThumbName();

		int GetAmount();
	}
}
