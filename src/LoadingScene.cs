/*
 * A pass-through scene: one frame after it starts, it changes to the scene and parameter its
 * LoadingSceneParam names, with that param's history choice.
 */
using System;
using System.Collections;
using Beltelio;

/// <summary>
/// Shown without navigation; goes on to its LoadingSceneParam's scene a frame after it started.
/// </summary>
public class LoadingScene : SceneRoot
{
	public override void StartScene()
	{
		base.StartScene();
		StartCoroutine(CoChangeScene());
	}

	private IEnumerator CoChangeScene()
	{
		yield return null;
		LoadingSceneParam param = (LoadingSceneParam)sceneParam;
		if (param.onChangeSceneFinished != null)
		{
			// Declared before assignment so the lambda can unsubscribe itself, making the callback
			// run on the first finished change only.
			Action onFinished = null;
			onFinished = () =>
			{
				SceneManager.Instance.RemoveOnFinishChangeScene(onFinished);
				param.onChangeSceneFinished();
			};
			SceneManager.Instance.AddOnFinishChangeScene(onFinished);
		}
		SceneManager.Instance.ChangeScene(param.sceneType, param.sceneParam, param.isAddHistory);
	}

	protected override CommonScene.NaviType GetNaviType()
	{
		return CommonScene.NaviType.Empty;
	}
}
