/// <summary>
/// 交流戦の試合一覧
/// </summary>
public class InterleagueGameListScene : TownSubScene
{
}
