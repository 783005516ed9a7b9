namespace Obtero.Models.Data
{
	/// <summary>
	/// Only named (as WP) by CutieAvatarAnimation so far; nothing is read from it.
	/// </summary>
	public static class WordPunditParameter
	{
	}
}
