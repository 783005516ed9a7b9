/// <summary>
/// Team showdown result screen.
/// </summary>
public class MiniGameTeamShowdownResult : MiniGamePointResult
{
}
