using System;
using Obtero.Models.Data;

namespace Obtero.Models.State
{
	/// <summary>
	/// Team multi-raid state: the team's raid before and after the user's attack, and whether the
	/// attack felled the boss.
	/// </summary>
	[Serializable]
	public class RaidTeamState : MiniGameState
	{
		public TeamMultiRaidLargeData teamMultiRaid;
		public TeamMultiRaidLargeData teamMultiRaidAfter;
		public bool isDestroyUser;
	}
}
