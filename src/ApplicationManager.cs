using System.Collections;
using Beltelio;
using Obtero.Common;
using Obtero.Logic;
using Obtero.Models.Data;
using Obtero.Service;
using UnityEngine;

/// <summary>
/// アプリの起動: reads the master data, prepares and runs the bootstrap, then logs in.
/// </summary>
public class ApplicationManager : Singleton<ApplicationManager>
{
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
		while (!bootstrapped && failure == null)
		{
			yield return null;
		}
		if (failure == null)
		{
			Debug.Log("Bootstrap: client data version " + MasterDataManager.clientDataVersion);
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
	}

	private void OnFailure(Metadata metadata)
	{
		Debug.Log("Start-up failed: " + metadata.error.errorId);
		SystemMessageManager.Instance.HandleError(metadata);
	}
}
