using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// The rank before the play, then (on Play) the rank after it; or a no-rank note.
/// </summary>
public class MiniGameResultRank : MonoBehaviour
{
	[SerializeField] private UILabel _title;
	[SerializeField] private UILabel _beforeRank;
	[SerializeField] private UILabel _currentRank;
	[SerializeField] private UILabel _noRank;
	[SerializeField] private Color _upColor = new Color(1f, 0.258f, 0f);

	private bool _hasRank;
	private Tweener _tweener;

	public bool isPlaying
	{
		get { return _tweener != null && !_tweener.isComplete; }
	}

	public void SetTitle(string title)
	{
		_title.text = title;
	}

	public void SetTitle(string title, Color color)
	{
		SetTitle(title);
		_title.color = color;
	}

	public void SetCurrentRankColor(Color color)
	{
		_currentRank.color = color;
	}

	/// <summary>
	/// isChangeColor: the rank after is coloured by whether it went up (up colour) or not (black);
	/// false keeps the colour set with SetCurrentRankColor.
	/// </summary>
	public void Setup(int beforeRank, int currentRank, bool isChangeColor = true)
	{
		_hasRank = true;
		_noRank.gameObject.SetActive(false);
		_beforeRank.gameObject.SetActive(true);
		_beforeRank.text = string.Format(Localization.instance.Get("minigame_result_rank"), beforeRank);
		_currentRank.text = string.Format(Localization.instance.Get("minigame_result_rank"), currentRank);
		_currentRank.gameObject.SetActive(false);
		if (isChangeColor)
		{
			SetCurrentRankColor(currentRank < beforeRank ? _upColor : Color.black);
		}
	}

	public void SetupNoRank()
	{
		_hasRank = false;
		_noRank.gameObject.SetActive(true);
		_noRank.text = Localization.instance.Get("minigame_result_no_rank");
		_beforeRank.gameObject.SetActive(false);
		_currentRank.gameObject.SetActive(false);
	}

	public void Play()
	{
		if (_hasRank)
		{
			_currentRank.gameObject.SetActive(true);
			_currentRank.alpha = 0f;
			_tweener = HOTween.To(_currentRank, 0.3f, "alpha", 1f);
		}
	}

	public void PlayComplete()
	{
		if (_tweener != null)
		{
			_tweener.Kill();
			_tweener = null;
		}
		_currentRank.gameObject.SetActive(_hasRank);
		_currentRank.alpha = 1f;
	}
}
