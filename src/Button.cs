using UnityEngine;

/// <summary>
/// A tap (NGUI's OnClick message) plays the button's sound and runs its handler, unless disabled.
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

	/// <summary>
	/// A button to lay out: its label and background sprites, handler and sound.
	/// </summary>
	public class ButtonParams
	{
		public string labelSpriteName;
		public OnClickDelegate onClick;
		public SeId seId;
		public bool isDisabled;
		public UIAtlas labelAtlas;
		public string backgroundSpriteName;
		public UIAtlas backgroundAtlas;

		public ButtonParams(string labelSpriteName, OnClickDelegate onClick, SeId seId, bool isDisabled, UIAtlas labelAtlas, string backgroundSpriteName, UIAtlas backgroundAtlas)
		{
			this.labelSpriteName = labelSpriteName;
			this.onClick = onClick;
			this.seId = seId;
			this.isDisabled = isDisabled;
			this.labelAtlas = labelAtlas;
			this.backgroundSpriteName = backgroundSpriteName;
			this.backgroundAtlas = backgroundAtlas;
		}
	}
}
