/// <summary>
/// スタメン発表
/// </summary>
public class GameStartingMemberScene : TownSubScene
{
}
