using System;
using Beltelio.Util;
using UnityEngine;

/// <summary>
/// Counts down to the boss's expiry and calls onExpire once when it is reached.
/// Hidden when there is no boss time.
/// </summary>
public class MiniGameBossRemainTime : MonoBehaviour
{
	[SerializeField] private UILabel _label;

	private DateTime _expiredAt;
	private Action _onExpire;

	public Color color
	{
		get { return _label.color; }
		set { _label.color = value; }
	}

	public void Show(DateTime? expiredAt, Action onExpire)
	{
		if (!expiredAt.HasValue)
		{
			Hide();
			return;
		}
		_expiredAt = expiredAt.Value;
		_onExpire = onExpire;
		gameObject.SetActive(true);
		Update();
	}

	public void Hide()
	{
		_onExpire = null;
		gameObject.SetActive(false);
	}

	private void Update()
	{
		// Whole seconds, rounded up, so it reads 0 only once the time is up.
		TimeSpan remain = TimeSpan.FromSeconds(Math.Ceiling((_expiredAt - DateTimeUtil.Now).TotalSeconds));
		if (remain < TimeSpan.Zero)
		{
			remain = TimeSpan.Zero;
		}
		_label.text = string.Format(Localization.instance.Get("minigame_boss_remain_time"), (int)remain.TotalHours, remain.Minutes, remain.Seconds);
		if (remain == TimeSpan.Zero && _onExpire != null)
		{
			Action onExpire = _onExpire;
			_onExpire = null;
			onExpire();
		}
	}
}
