/// <summary>
/// アイテムアイコン
/// </summary>
public class ItemIcon
{
	public enum Type
	{
	}
}
