using System;
using Beltelio.Scene;

namespace Beltelio
{
	/// <summary>
	/// SceneManager builds the scene, runs Format, Init, InitAsync and StartScene, and hands its
	/// header, navigation, footer and background to CommonScene.
	/// </summary>
	public class SceneRoot : BaseScript
	{
		/// <summary>
		/// ChangeScene に渡されたパラメータ
		/// </summary>
		public object sceneParam { get; set; }

		/// <summary>
		/// The change finishes once onComplete is called.
		/// </summary>
		public virtual void InitAsync(Action onComplete)
		{
			onComplete();
		}

		/// <summary>
		/// シーン開始後に呼ばれる
		/// </summary>
		public virtual void StartScene()
		{
		}

		/// <summary>
		/// Called when leaving the scene
		/// </summary>
		/// <param name="isChangeScene">True on a scene change (the scene is destroyed), false when only the data is cleared.</param>
		public virtual void Remove(bool isChangeScene)
		{
			if (isChangeScene)
			{
				Destroy(gameObject);
			}
		}

		/// <summary>
		/// Header text (null: no header)
		/// </summary>
		public virtual string GetHeader()
		{
			return null;
		}

		public virtual CommonScene.HeaderType GetHeaderType()
		{
			return CommonScene.HeaderType.Title;
		}

		protected virtual CommonScene.NaviType GetNaviType()
		{
			return CommonScene.NaviType.None;
		}

		public virtual CommonScene.NaviTab GetNaviTab()
		{
			return CommonScene.NaviTab.None;
		}

		/// <summary>
		/// Footer (null: CommonScene's default)
		/// </summary>
		protected virtual FooterParam GetFooterParam()
		{
			return null;
		}

		protected virtual CommonScene.BackgroundType GetBackgroundType()
		{
			return CommonScene.BackgroundType.None;
		}

		/// <summary>
		/// Navigation's and hardware back button: the previous scene of the history.
		/// </summary>
		public virtual void OnGlobalNaviBack()
		{
			SceneManager.Instance.BackScene();
		}

		/// <summary>
		/// 画面遷移を始める
		/// </summary>
		public void StartTransition(Type sceneType)
		{
			SceneManager.Instance.ChangeScene(sceneType);
		}

		/// <summary>
		/// Changes scene through the loading scene (the scene left is not added to the history)
		/// </summary>
		public void ChangeWithLoadingScene(Type sceneType)
		{
			SceneManager.Instance.ChangeScene<LoadingScene>(new LoadingSceneParam(sceneType, null, false), false);
		}

		/// <summary>
		/// Hands the scene's header, navigation, footer and background to the common screen.
		/// </summary>
		internal void SetupCommonScene(CommonScene common)
		{
			string header = GetHeader();
			if (header != null)
			{
				common.SetHeader(header, GetHeaderType());
			}
			common.SetupNavi(GetNaviType());
			FooterParam footer = GetFooterParam();
			if (footer != null)
			{
				common.SetupFooter(footer.footerType, footer.useScroll, footer.useLine, footer.buttons);
			}
			common.SetupBackground(GetBackgroundType());
		}
	}
}
