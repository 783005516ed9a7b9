using System;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Its sprite's alpha, set at once or changed over time.
/// </summary>
public class ColorObject : MonoBehaviour
{
	[SerializeField] private UISprite _sprite;

	private Tweener _tweener;

	public float alpha
	{
		get { return _sprite.alpha; }
		set { _sprite.alpha = value; }
	}

	public void ChangeAlpha(float toAlpha, float time, Action onComplete)
	{
		if (_tweener != null)
		{
			_tweener.Kill();
		}
		_tweener = HOTween.To(this, time, new TweenParms().Prop("alpha", toAlpha).OnComplete(() =>
		{
			if (onComplete != null)
			{
				onComplete();
			}
		}));
	}
}
