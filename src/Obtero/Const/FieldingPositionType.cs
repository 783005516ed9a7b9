namespace Obtero.Const
{
	/// <summary>
	/// Fielding positions, numbered as in scoring (the id the server knows)
	/// </summary>
	public enum FieldingPositionType
	{
		Pitcher = 1,
		Catcher = 2,
		FirstBaseman = 3,
		SecondBaseman = 4,
		ThirdBaseman = 5,
		Shortstop = 6,
		LeftFielder = 7,
		CenterFielder = 8,
		RightFielder = 9,
	}
}
