using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Beltelio
{
	/// <summary>
	/// One main scene at a time, and the scenes added beside it (the common screen). A change loads
	/// the new scene a frame later, runs its Format, Init, InitAsync and StartScene, and tells the
	/// start and the finish of the change. A change asked for while another loads cancels that one.
	/// </summary>
	public class SceneManager : Singleton<SceneManager>
	{
		private readonly List<SceneRoot> _addedScenes = new List<SceneRoot>();
		private readonly List<Type> _history = new List<Type>();
		private SceneRoot _mainScene;
		private SceneRoot _loadingScene;
		private Coroutine _loading;
		private event Action _onStartChangeScene;
		private event Action _onFinishChangeScene;

		/// <summary>
		/// The main scene (set when its load begins)
		/// </summary>
		public Type currentMainScene { get; private set; }

		/// <summary>
		/// シーン読み込み中
		/// </summary>
		public bool isLoading { get; private set; }

		/// <summary>
		/// True while the finish of a cancelled change is told
		/// </summary>
		public bool isCanceledLoading { get; private set; }

		public void AddOnStartChangeScene(Action action)
		{
			_onStartChangeScene += action;
		}

		public void RemoveOnStartChangeScene(Action action)
		{
			_onStartChangeScene -= action;
		}

		public void AddOnFinishChangeScene(Action action)
		{
			_onFinishChangeScene += action;
		}

		public void RemoveOnFinishChangeScene(Action action)
		{
			_onFinishChangeScene -= action;
		}

		/// <summary>
		/// The loaded scene of that type (main or added), or null.
		/// </summary>
		public SceneRoot GetScene(Type sceneType)
		{
			if (_mainScene != null && _mainScene.GetType() == sceneType)
			{
				return _mainScene;
			}
			return _addedScenes.Find(scene => scene != null && scene.GetType() == sceneType);
		}

		public T GetScene<T>() where T : SceneRoot
		{
			return GetScene(typeof(T)) as T;
		}

		public SceneRoot GetCurrentMainScene()
		{
			return _mainScene;
		}

		/// <summary>
		/// Adds a scene beside the main scene (the common screen); onComplete once it has started.
		/// </summary>
		public void AddScene<T>(Action onComplete) where T : SceneRoot
		{
			T scene = PrefabBuilder.Build<T>();
			_addedScenes.Add(scene);
			scene.Format();
			scene.Init();
			scene.InitAsync(() =>
			{
				scene.StartScene();
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}

		public void ChangeScene<T>(object sceneParam = null, bool isAddHistory = true) where T : SceneRoot
		{
			ChangeScene(typeof(T), sceneParam, isAddHistory);
		}

		/// <summary>
		/// Changes the main scene. With isAddHistory the scene left goes on the history (never the
		/// loading scene).
		/// </summary>
		public void ChangeScene(Type sceneType, object sceneParam = null, bool isAddHistory = true)
		{
			if (isLoading)
			{
				CancelLoading();
			}
			isLoading = true;
			if (_onStartChangeScene != null)
			{
				_onStartChangeScene();
			}
			_loading = StartCoroutine(CoChangeScene(sceneType, sceneParam, isAddHistory));
		}

		private IEnumerator CoChangeScene(Type sceneType, object sceneParam, bool isAddHistory)
		{
			yield return null;

			if (_mainScene != null)
			{
				if (isAddHistory && !(_mainScene is LoadingScene))
				{
					_history.Add(_mainScene.GetType());
				}
				_mainScene.Remove(true);
				_mainScene = null;
			}

			SceneRoot scene = (SceneRoot)PrefabBuilder.Build(sceneType);
			scene.sceneParam = sceneParam;
			_loadingScene = scene;
			currentMainScene = sceneType;
			scene.Format();
			scene.Init();
			bool initialized = false;
			scene.InitAsync(() => initialized = true);
			while (!initialized)
			{
				yield return null;
			}

			_loadingScene = null;
			_loading = null;
			_mainScene = scene;
			CommonScene common = GetScene<CommonScene>();
			if (common != null)
			{
				scene.SetupCommonScene(common);
			}
			isLoading = false;
			scene.StartScene();
			if (_onFinishChangeScene != null)
			{
				_onFinishChangeScene();
			}
		}

		private void CancelLoading()
		{
			StopCoroutine(_loading);
			_loading = null;
			if (_loadingScene != null)
			{
				_loadingScene.Remove(true);
				_loadingScene = null;
			}
			isLoading = false;
			isCanceledLoading = true;
			if (_onFinishChangeScene != null)
			{
				_onFinishChangeScene();
			}
			isCanceledLoading = false;
		}

		/// <summary>
		/// Goes back to the last scene of the history (nothing when it is empty)
		/// </summary>
		public void BackScene()
		{
			if (_history.Count == 0)
			{
				return;
			}
			Type sceneType = _history[_history.Count - 1];
			_history.RemoveAt(_history.Count - 1);
			ChangeScene(sceneType, null, false);
		}

		public void AddLastHistory(Type sceneType)
		{
			_history.Add(sceneType);
		}

		public void RemoveLastHistory()
		{
			if (_history.Count > 0)
			{
				_history.RemoveAt(_history.Count - 1);
			}
		}

		public void ClearHistory()
		{
			_history.Clear();
		}

		/// <summary>
		/// 使われていないリソースを解放する
		/// </summary>
		public void CleanResources()
		{
			System.GC.Collect();
		}
	}
}
