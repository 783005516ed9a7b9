using System;
using System.Globalization;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Life gauge of a boss or rival, drawn against largestHitPoint (the strongest's life): the frame
/// is the level's whole life, the bar what is left. The slow bar stays where the bar was when it
/// was turned on, showing the damage while the bar drops (To).
/// </summary>
public class MiniGameHitPointGaugeResult : MonoBehaviour
{
	[SerializeField] private UISprite _frame;
	[SerializeField] private UISprite _bar;
	[SerializeField] private UISprite _slowBar;
	[SerializeField] private UILabel _point;
	[SerializeField] private UILabel _level;
	[SerializeField] private GameObject _cover;
	[SerializeField] private int _width = 400;

	[HideInInspector] public int largestHitPoint;

	private int _currentPoint;

	public int currentPoint
	{
		get { return _currentPoint; }
		set
		{
			_currentPoint = value;
			_bar.width = Width(value);
			_point.text = Math.Max(value, 0).ToString("#,0", CultureInfo.InvariantCulture);
		}
	}

	private int Width(float point)
	{
		return largestHitPoint > 0 ? (int)Math.Round(_width * Math.Clamp(point / largestHitPoint, 0f, 1f)) : 0;
	}

	/// <summary>
	/// Full at largestHitPoint, without a level.
	/// </summary>
	public void Setup()
	{
		Setup(0, largestHitPoint, largestHitPoint, false);
	}

	public void Setup(int level, int life, int remainLife, bool isShowLevel)
	{
		_cover.SetActive(false);
		_point.gameObject.SetActive(true);
		_level.gameObject.SetActive(isShowLevel);
		_level.text = string.Format(Localization.instance.Get("minigame_result_level"), level);
		_frame.width = Width(life);
		UseSlowSlider(false);
		currentPoint = remainLife;
	}

	public void UseSlowSlider(bool isUse)
	{
		_slowBar.gameObject.SetActive(isUse);
		_slowBar.width = _bar.width;
	}

	/// <summary>
	/// value: the share of the whole width (0 to 1).
	/// </summary>
	public void SetSlowGaugeValue(float value)
	{
		_slowBar.width = (int)Math.Round(_width * value);
	}

	public Tweener To(int point, float time)
	{
		return HOTween.To(this, time, "currentPoint", point);
	}

	/// <summary>
	/// 撃破のカバー
	/// </summary>
	public void ShowCover()
	{
		_cover.SetActive(true);
	}

	public void HidePointNumber()
	{
		_point.gameObject.SetActive(false);
	}
}
