using System;
using Obtero.Models.Data;

namespace Obtero.Models.State
{
	/// <summary>
	/// チームマルチレイドの状態: the team's raid before and after the user's attack, and whether
	/// the user's attack felled the boss.
	/// </summary>
	[Serializable]
	public class RaidTeamState : MiniGameState
	{
		public TeamMultiRaidLargeData teamMultiRaid;
		public TeamMultiRaidLargeData teamMultiRaidAfter;
		public bool isDestroyUser;
	}
}
