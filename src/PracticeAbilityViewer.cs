using System;
using Holoville.HOTween;
using Obtero.Const;
using UnityEngine;

/// <summary>
/// An ability's value and its gauge to the next value. PlayAbilityUp runs from the value before
/// to the value after, calling onLevelUp at each value gained; the value stops at the upper
/// limit, where the gauge is full.
/// </summary>
public class PracticeAbilityViewer : MonoBehaviour
{
	[SerializeField] private UILabel _name;
	[SerializeField] private UILabel _value;
	[SerializeField] private UISprite _gauge;
	[SerializeField] private int _gaugeWidth = 200;
	[SerializeField] private float _timePerValue = 0.5f;

	private int _startValue;
	private int _endValue;
	private int _upperValue;
	private float _endProgress;
	private float _progress;
	private Action _onLevelUp;
	private Tweener _tweener;

	/// <summary>
	/// Values gained since the start plus the gauge: 2.3 is two values up and 30 % of the gauge.
	/// </summary>
	public float progress
	{
		get { return _progress; }
		set
		{
			int gained = (int)value;
			bool isLevelUp = gained > (int)_progress;
			_progress = value;
			int current = Math.Min(_startValue + gained, _endValue);
			_value.text = current.ToString();
			_gauge.width = current >= _upperValue ? _gaugeWidth : (int)Math.Round(_gaugeWidth * (value - gained));
			if (isLevelUp && _onLevelUp != null)
			{
				_onLevelUp();
			}
		}
	}

	public void Set(AbilityType abilityType, int startAbility, int endAbility, int upperAbility, float startPercent, float endPercent)
	{
		Stop();
		_name.text = Localization.instance.Get("ability_" + abilityType);
		_startValue = startAbility;
		_endValue = endAbility;
		_upperValue = upperAbility;
		_endProgress = endPercent;
		progress = startPercent;
	}

	public void PlayAbilityUp(Action onLevelUp, Action onComplete)
	{
		Stop();
		_onLevelUp = onLevelUp;
		float time = Math.Max(0.3f, (_endProgress - _progress) * _timePerValue);
		_tweener = HOTween.To(this, time, new TweenParms().Prop("progress", _endProgress).OnComplete(() =>
		{
			_onLevelUp = null;
			if (onComplete != null)
			{
				onComplete();
			}
		}));
	}

	/// <summary>
	/// Shows the value after at once.
	/// </summary>
	public void SetResult()
	{
		Stop();
		progress = _endProgress;
	}

	private void Stop()
	{
		_onLevelUp = null;
		if (_tweener != null)
		{
			_tweener.Kill();
			_tweener = null;
		}
	}
}
