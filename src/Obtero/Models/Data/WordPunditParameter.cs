namespace Obtero.Models.Data
{
	/// <summary>
	/// 言葉遊びの定数. Only named (as WP) by CutieAvatarAnimation so far; nothing is read from it.
	/// </summary>
	public static class WordPunditParameter
	{
	}
}
