using Obtero.Models.Data;
using Obtero.Models.Data.Response;
using UnityEngine;

/// <summary>
/// My page tab of the navigation: the badge shows the unread count of the footer info.
/// </summary>
public class GlobalNaviMyPage : MonoBehaviour
{
	[SerializeField]
	private NumberImage _badge;

	public void UpdateBadge()
	{
		FooterInfoResponse footerInfo = MyUserData.Instance.footerInfo;
		int count = footerInfo == null ? 0 : footerInfo.unreadCount;
		_badge.gameObject.SetActive(count > 0);
		_badge.SetNumber(count);
	}
}
