using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Models.Data.Request;
using Obtero.Models.Data.Response;
using Obtero.Models.State;

namespace Obtero.Service
{
	/// <summary>
	/// Game API. GameService keeps what the replies say.
	/// </summary>
	public class GameServiceGenerated : AbstractService
	{
		public delegate void OnSuccessDTUpdateData();

		public delegate void OnSuccessList();

		public delegate void OnSuccessDetail();

		public delegate void OnSuccessHistory();

		public static GameService New()
		{
			return new GameService();
		}

		/// <summary>
		/// The game state, made and kept by StateManager on first use.
		/// </summary>
		public GameState GetState()
		{
			GameState state = StateManager.Instance.GetState<GameState>();
			if (state == null)
			{
				state = new GameState();
				StateManager.Instance.SetState(state);
			}
			return state;
		}
	
		/// <summary>
		/// Today's games: they and whether they are matched replace those held.
		/// </summary>
		public virtual void List(OnSuccessList onSuccess, OnFailure onFailure)
		{
			ApplicationLogic.Instance.Execute(new GameListRequest(), (Metadata metadata) =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				New().SetList(metadata.backendResult.responseObject.GetContent<GameListResponse>());
				onSuccess();
			});
		}

		/// <summary>
		/// Game history of a day (yyyy-MM-dd): replaces the history held, with its start.
		/// </summary>
		public virtual void History(string date, OnSuccessHistory onSuccess, OnFailure onFailure)
		{
			GameHistoryRequest request = new GameHistoryRequest();
			request.parameters.Add("date", date);
			ApplicationLogic.Instance.Execute(request, (Metadata metadata) =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				New().SetHistory(metadata.backendResult.responseObject.GetContent<GameHistoryResponse>());
				onSuccess();
			});
		}

		/// <summary>
		/// Game detail from that inning (0: the first): the game is selected with its detail.
		/// </summary>
		public virtual void Detail(long gameId, int inning, OnSuccessDetail onSuccess, OnFailure onFailure)
		{
			GameDetailRequest request = new GameDetailRequest();
			request.parameters.Add("game_id", gameId);
			request.parameters.Add("inning", inning);
			ApplicationLogic.Instance.Execute(request, (Metadata metadata) =>
			{
				if (!metadata.isSuccess)
				{
					onFailure(metadata);
					return;
				}
				GameDetailResponse response = metadata.backendResult.responseObject.GetContent<GameDetailResponse>();
				GameState state = GetState();
				GameState.GameDetailData detail = state.GetShownGame(response.game) ?? state.SelectGame(response.game);
				detail.data = response.game;
				detail.identityGameInningType = response.identityGameInningType;
				onSuccess();
			});
		}
}
}
