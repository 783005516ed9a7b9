/*
 * Seven player abilities whose names also form localization keys such as "ability_Meet".
 */
namespace Obtero.Const
{
	/// <summary>
	/// 選手の能力
	/// </summary>
	public enum AbilityType
	{
		Meet,
		Power,
		Run,
		Fielding,
		Velocity,
		Control,
		BreakingBall,
	}
}
