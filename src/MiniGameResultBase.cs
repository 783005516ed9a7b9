/*
 * Base for result panels: Show starts the subclass's CoShow as a coroutine and Skip routes to
 * ShowComplete, while the default Setup, CoShow and ShowComplete do nothing except wait a single
 * frame.
 */
using System.Collections;
using UnityEngine;
using Beltelio.Scene;

public class MiniGameResultBase : BaseScript {
	
	protected MiniGameResultController.OnCompleteDelegate _onComplete;
	
	[HideInInspector] public Vector3 centerPosition;

	public virtual void Setup()
	{}

	public virtual Coroutine Show(MiniGameResultController.OnCompleteDelegate onComplete)
	{
		return StartCoroutine(CoShow(onComplete));
	}
	
	protected virtual IEnumerator CoShow(MiniGameResultController.OnCompleteDelegate onComplete)
	{
		yield return null;
	}
	
	public virtual void Skip()
	{
		ShowComplete();
	}
	
	public virtual void ShowComplete()
	{}

}
