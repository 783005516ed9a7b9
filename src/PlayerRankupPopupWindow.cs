using System;
using Obtero.Models.Data;
using UnityEngine;

/// <summary>
/// Player rank-up popup: the rank before and after; its OK button closes it.
/// </summary>
public class PlayerRankupPopupWindow : MonoBehaviour
{
	private Action _onClose;

	/// <summary>
	/// avatarPosition: where the caller wants the window's player avatar drawn (off screen); this
	/// window shows the ranks only.
	/// </summary>
	public static void Open(PlayerLargeData beforePlayer, PlayerLargeData player, Action onClose, Vector3 avatarPosition)
	{
		PlayerRankupPopupWindow window = new GameObject("PlayerRankupPopupWindow").AddComponent<PlayerRankupPopupWindow>();
		window._onClose = onClose;
		UILabel message = new GameObject("_message").AddComponent<UILabel>();
		message.transform.SetParent(window.transform, false);
		message.text = string.Format(Localization.instance.Get("player_rankup_message"), beforePlayer.rank, player.rank);
		Button okButton = new GameObject("_okButton").AddComponent<Button>();
		okButton.transform.SetParent(window.transform, false);
		okButton.onClick = window.Close;
	}

	private void Close()
	{
		Destroy(gameObject);
		if (_onClose != null)
		{
			_onClose();
		}
	}
}
