using UnityEngine;

/// <summary>
/// ボタン. A tap (NGUI's OnClick message) plays the button's sound and runs its handler, unless
/// the button is disabled.
/// </summary>
public class Button : MonoBehaviour
{
	public delegate void OnClickDelegate();

	public OnClickDelegate onClick;

	public SeId seId = SeId.Button;

	private bool _isEnabled = true;

	public bool IsEnabled
	{
		get { return _isEnabled; }
		set { _isEnabled = value; }
	}

	public void OnClick()
	{
		if (!_isEnabled || onClick == null)
		{
			return;
		}
		SoundManager.Instance.PlaySE(seId);
		onClick();
	}
}
