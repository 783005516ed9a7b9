/// <summary>
/// 本日の試合
/// </summary>
public class GameTopScene : TownSubScene
{
}
