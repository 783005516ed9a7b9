using Obtero.Models.Data;
using Obtero.Models.Data.Response;
using UnityEngine;

/// <summary>
/// Practice tab of the navigation: the physical strength and the notification mark of the footer info.
/// </summary>
public class GlobalNaviPractice : MonoBehaviour
{
	[SerializeField]
	private NumberImage _physical;
	[SerializeField]
	private GameObject _notification;

	public void UpdatePhysical()
	{
		FooterInfoResponse footerInfo = MyUserData.Instance.footerInfo;
		_physical.gameObject.SetActive(footerInfo != null);
		if (footerInfo != null)
		{
			_physical.SetNumber(footerInfo.physical);
		}
	}

	public void UpdateNotifications()
	{
		FooterInfoResponse footerInfo = MyUserData.Instance.footerInfo;
		_notification.SetActive(footerInfo != null && footerInfo.practiceNotificationCount > 0);
	}
}
