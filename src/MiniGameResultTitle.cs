/*
 * Title sprite that fades in. Enabling the object kills any running fade and hides the sprite.
 * Play fades alpha from 0 to 1 in 0.3 seconds, and PlayComplete shows it fully at once.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Hidden whenever the result is shown anew; Play fades it in.
/// </summary>
public class MiniGameResultTitle : MonoBehaviour
{
	[SerializeField] private UISprite _sprite;

	private Tweener _tweener;

	public bool isPlaying
	{
		get { return _tweener != null && !_tweener.isComplete; }
	}

	private void OnEnable()
	{
		Stop();
		_sprite.gameObject.SetActive(false);
	}

	public void Play()
	{
		Stop();
		_sprite.gameObject.SetActive(true);
		_sprite.alpha = 0f;
		_tweener = HOTween.To(_sprite, 0.3f, "alpha", 1f);
	}

	public void PlayComplete()
	{
		Stop();
		_sprite.gameObject.SetActive(true);
		_sprite.alpha = 1f;
	}

	/// <summary>
	/// Killing the old tween first keeps two tweens from driving alpha together.
	/// </summary>
	private void Stop()
	{
		if (_tweener != null)
		{
			_tweener.Kill();
			_tweener = null;
		}
	}
}
