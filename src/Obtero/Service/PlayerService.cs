namespace Obtero.Service
{
	/// <summary>
	/// Player API: nothing is added to the generated calls yet.
	/// </summary>
	public class PlayerService : PlayerServiceGenerated
	{
	}
}
