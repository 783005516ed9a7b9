/// <summary>
/// The derby's gained count, with its own title and unit.
/// </summary>
public class MiniGameResultDerbyGetPoint : MiniGameResultGetBattlePoint
{
	[UnityEngine.SerializeField] private UILabel _title;
	[UnityEngine.SerializeField] private UILabel _unit;

	public void SetTitle(string title, string unit)
	{
		_title.text = title;
		_unit.text = unit;
	}
}
