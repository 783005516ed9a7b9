using System;
using Obtero.Models.State;
using Obtero.Service;

/// <summary>
/// ミニゲーム共通
/// </summary>
public static class MiniGameHelper
{
	/// <summary>
	/// The state of the mini-game played: the first of the duel, team raid, corps and practice states
	/// that holds a mini-game's data; null when none does.
	/// </summary>
	public static MiniGameState GetMiniGameState()
	{
		MiniGameState[] states = { DuelLogic.GetState(), RaidTeamService.New().GetState(), CorpsLogic.GetState(), PracticeService.New().GetState() };
		return Array.Find(states, state => state.miniGame != null);
	}
}
