/*
 * Carries where LoadingScene goes next: the scene type, its parameter, whether history records it,
 * and an optional finished callback.
 */
using System;

/// <summary>
/// ローディングシーンに渡す遷移先
/// </summary>
public class LoadingSceneParam
{
	public Type sceneType;
	public object sceneParam;
	public bool isAddHistory;

	/// <summary>
	/// 遷移先への切り替えが終わった時に一度だけ呼ばれる
	/// </summary>
	public Action onChangeSceneFinished;

	public LoadingSceneParam(Type sceneType, object sceneParam, bool isAddHistory)
	{
		this.sceneType = sceneType;
		this.sceneParam = sceneParam;
		this.isAddHistory = isAddHistory;
	}
}
