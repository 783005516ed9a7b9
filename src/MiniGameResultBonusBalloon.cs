/*
 * Shows a balloon listing the active bonuses, namely the team cheer, the user cheer and an
 * optional event-unique bonus. Setup stacks the active entries into fixed slots, sizes the
 * background by their count and records that count. Each expiry handler unsubscribes itself and
 * lowers the count, and the balloon hides once none are left.
 */
using UnityEngine;
using Beltelio.Scene;
using Obtero.Models.State;
using Beltelio;
using Obtero.Common;
using Obtero.Const;

public class MiniGameResultBonusBalloon : BaseScript
{
	[SerializeField]
	private UserEventCheerViewer _userCheer;
	[SerializeField]
	private EventCheerViewer _cheer;
	[SerializeField]
	private EventUniqueViewer _unique;
	[SerializeField]
	private UISprite _bgSprite;
	/// <summary>
	/// Holds the number of entries shown by the last Setup; the expiry handlers decrement it.
	/// </summary>
	private int _activeCount;

	/// <summary>
	/// The nth active entry takes _positions[n] in the order cheer, user cheer, unique, so the
	/// first shown entry goes to slot 0 whatever its kind.
	/// </summary>
	[SerializeField]
	private Vector3[] _positions = { new Vector3(0.0f,-26.0f,0.0f), new Vector3(0.0f, 31.0f, 0.0f) };
	/// <summary>
	/// Indexed by count minus one, e.g. two active entries give a background height of 134.
	/// </summary>
	[SerializeField]
	private int[] _bgHeights = { 78, 134 };

	public void Setup()
	{
		var state = MiniGameHelper.GetMiniGameState();
		
		int posIndex = 0;
		
		if(state.HasEventCheer())
		{
			_cheer.gameObject.SetActive(true);
			_cheer.Setup(state.teamEventCheer);
			_cheer.transform.localPosition = _positions[posIndex];
			// Unsubscribed first, so a repeated Setup leaves one handler on each viewer.
			_cheer.onExpire -= OnTeamCheerExpire;
			_cheer.onExpire += OnTeamCheerExpire;
			posIndex++;
		}
		else
		{
			_cheer.gameObject.SetActive(false);
		}

		if (state.HasUserEventCheer())
		{
			_userCheer.gameObject.SetActive(true);
			_userCheer.Setup(state.userEventCheer);
			_userCheer.transform.localPosition = _positions[posIndex];
			_userCheer.onExpire -= OnUserCheerExpire;
			_userCheer.onExpire += OnUserCheerExpire;
			posIndex++;
		}
		else
		{
			_userCheer.gameObject.SetActive(false);
		}

		// _unique may be left unassigned, in which case it is skipped and never counted.
		if (_unique != null)
		{
			if (state.IsEnableEventUniqueAdditionalBonus())
			{
				_unique.gameObject.SetActive(true);
				_unique.Setup(state.miniGame.eventId, state.EventUniqueAdditionalBonusExpiredAt(), state.GetEventUniqueAdditionalBonusValue());
				_unique.transform.localPosition = _positions[posIndex];
				_unique.onExpire -= OnUniqueExpire;
				_unique.onExpire += OnUniqueExpire;
				posIndex++;
			}
			else
			{
				_unique.gameObject.SetActive(false);
			}
		}
		
		if (posIndex > 0)
		{
			_bgSprite.height = _bgHeights[posIndex-1];
			Show();
		}
		else
		{
			Hide();
		}
			
		_activeCount = posIndex;
		
	}

	void OnTeamCheerExpire()
	{
		_cheer.onExpire -= OnTeamCheerExpire;
		--_activeCount;
		
		// Uses <= 0 so that any extra expiry leaves the balloon hidden.
		if (_activeCount <= 0)
		{
			Hide();
		}
	}
	
	void OnUserCheerExpire()
	{
		_userCheer.onExpire -= OnUserCheerExpire;
		--_activeCount;
		
		if (_activeCount <= 0)
		{
			Hide();
		}
	}
	
	void OnUniqueExpire()
	{
		_unique.onExpire -= OnUniqueExpire;
		--_activeCount;
		
		if (_activeCount <= 0)
		{
			Hide();
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
