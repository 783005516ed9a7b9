/// <summary>
/// 連合軍バトルの結果画面 (a plain result screen)
/// </summary>
public class MiniGameTeamBattleResult : MiniGameResultBase
{
}
