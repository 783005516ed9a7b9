using Beltelio;
using Localize;

/// <summary>
/// Screens opened from the town: their header from the strings file, the navigation with back, the town tab.
/// </summary>
public class TownSubScene : SceneRoot
{
	public override string GetHeader()
	{
		return HeaderText.Get(GetType());
	}

	protected override CommonScene.NaviType GetNaviType()
	{
		return CommonScene.NaviType.NaviWithBack;
	}

	public override CommonScene.NaviTab GetNaviTab()
	{
		return CommonScene.NaviTab.Town;
	}
}
