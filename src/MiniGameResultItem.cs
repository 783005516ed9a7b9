/*
 * Fills the next-reward panel from a sorted incentive list and animates its icon. Setup chooses
 * between the reward view and the all-reached note by whether next is null. Play slides the icon
 * from centerPosition to the spot Awake recorded, and PlayComplete puts it there at once, so
 * centerPosition must be set before Play.
 */
using System.Collections.Generic;
using System.Globalization;
using Holoville.HOTween;
using Obtero.Models.Data;
using UnityEngine;

/// <summary>
/// The next reward: the points it needs, the reward, and how far along the reward list it is; a
/// note once every reward is reached. Play brings the reward in from the screen's centre.
/// </summary>
public class MiniGameResultItem : MonoBehaviour
{
	[SerializeField] private UILabel _point;
	[SerializeField] private UISprite _icon;
	[SerializeField] private UILabel _amount;
	[SerializeField] private UILabel _progress;
	[SerializeField] private UILabel _complete;

	[HideInInspector] public Vector3 centerPosition;

	private Vector3 _iconPosition;
	private bool _hasNext;
	private Tweener _tweener;

	public bool isPlaying
	{
		get { return _tweener != null && !_tweener.isComplete; }
	}

	private void Awake()
	{
		// The icon's spot is recorded once, so each Play and PlayComplete returns the icon to its
		// layout spot however often it has been moved.
		_iconPosition = _icon.transform.localPosition;
	}

	public void Setup(EventPointIncentiveSectionData next, List<EventPointIncentiveSectionData> incentives)
	{
		_hasNext = next != null;
		_point.gameObject.SetActive(_hasNext);
		_amount.gameObject.SetActive(_hasNext);
		_progress.gameObject.SetActive(_hasNext);
		_complete.gameObject.SetActive(!_hasNext);
		_icon.gameObject.SetActive(false);
		if (_hasNext)
		{
			_point.text = string.Format(Localization.instance.Get("minigame_result_next_incentive"), next.point.ToString("#,0", CultureInfo.InvariantCulture));
			_icon.spriteName = next.GetThumbName();
			_amount.text = "x" + next.GetAmount();
			// The position is 1-based: next at index 2 of 5 incentives reads "3/5". A next missing
			// from the list gives IndexOf -1, which reads "0/5".
			_progress.text = (incentives.IndexOf(next) + 1) + "/" + incentives.Count;
		}
		else
		{
			_complete.text = Localization.instance.Get("minigame_result_incentive_complete");
		}
	}

	public void Play()
	{
		if (_hasNext)
		{
			_icon.gameObject.SetActive(true);
			_icon.transform.position = centerPosition;
			_tweener = HOTween.To(_icon.transform, 0.3f, "localPosition", _iconPosition);
		}
	}

	public void PlayComplete()
	{
		if (_tweener != null)
		{
			_tweener.Kill();
			_tweener = null;
		}
		_icon.gameObject.SetActive(_hasNext);
		_icon.transform.localPosition = _iconPosition;
	}
}
