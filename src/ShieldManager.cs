using Beltelio;

/// <summary>
/// Shield blocking the screen. Each Display is paired with a Hide; the shield is up while any is open.
/// </summary>
public class ShieldManager : Singleton<ShieldManager>
{
	private int _shieldCount;

	public void DisplayShield()
	{
		_shieldCount++;
	}

	public void HideShield()
	{
		if (_shieldCount > 0)
		{
			_shieldCount--;
		}
	}

	public bool IsDisplayingShields()
	{
		return _shieldCount > 0;
	}
}
