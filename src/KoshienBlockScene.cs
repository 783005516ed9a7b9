using Beltelio;
using Localize;

/// <summary>
/// 甲子園の組み合わせ
/// </summary>
public class KoshienBlockScene : SceneRoot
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
