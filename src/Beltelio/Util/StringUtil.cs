/*
 * Text helpers for sprite and string keys: CamelToSnake lowers every letter and puts '_' before
 * each capital but the first, and StrConvNumToWide maps digits and minus to full-width forms.
 */
using System.Text;

namespace Beltelio.Util
{
	public static class StringUtil
	{
		/// <summary>
		/// "DarkBrown" to "dark_brown"
		/// </summary>
		public static string CamelToSnake(string text)
		{
			StringBuilder snake = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (char.IsUpper(text[i]) && i > 0)
				{
					snake.Append('_');
				}
				snake.Append(char.ToLowerInvariant(text[i]));
			}
			return snake.ToString();
		}

		/// <summary>
		/// Makes digits full-width: 12 to "１２"
		/// </summary>
		public static string StrConvNumToWide(int number)
		{
			StringBuilder wide = new StringBuilder();
			foreach (char c in number.ToString(System.Globalization.CultureInfo.InvariantCulture))
			{
				// Both digit ranges run in order, so the offset maps each digit; -12 gives "－１２".
				wide.Append(char.IsDigit(c) ? (char)(c - '0' + '０') : (c == '-' ? '－' : c));
			}
			return wide.ToString();
		}
	}
}
