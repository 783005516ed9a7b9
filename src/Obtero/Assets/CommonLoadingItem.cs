using System.Collections;
using Beltelio.Assets;
using UnityEngine;

namespace Obtero.Assets
{
	/// <summary>
	/// One asset to load: its path, and the asset once Load has run (null when there is none).
	/// </summary>
	public class CommonLoadingItem<T> where T : Object
	{
		private readonly string _path;

		public T Result { get; private set; }

		private CommonLoadingItem(string path)
		{
			_path = path;
		}

		/// <summary>
		/// Resources 以下のパスから読み込むアイテム
		/// </summary>
		public static CommonLoadingItem<T> FromResourcesPath(string path)
		{
			return new CommonLoadingItem<T>(path);
		}

		/// <summary>
		/// Loads the asset; over a frame with the loading tray up while AssetBundleManager.UseAsync.
		/// </summary>
		public IEnumerator Load()
		{
			bool useAsync = AssetBundleManager.UseAsync;
			if (useAsync)
			{
				LoadingManager.Instance.DisplayLoading();
				yield return null;
			}
			Result = Resources.Load<T>(_path);
			if (useAsync)
			{
				LoadingManager.Instance.HideLoading();
			}
		}

		/// <summary>
		/// 参照を外す。unloadAllLoadedObjects なら読み込んだアセットも破棄する
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && Result != null)
			{
				Object.Destroy(Result);
			}
			Result = null;
		}
	}
}
