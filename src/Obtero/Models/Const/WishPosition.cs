namespace Obtero.Models.Const
{
	/// <summary>
	/// 希望ポジション (the server sends each as its number)
	/// </summary>
	public enum WishPosition
	{
	}
}
