using System.Globalization;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Setup sets where the count starts and ends, Play counts up on the label over the given time,
/// PlayComplete shows the end (plus an addition) at once.
/// </summary>
public class MiniGameResultPoint : MonoBehaviour
{
	[SerializeField] private UILabel _label;

	private long _point;
	private long _endPoint;
	private Tweener _tweener;

	/// <summary>
	/// 表示中の値
	/// </summary>
	public long point
	{
		get { return _point; }
		set
		{
			_point = value;
			_label.text = value.ToString("#,0", CultureInfo.InvariantCulture);
		}
	}

	public bool isPlaying
	{
		get { return _tweener != null && !_tweener.isComplete; }
	}

	public void Setup(long startPoint, long endPoint)
	{
		Stop();
		_endPoint = endPoint;
		point = startPoint;
	}

	/// <summary>
	/// A value that does not count, in its own colour.
	/// </summary>
	public void SetupStatic(long value, Color color)
	{
		Setup(value, value);
		_label.color = color;
	}

	public void Play(float time)
	{
		Stop();
		_tweener = HOTween.To(this, time, "point", _endPoint);
	}

	public void PlayComplete(long addPoint = 0)
	{
		Stop();
		point = _endPoint + addPoint;
	}

	protected void Stop()
	{
		if (_tweener != null)
		{
			_tweener.Kill();
			_tweener = null;
		}
	}
}
