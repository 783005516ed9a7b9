/*
 * Start launches CoBoot, which loads the bundled master data, then waits one frame at a time until
 * the bootstrap callbacks report. On success it chains login, then user info, then OnLoggedIn; any
 * failure along the way lands in OnFailure and goes to SystemMessageManager. Resume steps gather
 * in one Task until the next unpause runs it.
 */
using System;
using System.Collections;
using Beltelio;
using Obtero.Common;
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Service;
using UnityEngine;

/// <summary>
/// Starts the app: reads the master data, runs the bootstrap, logs in and opens the common screen
/// with MyPageScene. Also tells of pauses, and runs the tasks queued for the resume.
/// </summary>
public class ApplicationManager : Singleton<ApplicationManager>
{
	/// <summary>
	/// ポーズ(true)・復帰(false)
	/// </summary>
	public event Action<bool> onPause;

	/// <summary>
	/// 復帰時のタスクを実行中かどうか
	/// </summary>
	public bool isWorkingResumeTask { get; private set; }

	/// <summary>
	/// Steps queued since the last resume, all in one Task; null when none are waiting.
	/// </summary>
	private Task<int> _resumeTask;

	/// <summary>
	/// 次の復帰時に実行するタスクを追加する
	/// </summary>
	public void AddResumeTask(Task<int>.Step step)
	{
		if (_resumeTask == null)
		{
			_resumeTask = new Task<int>();
		}
		_resumeTask.Add(step);
	}

	private void OnApplicationPause(bool isPause)
	{
		if (onPause != null)
		{
			onPause(isPause);
		}
		if (!isPause && _resumeTask != null)
		{
			// Detached before it starts, so steps added while it runs go into a fresh Task for the
			// following resume.
			Task<int> task = _resumeTask;
			_resumeTask = null;
			isWorkingResumeTask = true;
			// The flag stays true until this task reports its finish.
			task.OnFinish(() => isWorkingResumeTask = false);
			task.Start();
		}
	}

	private void Start()
	{
		StartCoroutine(CoBoot());
	}

	private IEnumerator CoBoot()
	{
		TextAsset masterData = Resources.Load<TextAsset>("master_data");
		ApplicationLogic.Instance.PrepareBootstrap(masterData.text, () => { }, (ApplicationLogic.ClientDataCacheStatus status) =>
		{
			Debug.Log("Client data cache: " + status);
		});

		Metadata failure = null;
		bool bootstrapped = false;
		ApplicationLogic.Instance.Bootstrap(() => bootstrapped = true, (Metadata metadata) => failure = metadata);
		// Ends on whichever callback fires first; a failure skips login entirely.
		while (!bootstrapped && failure == null)
		{
			yield return null;
		}
		if (failure == null)
		{
			Debug.Log("Bootstrap: client data version " + MasterDataManager.clientDataVersion);
			// User info is asked for only after login succeeds.
			UserServiceGenerated.New().Login(() => UserServiceGenerated.New().Userinfo(OnLoggedIn, OnFailure), OnFailure);
		}
		else
		{
			OnFailure(failure);
		}
	}

	private void OnLoggedIn(Metadata metadata)
	{
		Debug.Log("Logged in: user " + MyUserData.Instance.id + ", gold " + MyUserData.Instance.gold + ", coin " + MyUserData.Instance.coin);
		// 共通画面を開き、最初のメインシーンへ
		SceneManager.Instance.AddScene<CommonScene>(() => SceneManager.Instance.ChangeScene<MyPageScene>());
	}

	private void OnFailure(Metadata metadata)
	{
		Debug.Log("Start-up failed: " + metadata.error.errorId);
		SystemMessageManager.Instance.HandleError(metadata);
	}
}
