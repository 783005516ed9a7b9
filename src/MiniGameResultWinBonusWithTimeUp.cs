/// <summary>
/// The duel's win bonus, on its own prefab
/// </summary>
public class MiniGameResultWinBonusWithTimeUp : MiniGameResultWinBonus
{
}
