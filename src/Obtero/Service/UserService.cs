/*
 * Keeps replies in the MyUserData singleton: the session on login, and on user info the user's
 * fields, lists, team, league and tutorial phase.
 */
using System.Collections.Generic;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;

namespace Obtero.Service
{
	public class UserService : UserServiceGenerated
	{
		protected override void OnLogin(LoginResponse response)
		{
			MyUserData.Instance.session = response.session;
		}

		/// <summary>
		/// The user, players, items, game items, team and league replace what MyUserData held.
		/// </summary>
		protected override void OnUserinfo(UserUserinfoResponse response)
		{
			MyUserData data = MyUserData.Instance;
			data.id = response.user.id;
			data.gold = response.user.gold;
			data.coin = response.user.coin;
			data.players = response.players ?? new List<PlayerLargeData>();
			// The selected playerId is kept only if it is still among the players. For example,
			// players 5 and 7 with playerId 9 gives 5. With no players, playerId stays as it was.
			if (data.players.Count > 0 && data.players.Find(player => player.id == data.playerId) == null)
			{
				data.playerId = data.players[0].id;
			}
			data.userItems = response.userItems ?? new List<UserItemLargeData>();
			data.userGameItems = response.userGameItems ?? new List<UserGameItemLargeData>();
			data.team = response.team;
			data.league = response.league;
			data.userTutorialPhase = response.userTutorialPhase;
		}
	}
}
