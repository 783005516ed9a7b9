using Beltelio.Util;
using Obtero.Models.Data;
using UnityEngine;

/// <summary>
/// A game list row: the play time, the opponent, how far the game is, and a button for what can be
/// seen of it now (the starting members before the play time, the game while it goes on, the
/// replay once over), with the result once the awards are given.
/// </summary>
public class GameListItem : ListItem
{
	private const int HEIGHT = 120;

	public enum GameListItemButtonCode
	{
		ShowMember,
		ShowGame,
		ShowResult,
		ShowResultDetail,
		ShowTeam,
	}

	public delegate void OnClickButton(GameListItemButtonCode code, GameData data);

	public class GameListItemParam : ListItemParam
	{
		public GameData game;
		public OnClickButton onClick;

		public GameListItemParam(GameData game, OnClickButton onClick, object data) : base(data)
		{
			this.game = game;
			this.onClick = onClick;
		}
	}

	[SerializeField]
	private UISprite _background;
	[SerializeField]
	private UILabel _playAt;
	[SerializeField]
	private UILabel _otherTeam;
	[SerializeField]
	private UILabel _status;
	[SerializeField]
	private Button _mainButton;
	[SerializeField]
	private UISprite _mainButtonLabel;
	[SerializeField]
	private Button _resultButton;

	protected GameListItemParam _param;

	public override void SetParam(ListItemParam param)
	{
		_param = (GameListItemParam)param;
		GameData game = _param.game;
		_background.height = HEIGHT;
		_playAt.text = game.playAt.ToString("M/d HH:mm");
		_otherTeam.text = game.otherTeam.name;
		_status.text = string.Format(Localization.instance.Get("game_status_" + (int)game.gameStatus), game.currentInning);

		GameListItemButtonCode code = GameListItemButtonCode.ShowResult;
		if (DateTimeUtil.Now < game.playAt)
		{
			code = GameListItemButtonCode.ShowMember;
		}
		else if (game.gameStatus < GameMinimumData.GameStatus.AfterAwardGained)
		{
			code = GameListItemButtonCode.ShowGame;
		}
		_mainButtonLabel.spriteName = "btn_txt_game_" + StringUtil.CamelToSnake(code.ToString());
		SetButton(_mainButton, code);
		SetButton(_resultButton, GameListItemButtonCode.ShowResultDetail);
		_resultButton.gameObject.SetActive(game.gameStatus == GameMinimumData.GameStatus.EndGame);
	}

	protected void SetButton(Button button, GameListItemButtonCode code)
	{
		button.onClick = () => _param.onClick(code, _param.game);
	}
}
