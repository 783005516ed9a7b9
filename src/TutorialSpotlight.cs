using System;
using UnityEngine;

/// <summary>
/// Tutorial spotlight (shown while its object is active)
/// </summary>
public class TutorialSpotlight : MonoBehaviour
{
	/// <summary>
	/// position を照らす
	/// </summary>
	public void Show(Vector3 position)
	{
		transform.position = position;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 消して onComplete を呼ぶ
	/// </summary>
	public void Hide(Action onComplete)
	{
		gameObject.SetActive(false);
		if (onComplete != null)
		{
			onComplete();
		}
	}
}
