using System;

/// <summary>
/// The event's own bonus, named by the event's string ("event_unique_bonus_" + event id).
/// </summary>
public class EventUniqueViewer : EventBonusViewer
{
	public void Setup(int eventId, DateTime expiredAt, int value)
	{
		Show(string.Format(Localization.instance.Get("event_unique_bonus_" + eventId), value), expiredAt);
	}
}
