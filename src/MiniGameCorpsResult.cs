/// <summary>
/// Corps result screen.
/// </summary>
public class MiniGameCorpsResult : MiniGamePointResult
{
}
