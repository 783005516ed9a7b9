/// <summary>
/// チーム対決の結果画面 (a plain result screen)
/// </summary>
public class MiniGameTeamShowdownResult : MiniGameResultBase
{
}
