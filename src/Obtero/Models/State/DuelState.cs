using System;
using Obtero.Const;
using Obtero.Models.Data;

namespace Obtero.Models.State
{
	/// <summary>
	/// Duel state: the duel's result, the player before and after it, the ability trained and the
	/// points it gained, and whether the player's rank went up.
	/// </summary>
	[Serializable]
	public class DuelState : MiniGameState
	{
		public DuelInfo duelInfo;
		public AbilityType? abilityType;
		public int additionalAbilityPoint;
		public PlayerLargeData beforePlayer;
		public PlayerLargeData player;
		public bool isRankup;
	}
}
