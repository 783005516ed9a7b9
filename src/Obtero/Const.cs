namespace Obtero
{
	/// <summary>
	/// ゲーム全体の定数
	/// </summary>
	public static class Const
	{
		/// <summary>
		/// ソート順
		/// </summary>
		public enum SortOrder
		{
			Ascending,
			Descending,
		}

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

		/// <summary>
		/// キューティの能力
		/// </summary>
		public enum CutieAbilityType
		{
			Vitality,
			Intelligence,
			Charm,
			Love,
		}
	}
}
