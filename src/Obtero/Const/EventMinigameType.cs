/*
 * Kinds of event mini-game: seven values, numbered 0 to 6 in order.
 */
namespace Obtero.Const
{
	/// <summary>
	/// イベントのミニゲームの種類
	/// </summary>
	public enum EventMinigameType
	{
		SingleRaid,
		TeamMultiRaid,
		TeamBattle,
		HomerunDerby,
		TeamShowdown,
		Corps,
		Duel,
	}
}
