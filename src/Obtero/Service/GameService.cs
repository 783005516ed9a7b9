using System;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;
using Obtero.Models.State;

namespace Obtero.Service
{
	public class GameService : GameServiceGenerated
	{
		/// <summary>
		/// The game being played becomes the selected game.
		/// </summary>
		public void SetPlayingInfo(GamePlayingInfoResponse response)
		{
			GameState state = GetState();
			state.playingInfo = response;
			state.SelectGame(response.game);
		}

		public void SetList(GameListResponse response)
		{
			GetState().games = response.games;
			GetState().scheduleStatus = response.scheduleStatus;
			GetState().seasonTeamRanking = response.seasonTeamRanking;
		}

		public void SetHistory(GameHistoryResponse response)
		{
			GetState().historys = response.games;
			GetState().historyStartDate = response.historyStartDate;
		}

		public void SetTeams(GameTeamsResponse response)
		{
			GetSelectedGameDetail().teams = response.teams;
		}

		/// <summary>
		/// The innings read from that index on replace those held from there.
		/// </summary>
		public void SetInnings(int fromIndex, GameInningsResponse response)
		{
			GameState.GameDetailData detail = GetSelectedGameDetail();
			detail.innings.RemoveRange(fromIndex, detail.innings.Count - fromIndex);
			detail.innings.AddRange(response.innings);
		}

		public void SetYell(GameYellResponse response, DateTime yelledAt)
		{
			GameState.GameDetailData detail = GetSelectedGameDetail();
			detail.yell = response;
			detail.yelledAt = yelledAt;
		}

		public void SetSetSkill(GameSetSkillResponse response)
		{
			GetSelectedGameDetail().setSkill = response;
		}

		/// <summary>
		/// An update's timeline entries are added to that game's (null: the selected game's);
		/// with no game to update, onFailure.
		/// </summary>
		public void DTUpdateData(GameDtUpdateResponse response, GameState.GameDetailData detail, OnSuccessDTUpdateData onSuccess, OnFailure onFailure)
		{
			detail = detail ?? GetSelectedGameDetail();
			if (detail == null)
			{
				onFailure(Metadata.CreateError(ErrorData.ErrorId.InvalidData));
				return;
			}
			detail.timelines.AddRange(response.timelines);
			onSuccess();
		}

		public GameState.GameDetailData GetSelectedGameDetail()
		{
			return GetState().selectedGameDetail;
		}
	}
}
