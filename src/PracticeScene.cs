using Beltelio;

/// <summary>
/// Practice (the board is played without the navigation)
/// </summary>
public class PracticeScene : SceneRoot
{
	protected override CommonScene.NaviType GetNaviType()
	{
		return CommonScene.NaviType.Empty;
	}

	public override CommonScene.NaviTab GetNaviTab()
	{
		return CommonScene.NaviTab.Practice;
	}
}
