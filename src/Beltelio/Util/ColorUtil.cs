using System.Globalization;
using UnityEngine;

namespace Beltelio.Util
{
	public static class ColorUtil
	{
		/// <summary>
		/// "RRGGBB" or "RRGGBBAA", with or without a leading '#'. Six digits give an opaque colour.
		/// Any other text gives white.
		/// </summary>
		public static Color HexToColor(string hex)
		{
			if (hex == null)
			{
				return Color.white;
			}
			string digits = hex.StartsWith("#") ? hex.Substring(1) : hex;
			uint value;
			if ((digits.Length != 6 && digits.Length != 8) || !uint.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
			{
				return Color.white;
			}
			if (digits.Length == 6)
			{
				value = (value << 8) | 0xff;
			}
			return new Color(((value >> 24) & 0xff) / 255f, ((value >> 16) & 0xff) / 255f, ((value >> 8) & 0xff) / 255f, (value & 0xff) / 255f);
		}
	}
}
