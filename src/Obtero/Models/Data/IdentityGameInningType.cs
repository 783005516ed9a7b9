namespace Obtero.Models.Data
{
	/// <summary>
	/// 試合での自チームの攻守: 先攻 (表), 後攻 (裏), or not in the game.
	/// </summary>
	public enum IdentityGameInningType
	{
		Nope,
		Top,
		Bottom,
	}
}
