/// <summary>
/// 甲子園の試合結果
/// </summary>
public class KoshienResultScene : TownSubScene
{
}
