namespace Obtero.Models.Data
{
	/// <summary>
	/// The own team's half in a game: Top (batting first), Bottom, or not in the game.
	/// </summary>
	public enum IdentityGameInningType
	{
		Nope,
		Top,
		Bottom,
	}
}
