namespace Obtero.Const
{
	/// <summary>
	/// ソート順
	/// </summary>
	public enum SortOrder
	{
		Ascending,
		Descending,
	}
}
