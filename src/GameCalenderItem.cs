using System;
using UnityEngine;

/// <summary>
/// A day of the game history's calendar: its date, and the tab it is.
/// </summary>
public class GameCalenderItem : ListItem
{
	private const int HEIGHT = 80;

	[SerializeField]
	private UILabel _day;

	public DateTime date { get; private set; }

	public Button tabItem { get; private set; }

	public override void SetParam(ListItemParam param)
	{
		date = (DateTime)param.data;
		_day.text = date.ToString("M/d");
		_day.height = HEIGHT;
		tabItem = gameObject.AddComponent<Button>();
	}
}
