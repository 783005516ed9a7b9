/*
 * Enumerates the sort keys; members number from 0 in declaration order, so inserting one renumbers
 * those after it.
 */
namespace Obtero.Const
{
	/// <summary>
	/// ソートの種類
	/// </summary>
	public enum SortType
	{
		Price,
		Name,
		Power,
		Meet,
		Run,
		Fielding,
		Velocity,
		Control,
		BreakingBall,
		Amount,
		Grade,
		GetDate,
		ExperiencePoint,
		SkillNormal,
		SkillActive,
		Kind,
		Vitality,
		Intelligence,
		Charm,
		Love,
		WaitTime,
	}
}
