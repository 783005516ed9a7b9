using Beltelio.Util;
using Obtero.Models.Data;
using UnityEngine;

/// <summary>
/// A row of today's games: a game list item whose opponent opens that team's page.
/// </summary>
public class TodayGameListItem : GameListItem
{
	[SerializeField]
	private Button _teamButton;

	/// <summary>
	/// Playing (its play time has come and it has not ended): the list must be read again.
	/// </summary>
	public bool isRequireUpdate
	{
		get { return DateTimeUtil.Now >= _param.game.playAt && _param.game.gameStatus < GameMinimumData.GameStatus.EndGame; }
	}

	public override void SetParam(ListItemParam param)
	{
		base.SetParam(param);
		SetButton(_teamButton, GameListItemButtonCode.ShowTeam);
	}
}
