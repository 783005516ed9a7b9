using Beltelio.Util;
using Obtero.Models.Data;
using Obtero.Service;
using UnityEngine;

/// <summary>
/// Town tab of the navigation: the main player's stamina, and a balloon with the time left until
/// today's game starts, then its start time.
/// </summary>
public class GlobalNaviTown : MonoBehaviour
{
	[SerializeField]
	private UISprite _icon;
	[SerializeField]
	private NumberImage _stamina;
	[SerializeField]
	private GlobalNaviClock _timeBalloon;

	private void Awake()
	{
		_timeBalloon.gameObject.SetActive(false);
	}

	public void UpdateStamina()
	{
		PlayerLargeData player = MyUserData.Instance.mainPlayer;
		_stamina.gameObject.SetActive(player != null);
		if (player != null)
		{
			_stamina.SetNumber(player.stamina);
		}
	}

	public void UpdateGameState()
	{
		GameData game = GameServiceGenerated.New().GetState().GetInSessionGameCheckTime();
		if (game == null)
		{
			HideTimeBalloon();
			return;
		}
		if (!_timeBalloon.gameObject.activeSelf)
		{
			_timeBalloon.gameObject.SetActive(true);
			_timeBalloon.Init();
		}
		if (DateTimeUtil.Now < game.playAt)
		{
			_timeBalloon.SetAtRemain(game.playAt);
		}
		else
		{
			_timeBalloon.SetAt(game.playAt);
		}
	}

	public void HideTimeBalloon()
	{
		if (_timeBalloon.gameObject.activeSelf)
		{
			_timeBalloon.Format();
			_timeBalloon.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 街ボタンを押せる(白)・押せない(灰)表示にする
	/// </summary>
	public void UpdateButtonEnabled(bool enabled)
	{
		_icon.color = enabled ? Color.white : Color.gray;
	}
}
