using System;

namespace Obtero
{
	/// <summary>
	/// The keys an item list can be sorted by (see SortExt).
	/// </summary>
	public interface SortItemDataEntity
	{
		long GetSortUniqueId();

		int GetSortPrice();

		string GetSortName();

		int GetSortPower();

		int GetSortMeet();

		int GetSortRun();

		int GetSortFielding();

		int GetSortVelocity();

		int GetSortControl();

		int GetSortBreakingBall();

		int GetSortAmount();

		int GetSortGrade();

		DateTime GetSortDate();

		int GetSortExperiencePoint();

		int GetSortSkillNormal();

		int GetSortSkillActive();
	}
}
