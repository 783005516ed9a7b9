using System;
using Beltelio.Util;
using UnityEngine;

/// <summary>
/// Base of the cheer and unique bonus viewers: the bonus and the time it has left; onExpire is
/// raised once that time is up.
/// </summary>
public class EventBonusViewer : MonoBehaviour
{
	[SerializeField] private UILabel _bonus;
	[SerializeField] private UILabel _remainTime;

	public event Action onExpire;

	private DateTime _expiredAt;
	private bool _isExpired;

	protected void Show(string bonusText, DateTime expiredAt)
	{
		_bonus.text = bonusText;
		_expiredAt = expiredAt;
		_isExpired = false;
		ShowRemainTime();
	}

	private TimeSpan ShowRemainTime()
	{
		// Whole seconds, rounded up, so it reads 0 only once the time is up.
		TimeSpan remain = TimeSpan.FromSeconds(Math.Ceiling((_expiredAt - DateTimeUtil.Now).TotalSeconds));
		if (remain < TimeSpan.Zero)
		{
			remain = TimeSpan.Zero;
		}
		_remainTime.text = string.Format(Localization.instance.Get("event_bonus_remain_time"), (int)remain.TotalHours, remain.Minutes, remain.Seconds);
		return remain;
	}

	private void Update()
	{
		if (!_isExpired && ShowRemainTime() == TimeSpan.Zero)
		{
			_isExpired = true;
			if (onExpire != null)
			{
				onExpire();
			}
		}
	}
}
