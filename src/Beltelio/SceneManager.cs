namespace Beltelio
{
	/// <summary>
	/// シーン管理
	/// </summary>
	public class SceneManager : Singleton<SceneManager>
	{
		/// <summary>
		/// 使われていないリソースを解放する
		/// </summary>
		public void CleanResources()
		{
			System.GC.Collect();
		}
	}
}
