namespace Obtero.Const
{
	/// <summary>
	/// イベントポイントの種類: バトルポイント, ダービーポイント
	/// </summary>
	public enum EventPointType
	{
		BP,
		Derby,
	}
}
