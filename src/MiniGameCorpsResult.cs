/// <summary>
/// 連合軍の結果画面 (a plain result screen)
/// </summary>
public class MiniGameCorpsResult : MiniGameResultBase
{
}
