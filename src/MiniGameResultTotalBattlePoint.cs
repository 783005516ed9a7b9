/// <summary>
/// Counts from the total before the play to the total after it.
/// </summary>
public class MiniGameResultTotalBattlePoint : MiniGameResultPoint
{
}
