/*
 * Practice selection screen. Its header comes from HeaderText by its runtime type, and it sits
 * under the Practice tab on a green background.
 */
using Beltelio;
using Localize;

/// <summary>
/// 練習の選択
/// </summary>
public class PracticeSelectScene : SceneRoot
{
	public override string GetHeader()
	{
		return HeaderText.Get(GetType());
	}

	public override CommonScene.NaviTab GetNaviTab()
	{
		return CommonScene.NaviTab.Practice;
	}

	protected override CommonScene.BackgroundType GetBackgroundType()
	{
		return CommonScene.BackgroundType.Green;
	}
}
