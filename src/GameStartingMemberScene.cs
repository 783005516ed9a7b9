using Beltelio;
using Localize;

/// <summary>
/// スタメン発表
/// </summary>
public class GameStartingMemberScene : SceneRoot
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
