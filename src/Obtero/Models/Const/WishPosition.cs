namespace Obtero.Models.Const
{
	/// <summary>
	/// Wished positions (the server sends each as its number)
	/// </summary>
	public enum WishPosition
	{
	}
}
