using Beltelio;

/// <summary>
/// The game, shown without the navigation
/// </summary>
public class GameMainScene : SceneRoot
{
	/// <summary>
	/// 最初に開く画面: スタメン発表, 試合のまとめ, タイムライン
	/// </summary>
	public enum SceneView
	{
		DecideMember,
		Summary,
		Timeline,
	}

	protected override CommonScene.NaviType GetNaviType()
	{
		return CommonScene.NaviType.Empty;
	}

	public override CommonScene.NaviTab GetNaviTab()
	{
		return CommonScene.NaviTab.Town;
	}
}
