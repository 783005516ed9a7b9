namespace Obtero.Const
{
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
