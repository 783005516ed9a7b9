using Beltelio;
using Localize;

/// <summary>
/// 本日の試合
/// </summary>
public class GameTopScene : SceneRoot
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
