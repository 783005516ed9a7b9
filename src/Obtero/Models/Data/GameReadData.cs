using System.Globalization;
using UnityEngine;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Saved on the device: how far each game was watched. -2 (NOT_SHOWN): nothing seen; -1: the
	/// starting members; 0 or more: the innings up to that one.
	/// </summary>
	public class GameReadData
	{
		public const long NOT_SHOWN = -2;
		private const string KEY_PREFIX = "kwt_game_read_";

		public long GetShowen(long gameId)
		{
			return long.Parse(PlayerPrefs.GetString(KEY_PREFIX + gameId, NOT_SHOWN.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		}

		public void SetShowen(long gameId, long shown)
		{
			PlayerPrefs.SetString(KEY_PREFIX + gameId, shown.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}

		/// <summary>
		/// 試合開始後を見たことがある
		/// </summary>
		public bool IsShownGame(GameData game)
		{
			return GetShowen(game.id) >= 0;
		}
	}
}
