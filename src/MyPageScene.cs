/*
 * Scene root that reports MyPage as its navigation tab.
 */
using Beltelio;

/// <summary>
/// マイページ
/// </summary>
public class MyPageScene : SceneRoot
{
	public override CommonScene.NaviTab GetNaviTab()
	{
		return CommonScene.NaviTab.MyPage;
	}
}
