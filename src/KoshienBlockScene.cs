/// <summary>
/// 甲子園の組み合わせ
/// </summary>
public class KoshienBlockScene : TownSubScene
{
}
