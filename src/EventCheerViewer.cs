/*
 * Shows a team's cheer bonus rate in localised text, counting down to its expiry.
 */
using Obtero.Models.Data;

/// <summary>
/// チームの応援ボーナス
/// </summary>
public class EventCheerViewer : EventBonusViewer
{
	public void Setup(TeamEventCheerDetailData cheer)
	{
		Show(string.Format(Localization.instance.Get("event_cheer_bonus"), cheer.bonusRate), cheer.expiredAt);
	}
}
