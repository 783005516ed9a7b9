/// <summary>
/// Team battle result screen.
/// </summary>
public class MiniGameTeamBattleResult : MiniGamePointResult
{
}
