using System;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// No fields of its own beyond those AbstractEntity declares.
	/// </summary>
	[Serializable]
	public class PracticeTeamBattleInfoResponse : AbstractEntity
	{
	}
}
