using System.Collections;
using System.Globalization;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Win bonus: the win text (or the teammate's), then the bonus points, shot at the gained points.
/// Hidden whenever the result is shown anew.
/// </summary>
public class MiniGameResultWinBonus : MonoBehaviour
{
	[SerializeField] private UISprite _txtWin;
	[SerializeField] private UISprite _txtWinTeammate;
	[SerializeField] private UILabel _bonusPoint;

	private Vector3 _bonusPosition;

	private void Awake()
	{
		_bonusPosition = _bonusPoint.transform.localPosition;
	}

	private void OnEnable()
	{
		_txtWin.gameObject.SetActive(false);
		_txtWinTeammate.gameObject.SetActive(false);
		_bonusPoint.gameObject.SetActive(false);
	}

	/// <summary>
	/// isAnimation: the text pops in; false shows the end of the win at once (the bonus already
	/// added, so its number is gone).
	/// </summary>
	public void ShowTxtWin(bool isAnimation = true)
	{
		_txtWin.gameObject.SetActive(true);
		_txtWin.transform.localScale = Vector3.one;
		if (isAnimation)
		{
			_txtWin.transform.localScale = Vector3.one * 2f;
			HOTween.To(_txtWin.transform, 0.2f, "localScale", Vector3.one);
		}
		else
		{
			_bonusPoint.gameObject.SetActive(false);
		}
	}

	public void ShowTxtWinTeammate()
	{
		_txtWinTeammate.gameObject.SetActive(true);
	}

	public void Setup(long point)
	{
		_bonusPoint.text = "+" + point.ToString("#,0", CultureInfo.InvariantCulture);
		_bonusPoint.transform.localPosition = _bonusPosition;
		_bonusPoint.gameObject.SetActive(false);
	}

	public IEnumerator coShowBonusPoint()
	{
		_bonusPoint.gameObject.SetActive(true);
		_bonusPoint.alpha = 0f;
		Tweener tweener = HOTween.To(_bonusPoint, 0.3f, "alpha", 1f);
		while (!tweener.isComplete)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Moves the bonus to target (a world position), then hides it.
	/// </summary>
	public IEnumerator CoShootPoint(Vector3 target)
	{
		Tweener tweener = HOTween.To(_bonusPoint.transform, 0.3f, "position", target);
		while (!tweener.isComplete)
		{
			yield return null;
		}
		_bonusPoint.gameObject.SetActive(false);
	}
}
