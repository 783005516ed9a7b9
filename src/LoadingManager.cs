using Beltelio;

/// <summary>
/// Each Display is paired with a Hide; the loading shows while any is open.
/// </summary>
public class LoadingManager : Singleton<LoadingManager>
{
	private int _loadingCount;
	private int _shortTransitionCount;

	public void DisplayLoading()
	{
		_loadingCount++;
	}

	public void HideLoading()
	{
		if (_loadingCount > 0)
		{
			_loadingCount--;
		}
	}

	/// <summary>
	/// 画面遷移中の短いローディング
	/// </summary>
	public void DisplayShortTransitionLoading()
	{
		_shortTransitionCount++;
	}

	public void HideShortTransitionLoading()
	{
		if (_shortTransitionCount > 0)
		{
			_shortTransitionCount--;
		}
	}

	public bool IsDisplayingLoadings()
	{
		return _loadingCount > 0 || _shortTransitionCount > 0;
	}
}
