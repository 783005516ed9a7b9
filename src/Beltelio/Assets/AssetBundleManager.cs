namespace Beltelio.Assets
{
	/// <summary>
	/// アセットの読み込み設定
	/// </summary>
	public static class AssetBundleManager
	{
		/// <summary>
		/// 非同期で読み込むか (読み込み中はローディングトレイを上げる)
		/// </summary>
		public static bool UseAsync = true;
	}
}
