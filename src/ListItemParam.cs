/// <summary>
/// リストの一行に渡すもの
/// </summary>
public class ListItemParam
{
	public object data;

	public ListItemParam(object data)
	{
		this.data = data;
	}
}
