/// <summary>
/// 撃破ボーナス (the duel's, on its own prefab)
/// </summary>
public class MiniGameResultWinBonusWithTimeUp : MiniGameResultWinBonus
{
}
