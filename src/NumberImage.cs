/*
 * Draws an integer with one sprite per character and reuses its child sprites. Setting number
 * grows the pool when needed, hides the extra sprites and renames the visible ones. The color is
 * reapplied to every sprite on each number change.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A number drawn as one sprite a character ("num_1", "num_minus"), left to right.
/// </summary>
public class NumberImage : MonoBehaviour
{
	[SerializeField] private string _spritePrefix = "num_";
	[SerializeField] private int _digitWidth = 20;

	private readonly List<UISprite> _digits = new List<UISprite>();
	private int _number;
	private Color _color = Color.white;

	public int number
	{
		get { return _number; }
		set
		{
			_number = value;
			string text = value.ToString(CultureInfo.InvariantCulture);
			// The pool only grows: after -12 and then 7, three sprites exist and two of them are
			// hidden.
			while (_digits.Count < text.Length)
			{
				UISprite digit = new GameObject("digit").AddComponent<UISprite>();
				digit.transform.SetParent(transform, false);
				// Each new sprite sits _digitWidth to the right of the previous one, so with a
				// width of 20 the third is at 40.
				digit.transform.localPosition = new Vector3(_digits.Count * _digitWidth, 0f, 0f);
				_digits.Add(digit);
			}
			for (int i = 0; i < _digits.Count; i++)
			{
				_digits[i].gameObject.SetActive(i < text.Length);
				_digits[i].color = _color;
				if (i < text.Length)
				{
					_digits[i].spriteName = _spritePrefix + (text[i] == '-' ? "minus" : text[i].ToString());
				}
			}
		}
	}

	public void SetNumber(int number)
	{
		this.number = number;
	}

	public Color color
	{
		get { return _color; }
		set
		{
			_color = value;
			foreach (UISprite digit in _digits)
			{
				digit.color = value;
			}
		}
	}
}
