/// <summary>
/// 試合結果
/// </summary>
public class GameResultScene : TownSubScene
{
}
