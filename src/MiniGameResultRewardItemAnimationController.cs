using System;
using System.Collections;
using Obtero.Models.Data;
using UnityEngine;

/// <summary>
/// Rival level reward: the level's reward with its condition (got, on Play, when cleared) and the
/// next level's reward to come.
/// </summary>
public class MiniGameResultRewardItemAnimationController : MonoBehaviour
{
	[SerializeField] private UISprite _icon;
	[SerializeField] private UILabel _amount;
	[SerializeField] private UILabel _condition;
	[SerializeField] private UILabel _got;
	[SerializeField] private UISprite _nextIcon;
	[SerializeField] private UILabel _nextAmount;
	[SerializeField] private UILabel _nextCondition;

	private bool _isCleared;

	public void Setup(RivalLevelIncentiveData incentive, string conditionText, bool isCleared, RivalLevelIncentiveData nextIncentive, string nextConditionText)
	{
		_isCleared = isCleared;
		_got.gameObject.SetActive(false);
		Show(_icon, _amount, _condition, incentive, conditionText);
		Show(_nextIcon, _nextAmount, _nextCondition, nextIncentive, nextConditionText);
	}

	private static void Show(UISprite icon, UILabel amount, UILabel condition, ProductEntity product, string conditionText)
	{
		icon.gameObject.SetActive(product != null);
		amount.gameObject.SetActive(product != null);
		condition.text = conditionText;
		if (product != null)
		{
			icon.spriteName = product.GetThumbName();
			amount.text = "x" + product.GetAmount();
		}
	}

	/// <summary>
	/// Shows the reward got (when cleared), then calls onComplete.
	/// </summary>
	public void Play(Action onComplete)
	{
		StartCoroutine(CoPlay(onComplete));
	}

	private IEnumerator CoPlay(Action onComplete)
	{
		_got.gameObject.SetActive(_isCleared);
		_got.text = Localization.instance.Get("minigame_result_reward_get");
		yield return new WaitForSeconds(1f);
		onComplete();
	}
}
