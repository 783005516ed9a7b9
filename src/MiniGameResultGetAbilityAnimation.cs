/*
 * Shows a localized gain line for one ability. Setup fills the label and hides it, so it must run
 * before CoPlay, which fades the label in over 0.3 seconds and then holds for half a second before
 * returning.
 */
using System.Collections;
using Holoville.HOTween;
using Obtero.Const;
using UnityEngine;

/// <summary>
/// Ability points gained: "Power +12", faded in by CoPlay.
/// </summary>
public class MiniGameResultGetAbilityAnimation : MonoBehaviour
{
	[SerializeField] private UILabel _label;

	public void Setup(AbilityType abilityType, int point)
	{
		// The name key is "ability_" plus the enum name, such as "ability_Power", and the point
		// fills the format's second slot.
		_label.text = string.Format(Localization.instance.Get("minigame_result_get_ability"), Localization.instance.Get("ability_" + abilityType), point);
		_label.gameObject.SetActive(false);
	}

	public IEnumerator CoPlay()
	{
		_label.gameObject.SetActive(true);
		_label.alpha = 0f;
		Tweener tweener = HOTween.To(_label, 0.3f, "alpha", 1f);
		while (!tweener.isComplete)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
	}
}
