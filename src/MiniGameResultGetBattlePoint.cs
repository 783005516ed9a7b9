/// <summary>
/// Counts up from 0 to the points gained. A bonus added afterwards (AddPoint) is on top of the
/// count; PlayComplete still ends from the points Setup was given.
/// </summary>
public class MiniGameResultGetBattlePoint : MiniGameResultPoint
{
	public void Setup(long point)
	{
		Setup(0, point);
	}

	public void AddPoint(long addPoint)
	{
		Stop();
		point += addPoint;
	}

	public void Reset()
	{
		Setup(0);
	}
}
