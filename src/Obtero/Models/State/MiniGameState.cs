using System;
using Beltelio.Util;
using Obtero.Models.Data;

namespace Obtero.Models.State
{
	/// <summary>
	/// Event mini-game state: the play's mini-game data and the boosts in force. The duel, team raid
	/// and practice states build on it; the corps mini-game uses it as it is.
	/// </summary>
	[Serializable]
	public class MiniGameState
	{
		public MiniGameData miniGame;

		/// <summary>
		/// Team cheer and user cheer (null when none)
		/// </summary>
		public TeamEventCheerDetailData teamEventCheer;
		public UserEventCheerDetailData userEventCheer;

		/// <summary>
		/// The event's own bonus: uniqueBonusValue percent until uniqueBonusExpiredAt (null when none)
		/// </summary>
		public DateTime? uniqueBonusExpiredAt;
		public int uniqueBonusValue;

		/// <summary>
		/// The event played; null before a mini-game is played.
		/// </summary>
		public int? eventId
		{
			get { return miniGame != null ? miniGame.eventId : (int?)null; }
		}

		public bool HasEventCheer()
		{
			return teamEventCheer != null && teamEventCheer.expiredAt > DateTimeUtil.Now;
		}

		public bool HasUserEventCheer()
		{
			return userEventCheer != null && userEventCheer.expiredAt > DateTimeUtil.Now;
		}

		public bool IsEnableEventUniqueAdditionalBonus()
		{
			return uniqueBonusExpiredAt.HasValue && uniqueBonusExpiredAt.Value > DateTimeUtil.Now;
		}

		public DateTime EventUniqueAdditionalBonusExpiredAt()
		{
			return uniqueBonusExpiredAt.Value;
		}

		public int GetEventUniqueAdditionalBonusValue()
		{
			return uniqueBonusValue;
		}
	}
}
