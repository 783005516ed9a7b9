/*
 * Formats the localized bonus text with the rate, then shows it with the expiry.
 */
using Obtero.Models.Data;

/// <summary>
/// ユーザの応援ボーナス
/// </summary>
public class UserEventCheerViewer : EventBonusViewer
{
	public void Setup(UserEventCheerDetailData cheer)
	{
		Show(string.Format(Localization.instance.Get("user_event_cheer_bonus"), cheer.bonusRate), cheer.expiredAt);
	}
}
