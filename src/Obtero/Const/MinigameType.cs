namespace Obtero.Const
{
	/// <summary>
	/// ミニゲームの種類
	/// </summary>
	public enum MinigameType
	{
		Batting,
		PitchingDuel,
		Fielding,
	}
}
