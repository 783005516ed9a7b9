using System.Globalization;
using UnityEngine;

/// <summary>
/// 数字を画像で表示する: one child sprite a character, "num_0" to "num_9" and "num_minus", in the
/// widget's colour.
/// </summary>
public class NumberImage : UIWidget
{
	private int _number;

	public int number
	{
		get { return _number; }
		set { SetNumber(value); }
	}

	public void SetNumber(int number)
	{
		_number = number;
		string text = number.ToString(CultureInfo.InvariantCulture);
		for (int i = 0; i < text.Length; i++)
		{
			UISprite digit;
			if (i < transform.childCount)
			{
				digit = transform.GetChild(i).GetComponent<UISprite>();
				digit.gameObject.SetActive(true);
			}
			else
			{
				GameObject digitObject = new GameObject("digit");
				digitObject.transform.SetParent(transform, false);
				digit = digitObject.AddComponent<UISprite>();
			}
			digit.spriteName = text[i] == '-' ? "num_minus" : "num_" + text[i];
			digit.color = color;
		}
		for (int i = text.Length; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
