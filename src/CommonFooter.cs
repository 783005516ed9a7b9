/*
 * Builds a scene's footer from a footer type and button parameters. The type name decides the
 * background sprite, its height and whether it shows. Each Button.ButtonParams becomes a new
 * object with a background sprite, a child label sprite and a Button. Setup throws away the
 * buttons of any earlier call. Later calls change a button's label or enabled look by its index in
 * that order.
 */
using System.Collections.Generic;
using Beltelio.Util;
using UnityEngine;

/// <summary>
/// A background of the type's height (if the type has one), the line, and one button a
/// Button.ButtonParams, centred, or in a row from the left edge when it scrolls.
/// </summary>
public class CommonFooter : MonoBehaviour
{
	private const float BUTTON_SPACING = 200f;
	private const float SCROLL_LEFT = -220f;
	private const string WITHOUT_BACKGROUND = "WithoutBackground";

	[SerializeField]
	private UISprite _background;
	[SerializeField]
	private GameObject _line;
	[SerializeField]
	private GameObject _buttonRoot;

	private readonly List<Button> _buttons = new List<Button>();

	public void Setup(CommonScene.FooterType footerType, bool useScroll, bool useLine, object[] args)
	{
		// Unparenting first takes the old buttons out from under the footer at once, since Destroy
		// only removes them at the end of the frame.
		foreach (Button button in _buttons)
		{
			button.transform.parent = null;
			Destroy(button.gameObject);
		}
		_buttons.Clear();

		// Empty hides the background and the line and leaves no buttons, without reading args.
		if (footerType == CommonScene.FooterType.Empty)
		{
			_background.gameObject.SetActive(false);
			_line.SetActive(false);
			return;
		}

		string typeName = footerType.ToString();
		// "MediumWithoutBackground" gives size "Medium", sprite "footer_bg_medium", height 150 and
		// a hidden background. Any size other than "Low" or "Medium" gets 200.
		string size = typeName.Replace(WITHOUT_BACKGROUND, "");
		_background.gameObject.SetActive(!typeName.EndsWith(WITHOUT_BACKGROUND));
		_background.spriteName = "footer_bg_" + StringUtil.CamelToSnake(size);
		_background.height = size == "Low" ? 100 : (size == "Medium" ? 150 : 200);
		_line.SetActive(useLine);

		for (int i = 0; i < args.Length; i++)
		{
			Button.ButtonParams param = (Button.ButtonParams)args[i];
			GameObject buttonObject = new GameObject("button" + i);
			buttonObject.transform.SetParent(_buttonRoot.transform, false);
			// Centred, three buttons give x = -200, 0, 200. Scrolling, they start at the left
			// edge: -220, -20, 180.
			float x = useScroll ? SCROLL_LEFT + i * BUTTON_SPACING : (i - (args.Length - 1) / 2f) * BUTTON_SPACING;
			buttonObject.transform.localPosition = new Vector3(x, 0f, 0f);
			UISprite background = buttonObject.AddComponent<UISprite>();
			background.spriteName = param.backgroundSpriteName;
			background.atlas = param.backgroundAtlas;

			GameObject labelObject = new GameObject("label");
			labelObject.transform.SetParent(buttonObject.transform, false);
			UISprite label = labelObject.AddComponent<UISprite>();
			label.spriteName = param.labelSpriteName;
			label.atlas = param.labelAtlas;

			Button button = buttonObject.AddComponent<Button>();
			button.onClick = param.onClick;
			button.seId = param.seId;
			_buttons.Add(button);
			// This must follow the Add, because UpdateButtonEnabled finds the button by index i in
			// _buttons.
			UpdateButtonEnabled(i, !param.isDisabled);
		}
	}

	/// <summary>
	/// ボタンの文字画像だけを替える
	/// </summary>
	public void UpdateOnlyButtonLabel(int index, string spriteName)
	{
		// The label is the first child, as Setup builds it. The index must be within the buttons
		// of the last Setup.
		_buttons[index].transform.GetChild(0).GetComponent<UISprite>().spriteName = spriteName;
	}

	/// <summary>
	/// Enables or disables a button (a disabled one is grey)
	/// </summary>
	public void UpdateButtonEnabled(int index, bool enabled)
	{
		_buttons[index].IsEnabled = enabled;
		UpdateButtonColorEnabled(index, enabled);
	}

	/// <summary>
	/// 色だけを押せる(白)・押せない(灰)にする
	/// </summary>
	public void UpdateButtonColorEnabled(int index, bool enabled)
	{
		Color color = enabled ? Color.white : Color.gray;
		_buttons[index].GetComponent<UISprite>().color = color;
		_buttons[index].transform.GetChild(0).GetComponent<UISprite>().color = color;
	}
}
