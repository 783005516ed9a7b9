/*
 * Town screen, under the Town navigation tab with a light blue background.
 */
using Beltelio;

/// <summary>
/// 街
/// </summary>
public class TownScene : SceneRoot
{
	public override CommonScene.NaviTab GetNaviTab()
	{
		return CommonScene.NaviTab.Town;
	}

	protected override CommonScene.BackgroundType GetBackgroundType()
	{
		return CommonScene.BackgroundType.LightBlue;
	}
}
