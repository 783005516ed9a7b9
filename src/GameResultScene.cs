using Beltelio;
using Localize;

/// <summary>
/// 試合結果
/// </summary>
public class GameResultScene : SceneRoot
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
