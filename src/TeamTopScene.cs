/// <summary>
/// チームのトップ
/// </summary>
public class TeamTopScene : TownSubScene
{
}
