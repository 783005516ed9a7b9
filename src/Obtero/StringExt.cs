using Beltelio.Util;
using UnityEngine;

namespace Obtero
{
	/// <summary>
	/// Stringの拡張メソッド
	/// </summary>
	public static class StringExt
	{
		/// <summary>
		/// 16進数文字列をColorに変換する
		/// </summary>
		public static Color ToColor(this string self)
		{
			// Accepted formats and the handling of invalid input are those of
			// ColorUtil.HexToColor.
			return ColorUtil.HexToColor(self);
		}
	}
}
