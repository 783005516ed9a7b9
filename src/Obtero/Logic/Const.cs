namespace Obtero.Logic
{
	/// <summary>
	/// アプリの定数
	/// </summary>
	public static class Const
	{
		/// <summary>
		/// アプリのバージョン
		/// </summary>
		public static string GetVersionString()
		{
			return "1.5";
		}
	}
}
