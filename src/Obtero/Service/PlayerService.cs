namespace Obtero.Service
{
	/// <summary>
	/// 選手 API: nothing is added to the generated calls yet.
	/// </summary>
	public class PlayerService : PlayerServiceGenerated
	{
	}
}
