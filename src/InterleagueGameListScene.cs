using Beltelio;
using Localize;

/// <summary>
/// 交流戦の試合一覧
/// </summary>
public class InterleagueGameListScene : SceneRoot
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
